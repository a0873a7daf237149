/*
 * Compares the recorded run time of one primitive, or of a span of primitives, in the current
 * sequence with a configured maximum, and branches on the result. Initialize stores the sequence
 * name, and Run must come after it because that name is used to look up the sequence's timing
 * record in the maintenance operation data. The OK branch is the default, so a missing timing
 * record, a missing alias, or a configured primitive count other than one or two all continue on
 * the OK path.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Logical
{
    public class PrimitiveDuration : ConditionalOperation, IPrimitiveDuration
    {
        private readonly IPrimitiveDurationConfiguration _configuration;
        /// <summary>
        /// This is set by Initialize and used as the key into the sequence timing list.
        /// </summary>
        private string _sequenceName;

        public PrimitiveDuration(IPrimitiveDurationConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.PrimitiveDuration, configuration, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentOutOfRangeException(nameof(configuration));

            _configuration = configuration;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);

            // this is necessary to keep the method from blocking
            // without this operation completes before timeout
            await Task.Delay(0, cancellationToken);

            EvaluateTime();

            return new OperationResult(true, NextOperationIndex);
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, null);

            _sequenceName = sequenceName;
        }

        private void EvaluateTime()
        {
            // OK is set first, so any lookup below that finds nothing leaves the operation on the
            // OK branch.
            NextOperationIndex = OkOperationIndex;

            //get time of primitive or group of primitives
            var sequenceTime = MaintenanceOperationData.SequenceTimingList.Get(_sequenceName);
            if (sequenceTime != null)
            {
                if (_configuration.Primitives != null)
                {
                    var primitiveTiming = sequenceTime.Times;

                    //only get the single primitive
                    if (_configuration.Primitives.Count == 1)
                    {
                        // Primitives are matched by the alias in Item2, and the first timing entry
                        // with that alias is used.
                        var getTime = primitiveTiming.FirstOrDefault(i => i.Alias == _configuration.Primitives[0].Item2);

                        if (getTime != null)
                        {
                            // The comparison is strict, so a duration exactly equal to the maximum
                            // takes the not-OK branch.
                            NextOperationIndex = getTime.Duration < _configuration.MaximumDuration ? OkOperationIndex : NotOkOperationIndex;
                        }
                    }

                    //if there are 2 primitives, get them and add the elements between
                    if (_configuration.Primitives.Count == 2)
                    {
                        var getFirst = primitiveTiming.FirstOrDefault(i => i.Alias == _configuration.Primitives[0].Item2);

                        if (getFirst != null)
                        {
                            var getLast = primitiveTiming.FirstOrDefault(i => i.Alias == _configuration.Primitives[1].Item2);

                            if (getLast != null)
                            {
                                //get all elements in between first and last
                                var first = primitiveTiming.IndexOf(getFirst);
                                var last = primitiveTiming.IndexOf(getLast);

                                if (first != -1 && last != -1)
                                {
                                    var betweenCounter = TimeSpan.Zero;

                                    // The range is inclusive at both ends. For example, durations
                                    // of 2s, 3s and 4s from the first alias to the last sum to 9s,
                                    // which is OK against a 10s maximum and not OK against 9s. If
                                    // the first alias comes after the last, the loop does not run
                                    // and the sum of zero is OK.
                                    for (var i = first; i <= last; i++)
                                    {
                                        betweenCounter += primitiveTiming[i].Duration;
                                    }

                                    NextOperationIndex = betweenCounter < _configuration.MaximumDuration ? OkOperationIndex : NotOkOperationIndex;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
