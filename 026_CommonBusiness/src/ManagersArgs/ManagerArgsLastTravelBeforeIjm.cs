/*
 * Argument object holding a single travel id, which is set only in the constructor.
 */
namespace Common.Business.ManagersArgs
{
    class ManagerArgsLastTravelBeforeIjm : ManagerArgsBase
    {
        public ManagerArgsLastTravelBeforeIjm(int travelId)
        {
            this.TravelId = travelId;
        }

        public int TravelId { get; private set; }
    }
}
