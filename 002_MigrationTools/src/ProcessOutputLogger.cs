/*
 * Forwards a started process's redirected standard output to the logger as Info lines and its
 * standard error as Error lines, reading each stream on its own pool task; the returned task
 * finishes once both streams end.
 */
using Common.LoggerWrapper;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace MigrationTools
{
    public static class ProcessOutputLogger
    {
        public static Task LogAllOutput(Process process, ICommonLoggerWrapper logger)
        {
            var outTask = Task.Run(() => LogStandardOutput(process, logger));
            var errTask = Task.Run(() => LogStandardError(process, logger));
            return Task.WhenAll(new Task[] { outTask, errTask });
        }

        private static void LogStandardOutput(Process process, ICommonLoggerWrapper logger)
        {
            LogStandardStream(process.StandardOutput, line => logger.Info(line));
        }

        private static void LogStandardError(Process process, ICommonLoggerWrapper logger)
        {
            LogStandardStream(process.StandardError, line => logger.Error(line));
        }

        private static void LogStandardStream(StreamReader stream, System.Action<string> writeToLog)
        {
            // EndOfStream blocks until data arrives or the stream closes, so the loop ends only
            // when the process closes that stream.
            while (!stream.EndOfStream)
            {
                var line = stream.ReadLine();
                writeToLog(line);
            }
        }
    }
}
