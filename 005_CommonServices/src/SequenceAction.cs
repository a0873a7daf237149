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
        End,
        // ErrorManager's names for the steps above: it raises Loading when a recovery sequence is
        // loaded, Terminating when it cancels it and Completing when recovery ends.
        Loading = Started,
        Terminating = Aborted,
        Completing = Completed
    }
}
