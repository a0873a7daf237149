using System.IO.Compression;

namespace Common.Utilities.Interfaces;

/// <summary>
/// Interface that defines how to generate a Zip File
/// </summary>
public interface IZipFiles
{
    /// <summary>
    /// Method to generate a zip file at the provided filePath.
    /// The zip will contain all the files provided in the filePathsToZip
    /// </summary>
    /// <param name="zipFilePath">Where the zip file should be saved</param>
    /// <param name="filePathsToZip">Secondary files to place in the zip.</param>
    void CreateZipFile(string zipFilePath, IEnumerable<string> filePathsToZip);

    /// <summary>
    /// Method to create a ZipArchive that can be edited without an exit from the process.
    /// </summary>
    ZipArchive CreateZipArchive(string zipFilePath);

    /// <summary>
    /// Method for adding supporting files to the Zip Archive object.
    /// </summary>
    /// <param name="zip">The zip archive.</param>
    /// <param name="filePathsToZip">The files to add.</param>
    /// <param name="rootFolder">The folder inside the archive for the new files.</param>
    /// <param name="throwError">return the files that failed instead of logging the errors</param>
    IList<string> AddToArchive(ZipArchive zip, IEnumerable<string> filePathsToZip, string rootFolder, bool throwError = true);
}
