/*
 * Holds a single calculated volume, which starts at 0.0 when the object is constructed.
 */
using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities;

public class WasteVolume : Entity
{
    public WasteVolume()
    {
        // Initialize calculation
        CalculatedVolume = 0.0;
    }

    public double CalculatedVolume { get; set; }
}
