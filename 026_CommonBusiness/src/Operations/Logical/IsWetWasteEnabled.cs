/*
 * Branches on whether the wet waste manager reports waste as enabled, taking the OK branch when it
 * does and the not-OK branch otherwise.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Logical
{
    public class IsWetWasteEnabled : ConditionalOperation, IIsWetWasteEnabled
    {
        private readonly IWetWasteManager _wetWasteManager;

        public IsWetWasteEnabled(IIsWetWasteEnabledConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, IWetWasteManager wetWasteManager)
            : base(OperationPrimitive.IsWetWasteEnabled, configuration, errorHandler, parameterManager)
        {
            if (wetWasteManager == null) throw new ArgumentNullException(nameof(wetWasteManager));

            _wetWasteManager = wetWasteManager;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);

            //this is neccessary to keep the method from blocking
            //without this operation completes before timeout
            await Task.Delay(0, cancellationToken);

            // The manager is queried on each run, so the branch reflects the state at that moment
            // and not the state at construction.
            var ruleResult = _wetWasteManager.IsWasteEnabled();

            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;
            // The operation always reports success. The waste state only chooses which index runs
            // next.
            return new OperationResult(true, NextOperationIndex);
        }
    }
}
