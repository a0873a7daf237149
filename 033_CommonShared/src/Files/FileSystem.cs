/*
 * Implements IFileSystem directly on System.IO: existence checks and file metadata, a save that
 * writes data only when its MD5 hex checksum matches, and fresh temp paths under a JobManager
 * folder in the temp directory. The class has no fields, so each call stands alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Common.Shared.Exceptions;

namespace Common.Shared.Files
{
    /// <summary>
    /// IFileSystem over System.IO.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public FileSystemEntryType GetFileSystemEntryType(string entryPath)
        {
            // A directory is checked first; a path that is neither a directory nor a file gives
            // Undefined, never NonExistent.
            if (Directory.Exists(entryPath))
            {
                return FileSystemEntryType.Directory;
            }

            return File.Exists(entryPath) ? FileSystemEntryType.File : FileSystemEntryType.Undefined;
        }

        public IEnumerable<string> EnumerateFiles(string directoryPath, SearchOption searchOption)
        {
            // GetFiles rather than EnumerateFiles, so a bad path throws here and not on first use.
            return Directory.GetFiles(directoryPath, "*", searchOption);
        }

        public bool DirectoryExists(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public long GetFileLength(string filePath)
        {
            return new FileInfo(filePath).Length;
        }

        public DateTime GetFileLastWriteTime(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // The existence check is needed because File.GetLastWriteTime returns a default time
            // rather than throwing for a missing file.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("File not found.", filePath);
            }

            return File.GetLastWriteTime(filePath);
        }

        public void SaveFile(string filePath, Stream data, string md5Checksum)
        {
            using (var buffer = new MemoryStream())
            using (var md5 = MD5.Create())
            {
                // The whole stream is buffered in memory, so the checksum covers exactly the bytes
                // written; on a mismatch nothing is written.
                data.CopyTo(buffer);
                var bytes = buffer.ToArray();
                // The hash becomes uppercase hex without dashes (bytes 0A FF give "0A-FF", then
                // "0AFF"), and the comparison ignores case so lowercase expected checksums match
                // too.
                var checksum = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", string.Empty);
                if (!string.Equals(checksum, md5Checksum, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ChecksumMismatchException(
                        $"Checksum of '{filePath}' is '{checksum}', expected '{md5Checksum}'.");
                }

                File.WriteAllBytes(filePath, bytes);
            }
        }

        public string GetJobManagerTempFilePath(bool createDirectory)
        {
            var directory = Path.Combine(Path.GetTempPath(), "JobManager");
            // Without createDirectory the folder may not exist, and writing to the returned path
            // would then fail.
            if (createDirectory)
            {
                Directory.CreateDirectory(directory);
            }

            // The GUID in N format is 32 hex digits without dashes; only the path is made, and no
            // file is created.
            return Path.Combine(directory, Guid.NewGuid().ToString("N") + ".tmp");
        }
    }
}
