/*
 * Declares the recording side of a built-in test run. It covers the current test ID, pass or fail
 * with a reason, accumulated failure reasons, and two heater temperature captures per heater. It
 * also holds settable sample data and flags for abort and for the end of retries.
 */
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Managers;

public interface IDiagnosticReport
{
    IGlobalTestId CurrentBitIdRunning { get; }
    void SetBitId(IGlobalTestId bitId);
    void SetBitResult(bool isPass, string reason);
    void CaptureFirstHeaterTemperature(Heaters currentHeater);
    void CaptureHeaterTemperatureAndSetDifference(Heaters currentHeater);
    IBitStatuses BitStatuses { get; }
    object[] BitSampleList { get; set; }
    bool AbortBitNeeded { get; set; }
    void AppendBitAccumulatedFailureReason(string reason);
    void SetEndRetries(bool isEnded);
}
