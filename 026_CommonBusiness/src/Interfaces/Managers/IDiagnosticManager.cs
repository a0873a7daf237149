/*
 * Declares control of built-in test rounds: listing the tests open to a user level as ID and name
 * pairs, selecting test IDs, and starting or aborting a round. Progress, results and preconditions
 * can be read back. The maintenance and application managers are supplied through write-only
 * properties.
 */
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Managers;

public interface IDiagnosticManager
{
    IMaintenanceManager MaintenanceManager { set; }

    IApplicationManager ApplicationManager { set; }
    (IGlobalTestId bitId, string bitName)[] GetBitDataList(string currentUserLevel);
    void SetSelectedBitDataList(IGlobalTestId[] bitIds);
    void StartBitRound();
    void AbortBitRound();
    IBitProgress GetBitProgress();
    IBitResult[] GetBitResults();
    bool IsRunning { get; }
    public IBitPreconditions GetBitPreconditions();
}
