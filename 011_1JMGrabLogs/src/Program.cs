/*
 * Finds the job manager log files, zips them, and records start, failure and finish through the
 * shared logger.
 */
using Common;
using Common.LoggerWrapper;
using System;

namespace _1_JM_GrabLogs
{
    class Program
    {
        static void Main(string[] args)
        {
            Logger.Instance.Info("Application started");
            // An exception from grabbing or zipping is logged here, so the program still reaches
            // the keypress wait.
            try
            {
                var filePaths = FileGrabber.GrabFiles(E_FileType.JobManagerLogs);
                FileCompressor.ZipFiles(filePaths, E_FileType.JobManagerLogs);
            }
            catch (Exception ex)
            {

                Logger.Instance.Error("Logs grabbing failed! ex: " + ex.Message);
                Logger.Instance.Error(ex.StackTrace.Trim());
            }

            Logger.Instance.Info("Application finished, press any key to continue...");
            Console.ReadKey();
        }
    }
}
