/*
 * Static entry point that forwards text to the registered BitReportLogModel; Log does nothing
 * while BitReportLogging is null.
 */
using NLog;

namespace Common.Business.Logging
{
    public static class BitReportLogger
    {
        public static BitReportLogModel BitReportLogging { get; set; }

        public static void Log(string message)
        {
            BitReportLogging?.Publish(message);
        }
    }
}
