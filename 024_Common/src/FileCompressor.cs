using System;
using System.IO;
using System.IO.Compression;

namespace Common
{
    public class FileCompressor
    {
        public static void ZipFiles(String[] logFiles, E_FileType logType)
        {
            try
            {
                // The archive goes to the working directory and is named by machine and day, so a
                // second run on the same day replaces the first archive.
                string zipPath = logType == E_FileType.JobManagerLogs ? string.Format("JM_Logs_{0}_Date_{1}.zip", Common.Utils.getInstance().getMachineName(), DateTime.Now.ToString("dd_MMM_yy")) : string.Format("FENLATO_Logs_{0}_Date_{1}.zip", Common.Utils.getInstance().getMachineName(), DateTime.Now.ToString("dd_MMM_yy"));
                if (File.Exists(zipPath))
                {
                    File.Delete(zipPath);
                }

                using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                {
                    foreach (string filePath in logFiles)
                    {
                        // Workaround for removal of file signature issue. When file is added to a zip, it is assigned a file signature.
                        // If the original file is removed, and after a while a file with the same name and path is created (like our log files)
                        // then the user that tries to open the created file will get an access denied exception.
                        // (Because of the same file signature from when it was in the zip file)
                        // To overcome that, we'll copy the file and add the copied file into the zip - which will assign it a new file signature
                        // and then we can remove the original file.
                        string copyFilePath = filePath + ".copy";
                        // Overwrite is on so a ".copy" left behind by an earlier failed run does
                        // not stop the copy.
                        File.Copy(filePath, copyFilePath, true);
                        // The entry keeps only the original file name, so the archive holds no
                        // folders and never shows the ".copy" suffix.
                        string fileName = Path.GetFileName(filePath);
                        archive.CreateEntryFromFile(copyFilePath, fileName);

                        File.Delete(copyFilePath);
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the message is kept; the original exception type and stack trace are
                // dropped.
                throw new Exception("Zipping log files failed! ex: " + exception.Message);
            }
        }
    }
}
