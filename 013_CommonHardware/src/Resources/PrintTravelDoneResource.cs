/*
 * Immutable record of a finished print travel: its id and the platter position reported with it.
 * It also has the inherited, settable Error code.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
    public class PrintTravelDoneResource : Resource, IPrintTravelDoneResource
    {
        public PrintTravelDoneResource(int travelId, float platterPosition)
        {
            TravelId = travelId;
            PlatterPosition = platterPosition;
        }

        public int TravelId { get; }

        public float PlatterPosition { get; }
    }
}
