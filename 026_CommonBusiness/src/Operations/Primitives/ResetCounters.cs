/*
 * Resets the counters linked to a configured wizard name, choosing between a head replacement
 * reset and a clear alert reset. DoWork fetches the counter list from the parameter manager on a
 * thread-pool task. Whether WizardName is a key in CountersData.CountersResetDictionary decides
 * which reset method receives the list. Any exception, including cancellation, is logged and gives
 * false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class ResetCounters : Primitive, Interfaces.Operations.IResetCounters
    {
        public ResetCounters(IResetCountersConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.ResetCounters, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
            { 
                throw new ArgumentNullException(nameof(configuration));
            }

            if (!configuration.IsValid)
            {
                throw new ArgumentOutOfRangeException(paramName: nameof(configuration));
            }

            if (printManager == null)
            {
                throw new ArgumentNullException(nameof(printManager));
            }

            WizardName = configuration.WizardName;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Running " + DisplayName + " ");

                await Task.Run(() =>
                {
                    var countersInfo = ParameterManager.GetCountersAccordingWizardName(WizardName);
                    // An empty array ends the work with nothing reset. A null array is not stopped
                    // here, because null?.Length == 0 is false, so null is passed on to the reset
                    // call.
                    if (countersInfo?.Length == 0)
                    {
                        Logger.Log(LogLevel.Warning,DisplayName + " returning, wizard name " + WizardName);
                        // This return only exits the lambda; DoWork still returns true afterwards.
                        return true;
                    }

                    // Only the presence of the key is tested; the dictionary value is not used
                    // here.
                    if (CountersData.CountersResetDictionary.ContainsKey(WizardName))
                    {
                        Logger.Log(LogLevel.Warning,DisplayName + " goTo ResetCounterHeadReplacement for " + WizardName);
                        ParameterManager.ResetCounterHeadReplacement(countersInfo);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Warning,DisplayName + " goTo ResetCounterClearAlert for " + WizardName);    
                        ParameterManager.ResetCounterClearAlert(countersInfo);
                    }
                    return true;
                }, cancellationToken);
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Public and settable, so a change after construction changes which counters the next run
        /// resets.
        /// </summary>
        public string WizardName { get; set; }

    }
}
