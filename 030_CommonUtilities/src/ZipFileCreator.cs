using Common.Utilities.Interfaces;
using System.IO.Compression;
using System.Diagnostics.CodeAnalysis;
using Jaldetia.Common.Utilities.Logging;


namespace Common.Utilities;

    
    /// <summary>
    /// Class that provides the user with the ability to create a Zip file.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ZipFileCreator : IZipFiles
    {
        /// <summary>
        /// Method to create a zip file at the provided zipFilePath.
        /// The zip file will contain the files provided in the filePathsToZip
        /// </summary>
        /// <param name="zipFilePath">The path where the zip file should be stored</param>
        /// <param name="filePathsToZip">The files to include in the zip file.</param>
        public void CreateZipFile(string zipFilePath, IEnumerable<string> filePathsToZip)
        {
            using (ZipArchive outFile = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
            {
                foreach (var file in filePathsToZip)
                {
                    outFile.CreateEntryFromFile(file, Path.GetFileName(file), CompressionLevel.Optimal);
                }
            }
        }

        /// <summary>
        /// Method to create a zip file at the provided zipFilePath.
        /// </summary>
        /// <param name="zipFilePath">The path where the zip file should be stored</param>
        public ZipArchive CreateZipArchive(string zipFilePath)
        {
            // Update mode opens an existing file or creates a new one; the caller owns and must
            // dispose the archive.
            return ZipFile.Open(zipFilePath, ZipArchiveMode.Update);
        }

        /// <summary>
        /// Method to add files to a zip file.
        /// </summary>
        /// <param name="zip">The zip file.</param>
        /// <param name="filePathsToZip">The files to add to to the zip.</param>
        /// <param name="rootFolder">The relative path from the zip file for the new files.</param>
        /// <param name="throwError">Return the files that failed instead of logging the errors</param>
        /// <returns>The files that could not be added</returns>
        public IList<string> AddToArchive(ZipArchive zip, IEnumerable<string> filePathsToZip, string rootFolder, bool throwError=true)
        {
            List<string> zippingErrors = new List<string>(); // holds filenames of zip-errors :)
            foreach (var file in filePathsToZip)
            {
                try
                {
                    string fileName = Path.GetFileName(file);
                    // Entries use '/' as the separator, the zip convention, whatever the host OS.
                    string path = rootFolder + "/" + fileName;
                    if (!throwError)
                    {
                        Logger.Log(LogLevel.Debug, $"Attempt to reZip: File = {file} Path = {path}");
                    }
                    zip.CreateEntryFromFile(file, path, CompressionLevel.Optimal);
                }
                catch (Exception e)
                {
                    // Despite the name, throwError true collects failed paths to return rather
                    // than throwing; false logs them and returns an empty list.
                    if (throwError)
                    {
                        zippingErrors.Add(file);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, "ReZip error " + e.Message);
                    }
                }
            }
            return zippingErrors;
        }
    }
