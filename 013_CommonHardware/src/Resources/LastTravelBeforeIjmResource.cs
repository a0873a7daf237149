/*
 * Carries the id of the last travel before the point this resource reports.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  public class LastTravelBeforeIjmResource : Resource, ILastTravelBeforeIjmResource
  {
    public LastTravelBeforeIjmResource(int travelId)
    {
      TravelId = travelId;
    }

    public int TravelId { get; }
  }
}
