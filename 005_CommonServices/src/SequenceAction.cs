namespace Common.Services
{
    /// <summary>
    /// None is 0 and is the value when no action has been recorded.
    /// </summary>
    public enum SequenceAction
    {
        None,
        Started,
        Aborted,
        Completed,
        Completing,
        End,
        Loading,
        Terminating
    }
}
