/*
 * Picks which branch of an embedded sequence to follow on each run, using a run counter and each
 * entry's multiple. Entries are tuples of branch name, next operation index and multiple. The
 * constructor sorts them by descending multiple, so larger multiples are tried first. Run asks the
 * selected algorithm, always PositionPriority here, for the first entry whose multiple divides the
 * counter, records the branch name with the print manager, and jumps to that entry's index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Logical
{
    public class EmbeddedSequenceBranch : Operation, IEmbeddedSequenceBranch
    {
        #region Fields

        /// <summary>
        /// One-based count of runs, used as the dividend in the divisibility tests.
        /// </summary>
        private int _runCount;
        private readonly int _maxMultiple;
        private readonly AlgorithmType _algorithm;
        private readonly IPrintManager _printManager;
        #endregion

        #region Constructors

        public EmbeddedSequenceBranch(IEmbeddedSequenceBranchConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.InJobBranch, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            if (configuration.IsValid == false)
                throw new ArgumentOutOfRangeException("configuration");

            _runCount = 1;
            Sequences = new List<Tuple<string, int, int>>();

            foreach (var item in configuration?.Sequences.OrderByDescending(i => i.Item3))
            {
                Sequences.Add(new Tuple<string, int, int>(item.Item1, item.Item2, item.Item3));
            }
            // Largest multiple after the sort, or 0 when there are no entries; picking an entry
            // with this multiple restarts the count.
            _maxMultiple = Sequences.FirstOrDefault()?.Item3 ?? 0;
            _algorithm = AlgorithmType.PositionPriority;
            _printManager = printManager;
        }

        #endregion

        #region Methods

		public override async Task<OperationResult> Run(CancellationToken cancellationToken)
		{
			// With no entries, Run raises the not-found error and returns -1 as the next index.
			if (!Sequences.Any())
			{
				RaiseEvent(CycloneErrorsAlerts.EmbeddedSequenceNotFoundError.Code);
				return new OperationResult(true, -1);
			}

			var sequence = (_algorithm == AlgorithmType.PositionPriority) ? GetSequencePositionPriority() : GetSequenceTimePriority();
            _printManager.AddPrintJobSummaryEmbeddedSequenceBranchFlow(sequence.Item1);
			Logger.Log(LogLevel.Debug, "Switching sequence flow to branch " + sequence.Item1);
			// When nothing matched, the placeholder "Empty" entry sends the flow to index 0.
			NextOperationIndex = sequence.Item2;
			await Task.Delay(0, cancellationToken);
			return new OperationResult(true, NextOperationIndex);
		}

        private Tuple<string, int, int> GetSequenceTimePriority()
        {
            foreach (var sequence in Sequences)
            {
                // Same divisibility test as the position algorithm, but here the counter only ever
                // grows.
                var divisor = _runCount / (float)sequence.Item3;
                if (!(Math.Abs(divisor - Math.Round(divisor)) < 0.001)) continue;

                _runCount++;
                return sequence;
            }
            _runCount++;
            return new Tuple<string, int, int>("Empty", 0, -1);
        }

        private Tuple<string, int, int> GetSequencePositionPriority()
        {
            foreach (var sequence in Sequences)
            {
                // The division is done in float and accepted when it is within 0.001 of a whole
                // number, meaning the multiple divides the counter.
                var divisor = _runCount / (float)sequence.Item3;
                if (!(Math.Abs(divisor - Math.Round(divisor)) < 0.001)) continue;

                // Example with multiples 3, 2, 1: count 1 picks 1, count 2 picks 2, count 3 picks
                // 3 and resets the count to 1, so the cycle repeats.
                _runCount = sequence.Item3 >= _maxMultiple ? 1 : _runCount + 1;
                return sequence;
            }
            // Without a match the counter still advances.
            _runCount++;
            return new Tuple<string, int, int>("Empty", 0, -1);
        }

		#endregion

		#region IEmbeddedSequenceBranch Members

		public IList<Tuple<string, int, int>> Sequences { get; set; }

		#endregion

		enum AlgorithmType
		{
			PositionPriority,
			TimePriority
		}
	}
}
