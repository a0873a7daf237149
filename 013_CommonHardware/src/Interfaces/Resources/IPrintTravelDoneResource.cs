/*
 * A travel id and platter position, the pair that IPrinterClient.UpdateTravelDone receives.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IPrintTravelDoneResource : IResource
    {
        int TravelId { get; }

        float PlatterPosition { get; }
    }
}
