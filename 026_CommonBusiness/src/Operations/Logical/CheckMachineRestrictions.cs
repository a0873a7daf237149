/*
 * Decides a two-way branch by testing whether the printer's current restriction flags share any
 * flag with the set requested in configuration. The constructor rejects a null or invalid
 * configuration and copies its Restrictions. Run reads the printer's flags through the parameter
 * manager, ANDs the two sets, and stores the OK or not-OK index inherited from
 * ConditionalOperation. Run replaces the base Run outright, so the base DoWork delay is never
 * awaited here.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Logical
{
    public class CheckMachineRestrictions : ConditionalOperation,
        ICheckMachineRestrictions
    {
        /// <summary>
        /// The requested flag set. It starts as the configured value, can be replaced before Run,
        /// and is read on every Run.
        /// </summary>
        public Restrictions Restrictions { get; set; }

        public CheckMachineRestrictions(
            ICheckMachineRestrictionsConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.CheckMachineRestrictions, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            if (configuration.IsValid == false)
                throw new ArgumentOutOfRangeException("configuration");
            Restrictions = configuration.Restrictions;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            // With no printer the flags stay at their default of zero, so the test below is false
            // and the not-OK branch is taken.
            var restrictions = default(Restrictions);
            if (ParameterManager.Printer != null)
            {
                restrictions = ParameterManager.Printer.Restrictions;
            }
                
            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"Current restrictions {restrictions}");
            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"Requested restrictions {Restrictions} ");
            // A zero delay completes at once unless cancellation was already requested, in which
            // case the awaited task is cancelled and Run throws.
            await Task.Delay(0, cancellationToken);
            // Any shared flag passes: current 0b0110 and requested 0b0100 give 0b0100, so true;
            // current 0b0010 gives zero, so false.
            var ruleResult = ((restrictions & Restrictions) != 0);
            
            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug,
                $"CheckMachineRestrictions: Rule evaluated to {ruleResult}");

            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;
            // The result always reports success; the branch outcome is carried only by the
            // returned index.
            return new OperationResult(true, NextOperationIndex);
        }
    }
}
