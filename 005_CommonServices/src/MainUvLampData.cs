/*
 * Settable holder for the main UV lamp's readiness and intensity percentage.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public class MainUvLampData : IMainUvLampData
    {
       public bool Ready { get; set; }
       public int IntensityPercent { get; set; }
    }
}
