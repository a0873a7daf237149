/*
 * Raises events when an embedded sequence is requested and when one reloaded from a snapshot
 * completes.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IEmbeddedSequenceEvent
{
    #region //EventReferences

    event EventHandler<EmbeddedSequenceEventArgs> EmbedSequence;
    event EventHandler<EmbeddedSequenceEventArgs> ReloadedFromSnapshotEmbedSequenceCompleted;
    #endregion //EventReferences
}
