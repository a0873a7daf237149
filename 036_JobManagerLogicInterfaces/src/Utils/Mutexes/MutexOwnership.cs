namespace JobManager.Logic.Utils.Mutexes
{
    /// <summary>
    /// Who holds a named mutex.
    /// </summary>
    public enum MutexOwnership
    {
        NoOwner,
        Our,
        OtherProcess,
        DoesNotExist = NoOwner,
        NotOur = OtherProcess
    }
}
