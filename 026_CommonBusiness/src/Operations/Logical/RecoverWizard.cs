/*
 * Decides at startup whether the previous run left a wizard sequence unfinished, using shutdown
 * state saved in a repository. When saved state exists, Run reads the nested sequences and checks
 * their depths. If the last entry still points to a further step, it shows the inherited prompt.
 * The saved state is then cleared whatever happened, and the operation continues with
 * NextOperationIndex.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Repositories;
using Common.DataAccess.Interfaces;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
    public class RecoverWizard : PromptToContinue, IRecoverWizard
    {
        private readonly IShutdownStateRepository _repository;

        public RecoverWizard(IRecoverWizardConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, IShutdownStateRepository repository, Common.Services.IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.RecoverWizard, configuration, errorHandler, parameterManager, machineConfiguration)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");
            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            _repository = repository;
            Prompt = configuration.Prompt;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            // Throws at once if cancellation was already requested; otherwise it completes
            // immediately.
            await Task.Delay(0, cancellationToken);

            if (_repository.HasShutdownState())
            {
                try
                {
                    var result = _repository.FindNestedSequences();
                    // Entries are expected in descending depth down to 0: with 3 entries the
                    // depths must be 2, 1, 0. A mismatch is logged as fatal, but the loop goes on
                    // without updating checkDepth.
                    int checkDepth= result.Count;
                    string sequence = null;
                    int nextIndex = -1;
                    int index = 0;
                    bool isTopLevel = false;
                    foreach (var nestedSequence in result)
                    {
                        sequence = nestedSequence.Sequence;
                        nextIndex = nestedSequence.NextIndex;
                        index = nestedSequence.CurrentIndex;
                        var depth= nestedSequence.Depth;
                        isTopLevel = nestedSequence.IsTopLevel;

                        if(depth == checkDepth - 1)
                        {
                            checkDepth = depth;
                        }
                        else
                        {
                            Logger.Log(LogLevel.Fatal, "inconsistency in depths of sequences");
                        }

                        Logger.Log(LogLevel.Warn, $"Recovered from DB Sequence: {sequence}, currentIndex: {index}, " +
                        $"nextIndex: {nextIndex}, depth: {depth}, isTopLevel: {isTopLevel}.");
                    }
                    // A wizard counts as unfinished when a sequence was read, its next step index
                    // is above 0 and its current index is at least -99.
                    if (sequence != null && nextIndex > 0 && index >= -99)
                    {
                        Logger.Log(LogLevel.Info, "There is unfinished wizard from previous run");
                        await base.Run(cancellationToken);
                    }
                    else
                        Logger.Log(LogLevel.Warn, "There is no unfinished wizard from previous run");

                }
                catch (Exception e)
                {
                    // A failure reading the repository or running the prompt is logged and
                    // swallowed, so startup continues.
                    Logger.Log(LogLevel.Error, "Exception thrown in accessing to cyclone database for RunStartupSequence()");
                    Logger.Log(e);
                }
                finally
                {
                    // Saved state is cleared in every case, so an unfinished wizard is offered at
                    // most once.
                    _repository.ClearAllShutdownStates();
                }
            }

            return new OperationResult(true, NextOperationIndex);
        }
    }
}
