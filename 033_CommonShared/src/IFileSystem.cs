using System;
using System.Collections.Generic;
using System.IO;
using Common.Shared.Files;

namespace Common.Shared
{
    /// <summary>
    /// File system access that can be replaced in tests.
    /// </summary>
    public interface IFileSystem
    {
        FileSystemEntryType GetFileSystemEntryType(string entryPath);

        IEnumerable<string> EnumerateFiles(string directoryPath, SearchOption searchOption);

        bool DirectoryExists(string directoryPath);

        bool FileExists(string filePath);

        long GetFileLength(string filePath);

        DateTime GetFileLastWriteTime(string filePath);

        /// <summary>
        /// Writes the data only when its MD5 checksum (hex) matches.
        /// </summary>
        void SaveFile(string filePath, Stream data, string md5Checksum);

        /// <summary>
        /// Returns a path under the job manager's temp folder where no file exists yet.
        /// </summary>
        string GetJobManagerTempFilePath(bool createDirectory);
    }
}
