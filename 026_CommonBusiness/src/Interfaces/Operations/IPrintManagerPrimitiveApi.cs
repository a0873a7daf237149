/*
 * Print-manager services called by primitives. They read fault counters for roller knocks, filling
 * timeouts, theta stalls and encoder errors. They also recover a failed job, handle the failed-job
 * record, give the next Z-axis position and enable or disable stopping.
 */
using Common.Business.Interfaces.Models;

namespace Common.Business.Interfaces.Operations;

public interface IPrintManagerPrimitiveApi
{
    int GetRollerKnockCount();

    int GetFillingTimeoutCount(int channel);

    int GetFillingTimeoutAllChannelsCount();

    void RecoverFailedPrintJob();

    (IPrintJobMaintenanceData PrintJobMaintenanceData, long DbRecordId) GetFailedPrintJob(bool saveRecordId = false, bool getEvenCleared = false);

    void ResetFailedPrintJobRecord();

    float GetNewZAxisPosition();

    int GetThetaStallCount();

    int GetThetaEncoderErrorCount();

    uint ResumableJobId { get; set; }

    /// <summary>
    /// Unlike the other counters, which are read through Get methods, this one is a settable
    /// property.
    /// </summary>
    int TravelIdMismatchCount { get; set; }

    void EnableStop(bool enable);

    int WiperContactAngleValue { get; set; }

    IWetHOWData WetHOWData { get; }
}
