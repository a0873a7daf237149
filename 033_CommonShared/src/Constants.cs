namespace Common.Shared
{
    /// <summary>
    /// Names shared by the job manager and its watch dog.
    /// </summary>
    public static class Constants
    {
        public const string JobManagerMutexName = "Global\\JobManager.Service";
        public const string WatchDogMutexName = "Global\\JobManager.Service.WatchDog";
    }
}
