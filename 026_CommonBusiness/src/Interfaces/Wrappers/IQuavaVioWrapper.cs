/*
 * A bridge between the print manager and the source of print jobs. It announces submitted jobs,
 * hands out arriving slices, and receives the job's progress, completion, rejection and stop
 * calls. Its collaborators for state reporting, command handling and the print manager are
 * supplied through the Set... methods, and InitializeServer sets up its server side.
 */
using System;
using System.Threading;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Wrappers;

public interface IQuavaVioWrapper
{
    #region //EventReferences

    event EventHandler<PrintJobEventArgs> PrintJobSubmitted;

    #endregion //EventReferences
    void SetStateReporter(IReportState stateReporter);
    void SetCommandHandler(ICommandHandler commandHandler);
    void SetPrintManager(IPrintManager printManager);
    float PrintHeadAngle { get; set; }
    bool RaiseSliceRequest();

    void PrintJobComplete();

    void RejectNewPrintJob(StudioError reason);

    void SetPlatterPosition(float platterPositionMicrons, bool initalPlatterPosition = false);

    void TravelComplete(int travelsCompletedThisSlice, int travelsInCurrentSlice, int currentSliceID);

    int GetNumTravelsPerSwath();

    void SetStudioRestartJobName(string jobName);

    void StopPrintJob(int currentSlice, StudioError error = StudioError.NoErrorErrorId);

    void SetLastSliceId(int lastSliceId);

    /// <summary>
    /// Reports through the out flag whether a slice was obtained.
    /// </summary>
    Slice GetArrivedSlice(out bool success);

    /// <summary>
    /// An AutoResetEvent releases one waiting thread for each Set and then resets itself.
    /// </summary>
    AutoResetEvent SliceArrivedEvent { get; }
    bool SliceStreamOpened { get; }

    /// <summary>
    /// Clears all information about a particular print job.
    /// </summary>
    void ClearPrintJobData();

    void InitializeServer();

    bool RaisePlayEvent(bool onlinePressed);
    Services.ResponseCode StopPrintCommand();
}
