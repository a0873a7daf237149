using Common.Business.Interfaces.Configuration;
using Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Common.Business.Configuration
{    
    /// <summary>
    /// Packs the configuration directory into zip archives, either returned as bytes or written to
    /// a file; nested folders keep their relative path inside the archive.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ConfigurationZipper : IConfigurationZipper
    {
        private readonly IZipFiles _zipper;
        private readonly string _configDirectory;
        private readonly string _tempDirectory;
        private readonly string _searchPattern;
        private bool _inProcess;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="zipper"><see cref="IZipFiles"/></param>
        /// <param name="configDirectory">Directory storing configuration files</param>
        /// <param name="tempDirectory">Temporarary directory that could be need sometimes during zip neasting two levels deep</param>
        /// <param name="searchPattern">Which files to look for in configDirectory.  Default: *.*</param>
        public ConfigurationZipper(IZipFiles zipper, string configDirectory, string tempDirectory, string searchPattern = null)
        {
            // Config and temp directories must be non-blank; an omitted search pattern falls back
            // to every file.
            if (zipper == null) throw new ArgumentNullException("zipper");
            if (String.IsNullOrWhiteSpace(configDirectory)) throw new ArgumentNullException("configDirectory");
            if (String.IsNullOrWhiteSpace(tempDirectory)) throw new ArgumentNullException("tempDirectory");
            
            _zipper = zipper;
            _configDirectory = configDirectory;
            _tempDirectory = tempDirectory;
            _searchPattern = searchPattern ?? "*.*";
        }

        /// <summary>
        /// Zips the current configuration and returns the required data.
        /// </summary>
        /// <param name="outFolder">The folder the zip file should be created in.</param>
        /// <param name="zipFileName">The name the zip file should be called</param>
        /// <returns>Null of the config folder could not be found or the zip failed, 
        /// otherwise the zip file as a byte array.</returns>
        public byte[] ZipConfiguration(string outFolder, string zipFileName)
        {
            // Returns null rather than an empty archive when there is no folder or no matching
            // top-level file.
            if (!Directory.Exists(_configDirectory)) // Ensure there's a folder
                return null;

            // Only files directly in the config directory are taken here; subfolders are not
            // included by this method.
            var config = Directory.GetFiles(_configDirectory, _searchPattern); // Get the file(s)
            if (!config.Any()) // Ensure there's a file
                return null;

            string zipFile = Path.Combine(outFolder, zipFileName);
            try
            {
                Logger.Log(LogLevel.Info, "Creating zip file " + zipFile + "...");
                // The zip is built on disk first, read back into memory, then deleted, so the
                // caller owns only the byte array and no file is left in outFolder.
                _zipper.CreateZipFile(zipFile, config);

                Logger.Log(LogLevel.Info, "Reading zip file " + zipFile + "...");
                byte[] zipData = File.ReadAllBytes(zipFile);

                Logger.Log(LogLevel.Info, $"Deleting zip file {zipFile} ({zipData.Length} bytes)");
                File.Delete(zipFile);

                return zipData;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed delete after reading, yields null and the bytes
                // already read are discarded.
                Logger.Log(ex);
                return null;
            }            
        }

        /// <summary>
        /// Zips the saved configuration to a file and saves it.
        /// </summary>
        /// <param name="outFolder">The folder the zip file should be created in.</param>
        /// <param name="zipFileName">The name the zip file should be called</param>
        public void ZipAndSaveConfiguration(string outFolder, string zipFileName)
        {  
            // The _inProcess flag stops a second call from starting while one is running; it is a
            // plain bool, so two threads can still both pass this check.
            if (!Directory.Exists(_configDirectory) || _inProcess) // Ensure there's a folder
                return;

            _inProcess = true;

            Logger.Log(LogLevel.Info, "Begin configuration zip...");
            try 
            {
                string fileName = Path.Combine(outFolder, zipFileName); 
                // An existing archive of the same name is removed so the new archive starts empty.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName); // Delete old files.
                }

                ZipArchive zip = _zipper.CreateZipArchive(fileName);
                try
                {
                    ZipFolder(zip, _configDirectory, string.Empty);
                }
                finally
                {
                    // Disposing the archive writes the central directory; the file is not a valid
                    // zip until this runs.
                    zip?.Dispose(); // close the zip so we can copy our saved file

                    Logger.Log(LogLevel.Info, "End configuration zip");
                }
            }
            catch (IOException ex)
            {
                Logger.Log(LogLevel.Warn, "Failed to zip all files " + ex.Message);
            }
            finally
            {
                // The flag is cleared here so a failure, before or during zipping, never leaves
                // further calls blocked.
                _inProcess = false;
            }
        }


        /// <summary>
        /// Adds the files of one folder under the entry path rootFolder, then recurses into each
        /// subfolder with the extended path.
        /// </summary>
        private void ZipFolder(ZipArchive zip, string folderToZip, string rootFolder)
        {
            var config = Directory.GetFiles(folderToZip, _searchPattern, SearchOption.TopDirectoryOnly); // Get the file(s); don't recurse        
            // A folder with no matching files still has its subfolders visited; only a folder
            // with neither returns here.
            if (!config.Any() && !Directory.GetDirectories(folderToZip).Any()) // Ensure there's a file or a subfolder
            {
                return;
            }

            try
            {
                rootFolder = GetRootFolder(rootFolder, folderToZip);
                // The returned list holds files the zipper could not add directly; they are
                // retried from copies in a temp folder.
                var alreadyZipped = _zipper.AddToArchive(zip, config, rootFolder); // Send off as one type of item

                if (alreadyZipped.Any())
                {
                    try
                    { 
                        var dirName = Path.GetDirectoryName(alreadyZipped.First());
                        if (dirName != null)
                        {
                            var info = new DirectoryInfo(dirName);
                            // The temp folder is named after the source folder and recreated empty
                            // so stale copies from a previous run are never zipped.
                            var tempFolder = Path.Combine(_tempDirectory, info.Name);
                            if (Directory.Exists(tempFolder))
                            {
                                Directory.Delete(tempFolder, true);
                            }
                            if (!Directory.Exists(tempFolder))
                            {
                                Directory.CreateDirectory(tempFolder);
                            }
                            foreach (var oldFile in alreadyZipped)
                            {
                                File.Copy(oldFile, Path.Combine(tempFolder, Path.GetFileName(oldFile)));
                            }

                            config = Directory.GetFiles(tempFolder, _searchPattern, SearchOption.TopDirectoryOnly);

                            // The copies are retried under the same entry path as the folder's
                            // other files.
                            _zipper.AddToArchive(zip, config, rootFolder, false);

                            if (Directory.Exists(tempFolder))
                            {
                                Directory.Delete(tempFolder, true);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        // A failed retry is only logged; the rest of the archive, including
                        // subfolders, is still built.
                        Logger.Log(LogLevel.Error, "Failed during copy " + ex.Message);
                    }
                }

                var directory = new DirectoryInfo(folderToZip);
                var directories = directory.GetDirectories();
                foreach (var folder in directories)
                {
                    try
                    {
                        ZipFolder(zip, folder.FullName, rootFolder);
                    }
                    catch { }
                }
            }
            catch {}
        }

        /// <summary>
        /// Appends the last segment of path to lastRoot. Example: lastRoot "a", path "C:\cfg\sub"
        /// gives "a\sub"; lastRoot empty gives "sub". A path without a separator is returned whole.
        /// </summary>
        private static string GetRootFolder(string lastRoot, string path)
        {
            char separator = Path.DirectorySeparatorChar;

            var pathSplit = path.LastIndexOf(separator.ToString(), StringComparison.Ordinal);
            if (pathSplit != -1)
            {
                // The substring starts at the separator, so it is trimmed before joining.
                var lastFolder = path.Substring(pathSplit, path.Length - pathSplit);
                return lastRoot == string.Empty
                    ? lastFolder.TrimStart(separator)
                    : lastRoot + separator + lastFolder.TrimStart(separator);
            }
            return path;
        }
    }
}
