/*
 * Carries one travel id, the value that IPrinterClient.UpdateLastTravelBeforeIjm receives.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface ILastTravelBeforeIjmResource : IResource
    {
        int TravelId { get; }
    }
}
