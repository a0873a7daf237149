using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Common.Services.Interfaces.Operations.Exceptions;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LogLevel = Jaldetia.Common.Utilities.Logging.LogLevel;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Checks that the RPM of every fan in use, or only those with a non-zero duty cycle, lies
    /// within its limits. A failing check does not fail the operation: it counts a retry and
    /// returns true, and once the retries are used up it records the failure reason in the
    /// diagnostic report.
    /// </summary>
    public class BitCheckFanSpeed : Primitive, Interfaces.Operations.IBitCheckFanSpeed
    {
        /// <summary>
        /// manager associated.
        /// </summary>
        private readonly IDiagnosticReport _diagnosticReportManager;

        /// <summary>
        /// Seletc the fans to check: AllFans or MarkedAsOn
        /// </summary>
        private readonly FansSelectionType _fansToCheck;

        /// <summary>
        /// This is the maximum times the BitCheckFansSpeed will make retries before sending the diagnostic report message with result Fail and the reason. 
        /// But before sending the result Fail message, it will do the command required by AbortBit.
        /// </summary>
        private readonly int _maxRetries;

        /// <summary>
        /// Keep count of the counter up to maxTries to determine the reason of fail
        /// </summary>
        private int _retriesCont;

        /// <summary>
        /// Indicates if needed to abort print when BitCheckFansSpeed fails
        /// </summary>
        private readonly bool _abortBitIfFail;

        /// <summary>
        /// Performs a check of the fan speeds and reports the fan statuses in BIT report
        /// </summary>
        /// <param name="configuration">configuration of this operation</param>
        /// <param name="printer">printer involved</param>
        /// <param name="errorHandler">error handler instance involved</param>
        /// <param name="parameterManager">parameter manager involved</param>
        /// <param name="diagnosticReportManager">diagnostic report manager involved</param>
        public BitCheckFanSpeed(IBitCheckFanSpeedConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IDiagnosticReport diagnosticReportManager)
            : base(OperationPrimitive.BitCheckFanSpeed, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration)); 
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            _diagnosticReportManager = diagnosticReportManager ?? throw new ArgumentNullException("diagnosticReportManager");
            _fansToCheck = configuration.FansToCheck;
            _maxRetries = configuration.MaxRetries;
            _retriesCont = 0;
            _abortBitIfFail = configuration.AbortBitIfFail;
        }

        /// <summary>
        /// Initializes this operation.
        /// </summary>
        /// <param name="sequenceName">name of the sequence in which this operation is running</param>
        /// <param name="guid">GUID of this operation or the ID of the sequence this operation belongs to</param>
        /// <param name="maintenanceOperationData">maintenance data required by several operations</param>
        /// <param name="cancellationToken">cancelation token used to stop the operation if it is running</param>
        /// <param name="errorStatus">error status to be reported if the sequence failed</param>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, Interfaces.IMaintenanceOperationData maintenanceOperationData, Interfaces.Operations.IErrorStatus errorStatus = null)
        {
            // The errorStatus argument is not forwarded, so this operation always passes null to
            // the base.
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, null);
            _retriesCont = 0;
        }

        /// <summary>
        /// Do the check fan speed by using the available method or the total internal list of fans.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>True if task achived without problems</returns>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            // Logs the retry state first so each pass of a retry loop can be traced in the log.
            Logger.Log(LogLevel.Info, $"Running {DisplayName}, RetryCount = {_retriesCont}, MaxRetries = {_maxRetries}, AbortBitIfFail = {_abortBitIfFail}");

            // Delay of zero still throws if the token is already cancelled, before any report
            // state is touched.
            await Task.Delay(0, cancellationToken);

            // A zero count marks the first attempt, so the end-of-retries flag is cleared only
            // there and stays false while retries are still in progress.
            if (_retriesCont == 0)
            {
                _diagnosticReportManager.SetEndRetries(false);
            }

            if (_fansToCheck == FansSelectionType.AllFans)
            {
                bool allOK = true;
                IList<IFan> badFans = new List<IFan>();

                foreach (IFan fan in Printer.Fans)
                {
                    // Fans not in use are skipped, even in AllFans mode.
                    if (!fan.InUse)
                        continue;

                    // Limits are inclusive: an Rpm equal to LowerRpmLimit or UpperRpmLimit passes.
                    if (fan.Rpm < fan.LowerRpmLimit || fan.Rpm > fan.UpperRpmLimit)
                    {
                        allOK = false;
                        badFans.Add(fan);
                    }
                }

                if (allOK)
                {
                    // Reset retries counter to restart check in the next operation try
                    _retriesCont = 0;
                    Logger.Log(LogLevel.Info, "== All fans' speeds are in range: " +
                                              string.Join(" | ", Printer.Fans.Where(fan => fan.InUse).Select(fan => $"FanName={fan.FanName} [FanId={fan.Id}] [DutyCycle={fan.DutyCycle}] Rpm={fan.Rpm} Range=[{fan.LowerRpmLimit},{fan.UpperRpmLimit}]")));
                    // Signals that retrying is over because every fan passed.
                    _diagnosticReportManager.SetEndRetries(true);
                }
                else
                {
                    // With MaxRetries = 3 the check fails three times with Wait, and the failure
                    // is reported only on the fourth out-of-range pass. With MaxRetries = 0 the
                    // first out-of-range pass reports at once.
                    if (_retriesCont < _maxRetries)
                    {
                        Logger.Log(LogLevel.Info, "== Not all fans' speeds are in range. Wait...");
                        _retriesCont++;
                    }
                    else
                    {                        
                        // Finish wait for fan speeds to transition into their ranges after a time out. Report an error
                        // Reset retries counter to restart check in the next operation try
                        _retriesCont = 0;

                        var sb = new StringBuilder();                        
                        // If there are any turned off fans not in range, send this warning message, to confirm they really should have been turned off  
                        var turnedOffBadFanNames = badFans.Where(fan => fan.DutyCycle == 0).Select(fan => fan.FanName).ToList();

                        if (turnedOffBadFanNames.Count > 0)
                        {
                            sb.AppendLine();
                            sb.Append(BitMessages.TurnOffFansTimeoutExceeded(turnedOffBadFanNames));                            
                        }

                        // If there are any active fans not in range, send this message with the details of the fans not in range                        
                        var activeBadFans = badFans.Where(fan => fan.DutyCycle != 0).ToList();

                        foreach (IFan badFan in activeBadFans)
                        {
                            sb.AppendLine();
                            sb.Append(BitMessages.FanSpeedIsNotInRange(badFan.FanName, badFan.DutyCycle, badFan.Rpm, badFan.LowerRpmLimit, badFan.UpperRpmLimit));
                        }

                        Logger.Log(LogLevel.Info, "== Not all fans' speeds are in range. Failure reason:" + sb.ToString());
                        // The reason is appended, not replaced, so earlier BIT failures in the
                        // same report are kept.
                        _diagnosticReportManager.AppendBitAccumulatedFailureReason(sb.ToString());
                        _diagnosticReportManager.SetEndRetries(true);
                        // Abort is only requested, never cleared here; the flag is left for the
                        // report manager's owner to act on.
                        if (_abortBitIfFail)
                        {
                            _diagnosticReportManager.AbortBitNeeded = true;
                        }
                    }
                }
            }
            else // check only fans in use with a non-zero duty cycle
            {
                // Fans in use at zero duty cycle are excluded, so a stopped fan can never fail
                // this mode.
                List<IFan> activeFans = Printer.Fans.Where(fan => fan.InUse && fan.DutyCycle != 0).ToList();
                bool allActiveFansOK = true;
                IList<IFan> badActiveFans = new List<IFan>();

                foreach (IFan fan in activeFans)
                {
                    if (fan.Rpm < fan.LowerRpmLimit || fan.Rpm > fan.UpperRpmLimit)
                    {
                        allActiveFansOK = false;
                        badActiveFans.Add(fan);
                    }
                }

                // With no active fans the list is empty and this branch is taken, so the check
                // passes.
                if (allActiveFansOK)
                {
                    // Reset retries counter to restart check in the next operation try
                    _retriesCont = 0;
                    Logger.Log(LogLevel.Info, "== All active fans' speeds are in range: " +
                                             string.Join(" | ", activeFans.Select(fan => $"FanName={fan.FanName} [FanId={fan.Id}] [DutyCycle={fan.DutyCycle}] CurrentRPM={fan.Rpm} Range=[{fan.LowerRpmLimit},{fan.UpperRpmLimit}]")));
                    _diagnosticReportManager.SetEndRetries(true);                    
                }
                else
                {
                    // Same retry rule as the AllFans branch: the report is made only after
                    // MaxRetries passes that were out of range.
                    if (_retriesCont < _maxRetries)
                    {
                        Logger.Log(LogLevel.Info, "== Not all active fans' speeds are in range. Wait...");
                        _retriesCont++;
                    }
                    else
                    {
                        // Finish wait for fan speeds to transition into their ranges after a time out. Report an error
                        // Reset retries counter to restart check in the next operation try
                        _retriesCont = 0;
                        var sb = new StringBuilder();

                        foreach (IFan badFan in badActiveFans)
                        {
                            sb.AppendLine();
                            sb.Append(BitMessages.FanSpeedIsNotInRange(badFan.FanName, badFan.DutyCycle, badFan.Rpm, badFan.LowerRpmLimit, badFan.UpperRpmLimit));
                        }
                        Logger.Log(LogLevel.Info, "== Not all active fans' speeds are in range. Failure reason:" + sb.ToString());
                        _diagnosticReportManager.AppendBitAccumulatedFailureReason(sb.ToString());
                        _diagnosticReportManager.SetEndRetries(true);
                        if (_abortBitIfFail)
                        {
                            _diagnosticReportManager.AbortBitNeeded = true;
                        }
                    }
                }
            }

            return true;
        }
    }
}
