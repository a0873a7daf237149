/*
 * Three selection modes; the four names after ExitSelectionMode alias them, so Idle equals
 * ExitSelectionMode (2).
 */
namespace Common.Business
{
    public enum SetActiveCartridgeMode
    {
        AllModeSelection,
        CurrentPrintModeSelection,
        ExitSelectionMode,
        CurrentPrintSelection = CurrentPrintModeSelection,
        AllColor = AllModeSelection,
        CurrentPrintColor = CurrentPrintModeSelection,
        Idle = ExitSelectionMode
    }
}
