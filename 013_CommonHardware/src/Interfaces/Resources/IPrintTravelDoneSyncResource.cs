/*
 * The same shape as IPrintTravelDoneResource, matching IPrinterClient.UpdateTravelDoneSync.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IPrintTravelDoneSyncResource : IResource
    {
        int TravelId { get; }

        float PlatterPosition { get; }
    }
}
