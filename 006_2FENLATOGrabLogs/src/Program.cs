/*
 * Gathers installer log and metadata file paths, merges them and zips the result; any exception is
 * logged with its stack trace, and the program then waits for a key press.
 */
using System;
using System.Linq;
using Common;
using Common.LoggerWrapper;

namespace _2_FENLATO_GrabLogs
{
    class Program
    {
        static void Main(string[] args)
        {
            Logger.Instance.Info("Application started");
            try
            {
                string[] arrayOfInstallerLogs = FileGrabber.GrabFiles(E_FileType.InstallerLogs);
                
                string[] arrayOfMetadata = FileGrabber.GrabFiles(E_FileType.Metadata);

                // Union drops paths found in both arrays, so each file is zipped once.
                string[] arrayOfAllFiles = arrayOfInstallerLogs.Union(arrayOfMetadata).ToArray();

                FileCompressor.ZipFiles(arrayOfAllFiles, E_FileType.Metadata);
            }
            catch (Exception ex)
            {
                Logger.Instance.Error($"Logs grabbing failed! ex: {ex.Message}");
                Logger.Instance.Error($"{ex.StackTrace.Trim()}");
            }
            Logger.Instance.Info("Application finished, press any key to continue...");
            // Blocks until a key is pressed so the console stays open.
            Console.ReadKey();
        }
    }
}
