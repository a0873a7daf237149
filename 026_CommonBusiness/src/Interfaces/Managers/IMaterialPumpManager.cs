/*
 * Declares one pump move call taking mode, action and pump state, plus a read-only completion
 * flag.
 */
namespace Common.Business.Interfaces.Managers
{
    public interface IMaterialPumpManager
    {
        void MoveMaterialPump(MoveMaterialPumpMode mode, MoveMaterialPumpAction action, MaterialPumpState pumpState);

        bool AllCyclesOfIterativeMaterialPumpsSelectionModeFinished { get; }
    }
}
