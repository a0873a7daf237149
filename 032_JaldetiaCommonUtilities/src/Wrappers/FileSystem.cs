/*
 * Each method forwards its arguments unchanged to the matching File or Path call, so exceptions
 * and null results come straight from System.IO.
 */
using System.IO;

namespace Jaldetia.Common.Utilities.Wrappers
{
    /// <summary>Passes each call to <see cref="File"/> or <see cref="Path"/>.</summary>
    public class FileSystem : IFileSystem
    {
        public bool FileExists(string path) => File.Exists(path);

        public string FileReadAllText(string path) => File.ReadAllText(path);

        public void FileWriteAllText(string path, string contents) => File.WriteAllText(path, contents);

        public byte[] ReadAllBytes(string path) => File.ReadAllBytes(path);

        public string PathGetDirectoryName(string path) => Path.GetDirectoryName(path);

        public string PathGetExtension(string path) => Path.GetExtension(path);
    }
}
