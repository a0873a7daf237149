namespace Common.Services
{
    /// <summary>
    /// This type is for maintenance only
    /// </summary>
    public enum MaintenanceDbStatus
    {
        /// <summary>
        /// The values from None through Failed describe maintenance states.
        /// </summary>
        None,       // None         -> to reset the maintenance defination
        Scheduled,  // Scheduled    -> to set the maintenance at the scheduled state
        Running,    // Running      -> to set the maintenance at the running state
        Cancelled,  // Cancelled    -> to set the maintenance at the cancelled state
        Suspended,  // Suspended    -> to set the maintenance at the suspended state
        Completed,  // Completed    -> to set the maintenance at the completed state
        Failed,     // Failed       -> to set the maintenance at the failed state
        /// <summary>
        /// Active and Cleared describe alert states.
        /// </summary>
        Active,     // Active       -> to set the alert state for an active alert
        Cleared,    // Cleared      -> to set the alert state for a cleared alert
        /// <summary>
        /// Installed and Removed describe package states.
        /// </summary>
        Installed,  // Installed    -> to set the state for firmware package installation - at the installed session state (package sshould be installed right after the event recieved)
        Removed,    // Removed      -> to set the state for firmware package installation - at the scheduled state (when firmware package has installed once more)
        Aborted,
        All,
        Archived,
        CartridgeInserted,
        CartridgeRemoved,
        Closed,
        CompletedWOutIssue,
        Done,
        End,
        Error,
        InProgress,
        Interruped,
        NoAction,
        Open,
        Pending,
        Planned,
        Posted,
        PrintAborted,
        PrintCompleted,
        Processing,
        RecoverDataCalled,
        Reset,
        Started,
        Success,
        Unposted,
        UserCancelled,
        /// <summary>
        /// A maintenance sequence's record closed after its last step (MaintenanceManager writes
        /// Stopped, HRWMain Completed); the printer monitor reads Complete.
        /// </summary>
        Stopped = Completed,
        Complete = Completed
    }
}
