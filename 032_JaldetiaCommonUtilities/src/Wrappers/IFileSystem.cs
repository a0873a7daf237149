namespace Jaldetia.Common.Utilities.Wrappers
{
    /// <summary>The file and path operations of System.IO behind an interface, so they can be replaced in tests.</summary>
    public interface IFileSystem
    {
        bool FileExists(string path);

        string FileReadAllText(string path);

        void FileWriteAllText(string path, string contents);

        byte[] ReadAllBytes(string path);

        string PathGetDirectoryName(string path);

        string PathGetExtension(string path);
    }
}
