/*
 * Keeps shared static state about installed and available installer versions.
 * RetrieveJoManagerAndCycloneVersion sets CycloneVersion and JobManagerVersion from the registry
 * uninstall keys, and they must be set before anything compares against them.
 * RetrieveIntallerVersionsInformation reads the versions of installers in
 * NewVersionsDirectoryPath. RetrieveUsbIntallerVersionsInformation reads signed Job Manager
 * installers from a USB path. Each refills its own list and name-to-version dictionary, which
 * IsNewInstallerArrived then compares with the installed versions. CreateHistoryVersionFolder
 * copies the database and the matching installer into a per-version folder, and other helpers read
 * OS details, free disk space and running bundle processes.
 */
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Common.Utilities
{
    /// <summary>
    /// Contains methods to help installer solution to perform maintainance for Zalnevik Polyjet
    /// </summary>
    public static class InstallerMethods
    {
        /// <summary>
        /// The path where database is
        /// </summary>
        public static string CycloneDbPath { get; set; }

        /// <summary>
        /// The full version of the Cyclone
        /// </summary>
        public static Version CycloneFullVersion { get; set; }

        /// <summary>
        /// The current version of the Cyclone
        /// </summary>
        public static Version CycloneVersion { get; set; }

        /// <summary>
        /// The current version of the Job Manager
        /// </summary>
        public static Version JobManagerVersion { get; internal set; }

        /// <summary>
        /// The path where new Cyclone installer and Job Manager installer are located
        /// </summary>
        public static string NewVersionsDirectoryPath { get; set; }

        /// <summary>
        /// The path where new Cyclone installer and Job Manager installer are located at USB
        /// </summary>
        public static string NewUsbVersionsDirectoryPath { get; set; }
        
        /// <summary>
        /// The path where new Cyclone installer and Job Manager installer are located at OneDrive
        /// </summary>
        public static string WizardsSyncDirectoryPath { get; set; }
        
        /// <summary>
        /// Selected installer file
        /// </summary>
        public static string InstallerFilePath { get; set; }

        /// <summary>
        /// Versions which was found in installation files
        /// </summary>
        internal static Dictionary<string, Version> ArrivedVersions = new Dictionary<string, Version>();

        /// <summary>
        /// Installer version information from package folder
        /// </summary>
        public static List<IInstallerVersionInfo> InstallerVersionInfo = new List<IInstallerVersionInfo>();

        /// <summary>
        /// Versions which was found in USB installation files
        /// </summary>
        internal static Dictionary<string, Version> ArrivedUsbVersions = new Dictionary<string, Version>();

        /// <summary>
        /// Installer version information from USB devices
        /// </summary>
        public static List<IInstallerVersionInfo> InstallerUsbVersionInfo = new List<IInstallerVersionInfo>();

        /// <summary>
        /// The name of Cyclone in installed programs list
        /// </summary>
        public static string CycloneInstalledName = "Cyclone";

        /// <summary>
        /// The name of Job Manager in installed programs list
        /// </summary>
        public static string JobManagerInstalledName = "ZalneVik PolyJet Job Manager";

        /// <summary>
        /// Root under which CreateHistoryVersionFolder creates one
        /// Version_&lt;major&gt;.&lt;minor&gt;.&lt;build&gt; subfolder for each installed version
        /// it backs up.
        /// </summary>
        public static string HistoryVersionsFolder = "C:\\Installer";

        /// <summary>
        /// The pattern of Cyclone installer  
        /// </summary>
        public static string CycloneInstallerNamePattern = "CycloneInstaller*.msi";

        /// <summary>
        /// The pattern of Job Manager installer  
        /// </summary>
        public static string JobManagerInstallerNamePattern = "PolyJetJobManagerInstaller*.exe";

        /// <summary>
        /// File extension for Job Manager installer  
        /// </summary>
        public static string JobManagerFileExtension = ".exe";

        /// <summary>
        /// The product name of operating system
        /// </summary>
        public static string OSProductName { get; internal set; }

        /// <summary>
        /// The version of operating system
        /// </summary>
        public static string OSVersion { get; internal set; }

        /// <summary>
        /// The pattern of bundle installer
        /// </summary>
        public static string BundleNamePrefix = "PolyJetJobManagerInstaller";


        /// <summary>
        /// Selects which arrived-version dictionary IsNewInstallerArrived reads. NewVersionsFolder
        /// has the same underlying value as Cyclone, so both select ArrivedVersions, and only USB
        /// selects ArrivedUsbVersions.
        /// </summary>
        public enum InstallerSource
        {
            Cyclone,
            USB,
            NewVersionsFolder = Cyclone
        }
        
        /// <summary>
        /// Backs up the current database and the installer that matches CycloneVersion.
        /// CycloneVersion, CycloneDbPath and NewVersionsDirectoryPath must be set before the call.
        /// </summary>
        public static void CreateHistoryVersionFolder()
        {
            string toPath = HistoryVersionsFolder + "\\Version_" + $"{CycloneVersion.Major}.{CycloneVersion.Minor}.{CycloneVersion.Build}";
            string fileToMove = GetInstallerFileToCopy();
            // GetInstallerFileToCopy returns an empty string when nothing matches or reading
            // fails, and File.Exists is false for that. In that case the method returns without
            // creating the folder or copying anything, the database included.
            if( !File.Exists( fileToMove ) )
                return;

            if( !Directory.Exists( toPath ) )
                Directory.CreateDirectory( toPath );

            Logger.Log( LogLevel.LOW, $"Created folder path - {toPath}," + $"FileToMove - {fileToMove}" );

            // File.Copy without an overwrite flag throws when the target exists, so an earlier
            // copy with the same name is deleted first. This lets the method run again for the
            // same version.
            if(File.Exists(toPath + "\\" + Path.GetFileName( CycloneDbPath ) ) )
                File.Delete(toPath + "\\" + Path.GetFileName( CycloneDbPath ) );
            File.Copy(CycloneDbPath, toPath + "\\" + Path.GetFileName(CycloneDbPath));

            // The same delete-then-copy step is applied to the installer, which keeps its own file
            // name.
            if( File.Exists( toPath + "\\" + Path.GetFileName( fileToMove ) ) )
                File.Delete( toPath + "\\" + Path.GetFileName( fileToMove ) );
            File.Copy( fileToMove, toPath + "\\" + Path.GetFileName( fileToMove ) );
        }

        public static string GetInstallerFileToCopy()
        {
            try
            {
                string[] installerPaths = Directory.GetFiles( NewVersionsDirectoryPath, CycloneInstallerNamePattern );
                foreach( string installerFilePath in installerPaths )
                {
                    // Silent internal UI stops Windows Installer from showing any dialog while the
                    // package database is opened for reading.
                    Installer.SetInternalUI( InstallUIOptions.Silent );
                    using( Database db = new Database( installerFilePath, DatabaseOpenMode.ReadOnly ) )
                    {
                        // The Property table holds name/value rows. Record fields are numbered
                        // from 1, so field 2 of the fetched record is the value column.
                        using( var view = db.OpenView( "SELECT * FROM Property WHERE Property = 'ProductVersion'" ) )
                        {
                            view.Execute();
                            using( Record record = view.Fetch() )
                            {
                                Version version = new Version( record.GetString( 2 ) );
                                if( version.Major == CycloneVersion.Major && version.Minor == CycloneVersion.Minor && version.Build == CycloneVersion.Build )
                                    return installerFilePath;
                            }
                        }
                    }
                }
                return string.Empty;
            }
            catch
            {
                // Any exception from any file, such as a package without the row or a version
                // string that does not parse, ends the whole search here with an empty string, so
                // the remaining files are not tried.
                return string.Empty;
            }
        }

        /// <summary>
        /// Check whether found versions files are newer then current versions
        /// </summary>
        /// <returns>Are arrived files are newer then current versions</returns>
        public static bool IsNewInstallerArrived( InstallerSource installerSource )
        {
            var arrivedVersions = installerSource == InstallerSource.Cyclone ? ArrivedVersions : ArrivedUsbVersions;
            try
            {
                foreach( KeyValuePair<string, Version> item in arrivedVersions )
                {
                    if( IsJobManagerFile( item.Key ) )
                    {
                        if( item.Value > JobManagerVersion )
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if( item.Value > CycloneVersion )
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch
            {
                // Any exception during the comparisons is reported as no new installer having
                // arrived.
                return false;
            }
        }

        /// <summary>
        /// Classifies by extension alone, using an ordinal string comparison: ".exe" matches and
        /// ".EXE" does not.
        /// </summary>
        private static bool IsJobManagerFile( string path )
        {
            return Path.GetExtension( path ) == JobManagerFileExtension;
        }

        /// <summary>
        /// Managed mirror of the native file-info block that WinVerifyTrust reads. Sequential
        /// layout keeps the field order the native side expects, and cbStruct must hold the struct
        /// size.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        private struct WinTrustFileInfo
        {
            public uint cbStruct;
            public IntPtr pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Managed mirror of the native trust-data block. pFile points at an unmanaged
        /// WinTrustFileInfo when dwUnionChoice selects a file.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        private struct WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        /// <summary>
        /// A return of 0 means the check passed, and any other value is a failure code.
        /// </summary>
        [DllImport( "wintrust.dll", CharSet = CharSet.Unicode )]
        private static extern int WinVerifyTrust( IntPtr hwnd, [MarshalAs( UnmanagedType.LPStruct )] Guid pgActionID, ref WinTrustData pWVTData );

        /// <summary>
        /// Checks that the Authenticode hash of the file matches its signature; the chain is checked separately
        /// </summary>
        private static bool IsFileHashValid( string path )
        {
            // The path and the file-info block are copied to unmanaged memory because the native
            // struct holds pointers. Both are released in the finally block, even when the call
            // throws.
            IntPtr pathPtr = Marshal.StringToHGlobalUni( path );
            IntPtr fileInfoPtr = Marshal.AllocHGlobal( Marshal.SizeOf( typeof( WinTrustFileInfo ) ) );
            try
            {
                var fileInfo = new WinTrustFileInfo { cbStruct = (uint)Marshal.SizeOf( typeof( WinTrustFileInfo ) ), pcwszFilePath = pathPtr };
                // fDeleteOld is false because the freshly allocated block holds no earlier
                // structure that would need releasing.
                Marshal.StructureToPtr( fileInfo, fileInfoPtr, false );
                // No UI, file choice, no revocation check, hash-only verification.
                var data = new WinTrustData { cbStruct = (uint)Marshal.SizeOf( typeof( WinTrustData ) ), dwUIChoice = 2, dwUnionChoice = 1, pFile = fileInfoPtr, dwProvFlags = 0x200 };
                // Only an exact 0 result counts as a matching hash.
                return WinVerifyTrust( IntPtr.Zero, new Guid( "00AAC56B-CD44-11d0-8CC2-00C04FC295EE" ), ref data ) == 0;
            }
            finally
            {
                Marshal.FreeHGlobal( fileInfoPtr );
                Marshal.FreeHGlobal( pathPtr );
            }
        }

        /// <summary>
        /// Checks that the signer certificate chains to a root the system trusts and is meant for code signing
        /// </summary>
        private static bool IsCodeSigningChainValid( X509Certificate certificate )
        {
            try
            {
                // A new X509Certificate2 is built from the signer so the chain API can use it, and
                // both it and the chain are disposed when done.
                using( var signer = new X509Certificate2( certificate ) )
                using( var chain = new X509Chain() )
                {
                    // Revocation is checked online, but the flags below accept unknown revocation
                    // status at every level and certificates outside their validity period. So an
                    // expired signer or an unreachable revocation server does not by itself fail
                    // the check.
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid |
                                                          X509VerificationFlags.IgnoreEndRevocationUnknown |
                                                          X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown |
                                                          X509VerificationFlags.IgnoreRootRevocationUnknown;
                    // Adds the OID as a required application policy, so the chain only builds when
                    // the certificates allow that usage.
                    chain.ChainPolicy.ApplicationPolicy.Add( new Oid( "1.3.6.1.5.5.7.3.3" ) );
                    // Build returns false for a chain that fails the policy. Only a
                    // CryptographicException is turned into false, and other exception types reach
                    // the caller.
                    return chain.Build( signer );
                }
            }
            catch( CryptographicException )
            {
                return false;
            }
        }

        /// <summary>
        /// Read all information about (new) Job Manager installer files inside the given USB path
        /// </summary>
        public static void RetrieveUsbIntallerVersionsInformation( string path )
        {
            // Both collections are cleared first, so a call with a null path leaves them empty and
            // drops the results from an earlier device.
            InstallerUsbVersionInfo.Clear();
            ArrivedUsbVersions.Clear();

            if( path != null )
            {
                // Stored so that RetrieveFilePathToUsbInstall later builds paths under this
                // device.
                NewUsbVersionsDirectoryPath = path;
                try
                {
                    // Parse Job Manager
                    string[] installerPaths = Directory.GetFiles(NewUsbVersionsDirectoryPath, JobManagerInstallerNamePattern);

                    foreach (string fPath in installerPaths)
                    {

                        string jobManagerFileVersion = FileVersionInfo.GetVersionInfo(fPath).FileVersion;
                        // Files without a version resource are logged and skipped, and the scan
                        // goes on with the next file.
                        if (jobManagerFileVersion == null)
                        {
                            Logger.Log(LogLevel.LOW, $"From USB, file - {fPath} versionInfo not found");
                            continue;
                        }

                        // new Version throws on strings it cannot parse. The outer catch then logs
                        // the error, and the remaining files are not scanned.
                        Version version = new Version(jobManagerFileVersion);
                        InstallerVersionInfo installerVersionInfo = new InstallerVersionInfo()
                        {
                            UserFriendlyName = "JobManager_" + jobManagerFileVersion,
                            VersionName = Path.GetFileName(fPath),
                            IsJobManagerFile = true
                        };

                        if (version == JobManagerVersion)
                        {
                            installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.CurrentJobManager;
                        }
                        else if (version > JobManagerVersion)
                            installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.NewerJobManager;
                        else
                            installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.OlderJobManager;

                        X509Certificate certificate;
                       
                        try
                        {
                            // An unsigned file throws here and is skipped; the file hash is
                            // verified separately below.
                            certificate = X509Certificate.CreateFromSignedFile(fPath);
                        }
                        catch (Exception)
                        {
                            Logger.Log(LogLevel.LOW, $"From USB, file - {fPath} is not signed");
                            continue;
                        }
                        // An entry is kept only when the signer subject contains the vendor name,
                        // the chain passes the code-signing check and the file hash matches the
                        // signature; the subject test alone is a substring match.
                        if (certificate == null || !certificate.Subject.Contains("Brisavia") || !IsCodeSigningChainValid(certificate) || !IsFileHashValid(fPath))
                        {
                            // Rejected files are logged and left out of both collections, even
                            // though their classification was already computed above.
                            Logger.Log(LogLevel.LOW, $"From USB,Trying to use unauthorized installer! - {installerVersionInfo.IsJobManagerFile}");
                        }
                        else
                        {
                            InstallerUsbVersionInfo.Add(installerVersionInfo);
                            Logger.Log(LogLevel.LOW, $"From USB, UserFriendlyName - {installerVersionInfo.UserFriendlyName}, " + $"VersionName - {installerVersionInfo.VersionName}, " + $"ArrivedInstallationFileVerion - {installerVersionInfo.ArrivedInstallationFileVerion}, " + $"IsJobManagerFile - {installerVersionInfo.IsJobManagerFile}");
                            // The dictionary keeps the first version seen for a file name, while
                            // the list gets every accepted entry.
                            if (!ArrivedUsbVersions.ContainsKey(installerVersionInfo.VersionName))
                                ArrivedUsbVersions.Add(installerVersionInfo.VersionName, version);
                        }
                    }


                }
                catch (Exception ex)
                {
                    // Any error ends the scan, and entries accepted before it stay in the
                    // collections.
                    Logger.Log(LogLevel.LOW, ex.ToString());
                }
            }
            else
                NewUsbVersionsDirectoryPath = "";
        }

        /// <summary>
        /// Read all information about (new) intaller files inside the path of new installer files 
        /// </summary>
        public static void RetrieveIntallerVersionsInformation()
        {
            // Refills InstallerVersionInfo and ArrivedVersions from NewVersionsDirectoryPath. MSI
            // packages are read first, using their ProductVersion property, and then Job Manager
            // executables, using their file version.
            try
            {
                // Parse Cyclone Installer
                string[] installerPaths = Directory.GetFiles( NewVersionsDirectoryPath, CycloneInstallerNamePattern );
                // Clearing happens after GetFiles, so when the folder cannot be read the exception
                // skips the clear and the previous results stay.
                InstallerVersionInfo.Clear();
                ArrivedVersions.Clear();
                foreach( string installerFilePath in installerPaths )
                {
                    Installer.SetInternalUI( InstallUIOptions.Silent );
                    using( Database db = new Database( installerFilePath, DatabaseOpenMode.ReadOnly ) )
                    {
                        using( var view = db.OpenView( "SELECT * FROM Property WHERE Property = 'ProductVersion'" ) )
                        {
                            view.Execute();
                            using( Record record = view.Fetch() )
                            {
                                // A package without a ProductVersion row leaves record null. The
                                // resulting exception is swallowed by the outer catch, which ends
                                // the whole scan, including the Job Manager part.
                                Version version = new Version( record.GetString( 2 ) );
                                InstallerVersionInfo installerVersionInfo = new InstallerVersionInfo()
                                {
                                    UserFriendlyName = "Version_" + record.GetString( 2 ),
                                    VersionName = Path.GetFileName( installerFilePath ),
                                    IsJobManagerFile = false
                                };

                                if( version == CycloneVersion )
                                {
                                    installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.CurrentCyclone;
                                }
                                else if( version > CycloneVersion )
                                    installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.NewerCyclone;
                                else
                                    installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.OlderCyclone;

                                InstallerVersionInfo.Add( installerVersionInfo );
                                Logger.Log( LogLevel.DEBUG, $"UserFriendlyName - {installerVersionInfo.UserFriendlyName}, " + $"VersionName - {installerVersionInfo.VersionName}, " + $"ArrivedInstallationFileVerion - {installerVersionInfo.ArrivedInstallationFileVerion}, " + $"IsJobManagerFile - {installerVersionInfo.IsJobManagerFile}" );

                                // The dictionary keeps the first version seen for a file name,
                                // while the list gets every entry.
                                if( !ArrivedVersions.ContainsKey( installerVersionInfo.VersionName ) )
                                    ArrivedVersions.Add( installerVersionInfo.VersionName, new Version( record.GetString( 2 ) ) );
                            }
                        }
                    }
                }
                
                // Parse Job Manager
                installerPaths = Directory.GetFiles( NewVersionsDirectoryPath, JobManagerInstallerNamePattern );
                foreach( string installerFilePath in installerPaths )
                {
                    string jobManagerFileVersion = FileVersionInfo.GetVersionInfo( installerFilePath ).FileVersion;
                    // Executables without a version resource are skipped without logging.
                    if( jobManagerFileVersion == null )
                    {
                        continue;
                    }

                    Version version = new Version( jobManagerFileVersion );
                    InstallerVersionInfo installerVersionInfo = new InstallerVersionInfo()
                    {
                        UserFriendlyName = "JobManager_" + jobManagerFileVersion,
                        VersionName = Path.GetFileName( installerFilePath ),
                        IsJobManagerFile = true
                    };

                    if( version == JobManagerVersion )
                    {
                        installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.CurrentJobManager;
                    }
                    else if( version > JobManagerVersion )
                        installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.NewerJobManager;
                    else
                        installerVersionInfo.ArrivedInstallationFileVerion = ArrivedInstallationFileVerion.OlderJobManager;

                    InstallerVersionInfo.Add( installerVersionInfo );
                    Logger.Log( LogLevel.DEBUG, $"UserFriendlyName - {installerVersionInfo.UserFriendlyName}, " + $"VersionName - {installerVersionInfo.VersionName}, " + $"ArrivedInstallationFileVerion - {installerVersionInfo.ArrivedInstallationFileVerion}, " + $"IsJobManagerFile - {installerVersionInfo.IsJobManagerFile}" );

                    // These .exe names are what IsNewInstallerArrived later compares with
                    // JobManagerVersion, because of their extension.
                    if( !ArrivedVersions.ContainsKey( installerVersionInfo.VersionName ) )
                        ArrivedVersions.Add( installerVersionInfo.VersionName, version );
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Retrieve installer file path to install.
        /// </summary>
        /// <param name="fileName">File name for installation</param>
        /// <returns>File path for installer file name</returns>
        public static string RetrieveFilePathToInstall( string fileName )
        {
            // Expects a bare file name, such as a VersionName from InstallerVersionInfo. For
            // directory D:\New and CycloneInstaller_5.3.msi it gives
            // D:\New\CycloneInstaller_5.3.msi.
            return NewVersionsDirectoryPath + "\\" + fileName;
        }

        public static string RetrieveFilePathToUsbInstall( string fileName )
        {
            // Joins the name the same way under the USB directory. After a scan with a null path
            // that directory is empty, so the result starts with a backslash.
            return NewUsbVersionsDirectoryPath + "\\" + fileName;
        }

        /// <summary>
        /// Creates startup process argument
        /// </summary>
        /// <param name="commandArgument">CLI argument</param>
        /// <returns>Process start argument</returns>
        public static string CreateStartProcessArgument( string commandArgument )
        {
            // Only the file name is tested, so a folder name that contains the marker does not
            // count.
            commandArgument = Path.GetFileName( commandArgument );
            // For example, ...\CycloneInstaller_5.3.msi gives an empty argument, and any other
            // file, such as a Job Manager executable, gives "/cyclone".
            return commandArgument.Contains( "CycloneInstaller" ) ? string.Empty : "/cyclone";
        }

        /// <summary>
        /// Get the current versions of Cyclone and Job Manager
        /// </summary>
        public static void RetrieveJoManagerAndCycloneVersion()
        {
            // Both uninstall lists are searched because entries can sit in either the 64-bit or
            // the 32-bit registration area.
            List<string> registryKeys = new List<string> { "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall",
                                                            "SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall"};
            foreach( string registryKey in registryKeys )
            {
                // Opening from the 64-bit view keeps each path literal on a 64-bit OS, so the
                // WOW6432Node key is read directly and is not redirected.
                using( RegistryKey key = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry64 ).OpenSubKey( registryKey ) )
                {
                    if( key != null )
                    {
                        // Each subkey is matched by exact DisplayName. When several match, the
                        // last one read sets the version.
                        foreach( string subkeyName in key.GetSubKeyNames() )
                        {
                            using( RegistryKey subkey = key.OpenSubKey( subkeyName ) )
                            {
                                // A subkey whose version does not parse is skipped. A product that
                                // is never found leaves its property unchanged.
                                try
                                {
                                    string displayName = Convert.ToString( subkey.GetValue( "DisplayName" ) );
                                    if( displayName == JobManagerInstalledName )
                                    {
                                        JobManagerVersion = Version.Parse( Convert.ToString( subkey.GetValue( "DisplayVersion" ) ) );
                                        Logger.Log( LogLevel.LOW, $"Found Job Manager version in RegistryKey.OpenBaseKey(RegistryHive.LocalMachine) - {JobManagerVersion}" );
                                    }
                                    else if( displayName == CycloneInstalledName )
                                    {
                                        CycloneVersion = Version.Parse( Convert.ToString( subkey.GetValue( "DisplayVersion" ) ) );
                                        Logger.Log( LogLevel.LOW, $"Found Cyclone version in RegistryKey.OpenBaseKey(RegistryHive.LocalMachine) - {CycloneVersion}" );
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether bundle installation is running.
        /// </summary>
        /// <returns>Is bundle installation running</returns>
        public static bool IsBundleInstallationRunning()
        {
            try
            {
                // Returns true at the first process whose name contains BundleNamePrefix as a
                // substring. An error while listing processes is read as no bundle running.
                Process[] myProcesses = Process.GetProcesses();
                foreach( Process proc in myProcesses )
                {
                    if (proc.ProcessName.Contains(BundleNamePrefix))
                    {
                        Logger.Log( LogLevel.LOW, $"Found running Bundle installer {proc.ProcessName} with Id {proc.Id}" );
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Retrieve a string value from the local machine registry
        /// </summary>
        private static string HKLM_GetString(string path, string key)
        {
            try
            {
                // Returns "" when the key is missing or reading fails, including a non-string
                // value that makes the cast throw. A missing value comes back from GetValue as
                // null rather than "".
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
                if (rk == null) return "";
                return (string)rk.GetValue(key);
            }
            catch { return ""; }
        }

        /// <summary>
        /// Retrieve the OS product name from registry
        /// </summary>
        public static void RetrieveOsProductName()
        {
            string ProductName = HKLM_GetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName");
            string CSDVersion = HKLM_GetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CSDVersion");

            if (ProductName != "")
            {
                // For example, ProductName "Windows 10 Pro" with an empty CSDVersion gives
                // "Microsoft Windows 10 Pro". The prefix is added only when the name does not
                // already start with "Microsoft".
                OSProductName = (ProductName.StartsWith("Microsoft") ? "" : "Microsoft ") + ProductName +
                            (CSDVersion != "" ? " " + CSDVersion : "");
            }
        }

        /// <summary>
        /// Retrieve the OS version
        /// </summary>
        public static void RetrieveOsVersion()
        {
            string CurrentVersion = HKLM_GetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentVersion");
            string CurrentBuildNumber = HKLM_GetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentBuildNumber");

            if (CurrentVersion != "")
            {
                // For example, "6.3" and "19045" give "6.3  19045" with two spaces, because a
                // space is added on both sides of the join. Without a build number the result is
                // "6.3 ".
                OSVersion = CurrentVersion + " " +
                            (CurrentBuildNumber != "" ? " " + CurrentBuildNumber : "");
            }
        }

        /// <summary>
        /// Retrieve the remaining disk space in C:
        /// </summary>
        public static long RetrieveRemainingDiskSpace()
        {
            long totalFreeSpace = 0;
            try
            {
                var driveInfo = DriveInfo.GetDrives();
                foreach (var driveInfoData in driveInfo)
                {
                    // Any drive whose name contains C passes this test. When several of them are
                    // ready, the last one enumerated sets the result.
                    if (!driveInfoData.Name.Contains("C"))
                        continue;
                    if (driveInfoData.IsReady)
                    {
                        // Bytes are divided by 1000 with integer division, so 52,000,000,500 free
                        // bytes gives 52,000,000.
                        totalFreeSpace = driveInfoData.AvailableFreeSpace / 1000;
                    }
                }
                // The result is 0 when no drive matched, none was ready, or enumeration failed.
                return totalFreeSpace;
            }
            catch (Exception)
            {
                return totalFreeSpace;
            }
        }
    }    
}
