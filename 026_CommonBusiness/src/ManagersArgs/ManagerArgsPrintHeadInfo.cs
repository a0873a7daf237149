/*
 * Argument object carrying one slot number, which is set only in the constructor.
 */
namespace Common.Business.ManagersArgs
{
    class ManagerArgsPrintHeadInfo : ManagerArgsBase
    {
        public ManagerArgsPrintHeadInfo(int slot)
        {
            this.Slot = slot;
        }

        public int Slot { get; private set; }
    }
}
