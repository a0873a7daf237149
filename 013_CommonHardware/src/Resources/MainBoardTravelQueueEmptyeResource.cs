/*
 * Carries no data; receiving an instance of this type is itself the signal.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  public class MainBoardTravelQueueEmptyeResource : Resource, IMainBoardTravelQueueEmptyResource
  {
    public MainBoardTravelQueueEmptyeResource()
    {
    }
  }
}
