/*
 * Holds configuration key strings, each equal to its own constant's name, for the address to
 * check, the memory and communication check intervals in milliseconds, and the logger file name
 * and folder.
 */
namespace JobManager.Service.WatchDog
{
    public static class ConfigurationConstants
    {
        public const string JobManageIPToCheckCommunicationWith = "JobManageIPToCheckCommunicationWith";
        public const string CheckJobManagerMemoryIntervalInMiliseconds = "CheckJobManagerMemoryIntervalInMiliseconds";
        public const string CheckJobManagerCommunicationIntervalInMiliseconds = "CheckJobManagerCommunicationIntervalInMiliseconds";
        public const string LoggerFileName = "LoggerFileName";
        public const string LoggerFolder = "LoggerFolder";
    }
}
