/*
 * Same shape as PrintTravelDoneResource: a travel id and platter position fixed at construction,
 * as a distinct type with the inherited Error code.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
    public class PrintTravelDoneSyncResource: Resource, IPrintTravelDoneSyncResource
    {
        public PrintTravelDoneSyncResource(int travelId, float platterPosition)
        {
            TravelId = travelId;
            PlatterPosition = platterPosition;
        }

        public int TravelId { get; }

        public float PlatterPosition { get; }
    }
}
