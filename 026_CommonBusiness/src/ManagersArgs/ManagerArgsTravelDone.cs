/*
 * Argument object pairing a travel id with a platter position, both set only in the constructor.
 */
namespace Common.Business.ManagersArgs
{
    class ManagerArgsTravelDone : ManagerArgsBase
    {
        public ManagerArgsTravelDone(int travelId, float platterPosition)
        {
            this.TravelId = travelId;
            this.PlatterPosition = platterPosition;
        }

        public int TravelId { get; private set; }

        public float PlatterPosition { get; private set; }
    }
}
