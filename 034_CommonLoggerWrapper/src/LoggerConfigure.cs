/*
 * Stores the error limit, then points every NLog file target of the loaded configuration at one
 * path and makes existing loggers take up the change.
 */
using System.Linq;
using NLog;
using NLog.Targets;

namespace Common.LoggerWrapper
{
    /// <summary>
    /// Points the file targets of the NLog configuration at the given log file.
    /// </summary>
    public static class LoggerConfigure
    {
        internal static int MaxRaygunErrors { get; private set; } = 1000;

        public static void InitLoggerPath(string filePath, int maxRaygunErrors)
        {
            // Stored before the null check, so the limit is set even when no NLog configuration is
            // loaded.
            MaxRaygunErrors = maxRaygunErrors;
            var configuration = LogManager.Configuration;
            if (configuration == null)
            {
                return;
            }

            foreach (var target in configuration.AllTargets.OfType<FileTarget>())
            {
                target.FileName = filePath;
            }

            // Makes loggers already created apply the changed targets.
            LogManager.ReconfigExistingLoggers();
        }
    }
}
