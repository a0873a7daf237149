using System;
using System.Runtime.CompilerServices;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business
{
    /// <summary>
    /// Contains the embedded sequence's unique ID, args to execute it and args of the host sequence - used for message passing when encountered.
    /// </summary>
    public class EmbeddedSequenceEventArgs : EventArgs
    {
        /// <summary>
        /// the embedded sequence to execute
        /// </summary>
        public string SequenceToRun { get; private set; }

        /// <summary>
        /// the name of the host sequence
        /// </summary>
        public string HostSequence { get; private set; }

        /// <summary>
        /// Embedded sequences can appear at arbitrary indexes in the sequence of nodes. When the host sequence finishes. To continue running the host thread, this property captures the index of the node to continue with.
        /// </summary>
        public int NextIndex { get; private set;}

        /// <summary>
        /// unique ID to associate the start of an embedded sequence with its completion.
        /// sequences can be embedded multiple times and there can be multiple embedded sequences its easy to associate them with a unique ID.
        /// </summary>
        public Guid UniqueId { get; private set; }
        /// <summary>
        /// Writes a trace line naming the calling member, so one UniqueId can be followed through
        /// every handler that sees it.
        /// </summary>
        public void Stamp([CallerMemberName] string caller = null)
        {
            Logger.Log(LogLevel.Trace, $"{caller} encountered embedded sequence event {this.UniqueId}");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EmbeddedSequenceEventArgs(string sequenceToRun, string hostSequence, int nextIndex)
        {
            // A new Guid is made on every construction, so two events for the same embedded
            // sequence are never equal by id.
            UniqueId = Guid.NewGuid();
            SequenceToRun = sequenceToRun;
            HostSequence = hostSequence;
            NextIndex = nextIndex;
            Logger.Log(LogLevel.Trace, $"Created embedded sequence event {UniqueId}");
        }

        /// <summary>
        /// Logs when the garbage collector finalizes the instance; this happens at an unpredictable
        /// time, not when the sequence finishes.
        /// </summary>
        ~EmbeddedSequenceEventArgs()
        {
            Logger.Log(LogLevel.Trace, $"Freed embedded sequence event {UniqueId}");
        }
    }
}
