/*
 * Hands control to another sequence and blocks until that sequence reports back. Run raises
 * EmbedSequence with the target sequence, the host sequence and the current NextOperationIndex,
 * then waits on ContinueSignal or cancellation; Continue sets that signal from outside. Initiate
 * waits on the same signal and then raises ReloadedFromSnapshotEmbedSequenceCompleted. Run and
 * Initiate share one auto-reset signal, so a single Continue releases only one waiter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Logical
{
    public class EmbeddedSequence : Operation, IEmbeddedSequence
    {
        /// <summary>
        /// Holds at most one subscriber, because the add accessor replaces whatever was there.
        /// </summary>
        private EventHandler<EmbeddedSequenceEventArgs> _embedSequence;
        /// <summary>
        /// Guards the handler field so that adding, removing and raising never overlap.
        /// </summary>
        private readonly object _embedSeqLock;
        /// <summary>
        /// Auto-reset: each Set releases one wait and then clears itself.
        /// </summary>
        protected readonly AutoResetEvent ContinueSignal = new AutoResetEvent(false);
        public EmbeddedSequence(IEmbeddedSequenceConfiguration configuration,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.EmbeddedSequence, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            if (configuration.IsValid == false)
                throw new ArgumentOutOfRangeException("configuration");

            Sequence = configuration.Sequence;
            HostSequence = configuration.HostSequence;
            _embedSeqLock = new object();
        }

        public override async Task<OperationResult> Run(System.Threading.CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Verbose, $"Running {DisplayName} - Sequence: {Sequence}. from HostSequence: {HostSequence}, nextIndex: {NextOperationIndex}");
            // Clearing first drops a Continue left over from an earlier cycle. A Continue that
            // arrives after the event is raised but before the wait starts still counts, because
            // the signal stays set until a wait consumes it.
            ContinueSignal.Reset();
            lock (_embedSeqLock)
            {
                // Raised inside the lock so the handler cannot be swapped while the event is being
                // delivered.
                _embedSequence.RaiseEvent(this, new EmbeddedSequenceEventArgs(Sequence, HostSequence, NextOperationIndex));
            }
            //wait for Continue() method from embed sequence
            await Task.Run(() =>
            {
                // The blocking wait runs on a pool thread so the caller's thread is not held.
                // WaitAny returns on whichever handle fires first, and the next line turns a
                // cancellation into OperationCanceledException.
                WaitHandle.WaitAny(new[] { ContinueSignal, cancellationToken.WaitHandle });
                cancellationToken.ThrowIfCancellationRequested();
            }, cancellationToken);
            // NextOperationIndex is returned unchanged; this operation never alters it.
            return new OperationResult(true, NextOperationIndex);
        }

        /// <summary>
        /// Releases the one pending wait, whether it is in Run or in Initiate.
        /// </summary>
        public void Continue()
        {
            Logger.Log(LogLevel.Verbose, $"Set ContinueSignal of Sequence: {Sequence}. from HostSequence: {HostSequence}, nextIndex: {NextOperationIndex}");
            ContinueSignal.Set();
        }

        public async Task Initiate(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Verbose, $"Initiating {DisplayName} - Sequence: {Sequence}. from HostSequence: {HostSequence}, nextIndex: {NextOperationIndex}");
            ContinueSignal.Reset();
            //wait for Continue() method from host sequence
            await Task.Run(() =>
            {
                WaitHandle.WaitAny(new[] { ContinueSignal, cancellationToken.WaitHandle });
                cancellationToken.ThrowIfCancellationRequested();
            }, cancellationToken);
            Logger.Log(LogLevel.Verbose, $"After release of ContinueSignal {DisplayName} - Sequence: {Sequence}. from HostSequence: {HostSequence}, nextIndex: {NextOperationIndex}");
            // Raised without the lock, and only after Continue has released the wait.
            ReloadedFromSnapshotEmbedSequenceCompleted.RaiseEvent(this, new EmbeddedSequenceEventArgs(Sequence, HostSequence, NextOperationIndex));
        } 

        public event EventHandler<EmbeddedSequenceEventArgs> EmbedSequence
        {
            add
            {
                lock (_embedSeqLock)
                {
                    // Clearing before adding keeps only the newest subscriber.
                    _embedSequence = null;
                    _embedSequence += value;
                }
            }
            remove
            {
                lock (_embedSeqLock)
                {
                    if (_embedSequence != null) _embedSequence -= value;
                }
            }
        }

        public string Sequence { get; set; }
        public string HostSequence { get; set; }
        public event EventHandler<EmbeddedSequenceEventArgs> ReloadedFromSnapshotEmbedSequenceCompleted;
    }
}
