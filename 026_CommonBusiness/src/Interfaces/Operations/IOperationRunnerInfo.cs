using Common.Services;
using System;
using System.ComponentModel;
using System.Linq;


namespace Common.Business.Interfaces.Operations;

public interface IOperationRunnerInfo : INotifyPropertyChanged
{
    #region //PropertyReferences
    /// <summary>
    /// Read-only view of a runner's state, changes raised through INotifyPropertyChanged.
    /// </summary>
    public string CurrentSequenceName { get; }
    Guid CurrentSequenceGuid { get; }
    /// <summary>
    /// Each CancelledBy flag names one cause of cancellation.
    /// </summary>
    public bool CancelledByUser { get; }
    public bool CancelledByRunPrintJob { get; }
    public bool CancelledByTimeout { get; }
    public bool CancelledByError { get; }
    public bool CancelledByWarning { get; }
    /// <summary>
    /// Identifies this runner instance.
    /// </summary>
    int OperationRunnerId { get; }
    bool IsLastOperation { get; }
    bool IsCanceled { get; }
    bool IsTopLevelSequence { get; }
    /// <summary>
    /// Indicates this instance is a result of a reload from snapshot. A value of 1
    /// means a primary sequence was reloaded and its primitives were individually created. A value of 2
    /// means an embedded sequence ( 1 or more) was reloaded and its primitives were individually created.
    /// A value of 0 indicates a normal creation (embedded or not) and is the default value.
    /// </summary>
    int ReloadFromSnapshotDepth { get; }  
    /// <summary>
    /// Operation index saved for reload, so a restored sequence resumes at the right step.
    /// </summary>
    int SavedNextOperationIndex { get; }

    //This event is needed to support that sequences could be ran from middleware or gui (in kiosk mode)
    event EventHandler<GenericProgressEventArgs> GenericProgressEvent;

    #endregion //PropertyReferences


}
