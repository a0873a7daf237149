/*
 * Argument object carrying one platter position as a float, which is set only in the constructor.
 */
namespace Common.Business.ManagersArgs
{
    class ManagerArgsMechPlatterMoveZ : ManagerArgsBase
    {
        public ManagerArgsMechPlatterMoveZ(float platterPosition)
        {
            this.PlatterPosition = platterPosition;
        }

        public float PlatterPosition { get; private set; }
    }
}
