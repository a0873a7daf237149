/*
 * Runs a firmware upgrade of the machine's boards in two stages, keeping the upgrade options and a
 * stage counter in the registry through UpgradeRegistryHelper. IsGoldenOrOld compares the versions
 * read from the device with the expected ones, turns each mismatch into a bit of an upgrade code
 * and stores that code. Stage 1 is reached from StartFirmwareUpdate, or from
 * CheckFirmwareUpgradeOptions when the stored stage is 1. It loads one embedded package per set
 * bit from the Common.Hardware assembly and passes them to UpdateRaw. Stage 2 asks the manager to
 * validate the installation. Failures are logged and reported through the static Error event, to
 * which CheckFirmwareUpgradeOptions attaches the given error handler.
 */
using System;
using System.Reflection;
using Common.Business;
using Common.Business.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.ViewModels
{
    public static class FirmwareUpdateLoader
    {
        #region Constants

        /// <summary>
        /// Resource names are FirmwareResourcePath, then the machine prefix, then one of these
        /// names, looked up in FirmwareResourceAssembly. Example: a prefix P gives
        /// "Common.Hardware.FirmwareResources.Phead_board_fw.pkg".
        /// </summary>
        private const string FirmwareResourceAssembly = "Common.Hardware";
        private const string HeadboardFpgaName = "head_board_fw.pkg";
        private const string HeadboardPsocName = "HeadboardPsoc";
        private const string MainboardFpgaName = "MainboardFpga";
        private const string MainboardPlusFpgaName = "main_board_fw.pkg";
        private const string SecondaryboardFpgaName = "secondary_board_fw.pkg";
        private const string BootloaderFpgaName = "main_board_bootloader.pkg";
        private const string FirmwareResourcePath = "Common.Hardware.FirmwareResources.";


        /// <summary>
        /// These masks are tested in stage 1; they are single bits 0, 1, 3, 4 and 5 of the upgrade
        /// code.
        /// </summary>
        private const uint UpgradeHeadboardFpga = 0x01;
        private const uint UpgradeHeadboardPsoc = 0x02;
        private const uint UpgradeMainboardFpga = 0x08;
        private const uint UpgradeMainboardPlusFpga = 0x10;
        private const uint UpgradeSecondaryboard = 0x20;


        // index values for firmware upgrade bits
        private const int HeadBoardBitIndex = 0;
        /// <summary>
        /// 1 &lt;&lt; 4 = 0x10 and 1 &lt;&lt; 5 = 0x20, so these indices, like index 0 for 0x01,
        /// set exactly the bits that stage 1 tests for the mainboard plus, secondary board and
        /// headboard FPGA packages.
        /// </summary>
        private const int MainBoardBitIndex = 4;
        private const int SecondaryBoardBitIndex = 5;

        #endregion

        #region Events

        /// <summary>
        /// The event is static, so subscribers stay attached across calls. It is raised with a null
        /// sender and the FirmwareUpgradeError code.
        /// </summary>
        public static event EventHandler<ErrorEventArgs> Error;

        #endregion


        #region Class methods

        /// <summary>
        /// Called by FirmwareUpdateView.
        /// </summary>
        /// <returns></returns>
        public static int ReadCycloneUpgradeOptions()
        {
            return UpgradeRegistryHelper.GetCycloneUpgradeOptions();
        }
        /// <summary>
        /// Called by FirmwareUpdateView
        /// </summary>
        /// <returns></returns>
        public static int ReadFirmwareUpgradeOptions()
        {
            // Returns the stored stage counter, not an options value.
            return UpgradeRegistryHelper.GetFirmwareUpgradeStage();
        }

        public static int ReadFirmwareUpgradeOptions(IFirmwareUpdateManager firmwareUpdateManager)
        {
            if (firmwareUpdateManager == null) throw new ArgumentNullException("firmwareUpdateManager");

            // A positive firmware or Cyclone option in the registry means an update is pending. In
            // that case the manager is told so and the stored stage is returned; otherwise the
            // result is 0.
            int LocalFirmwareUpgradeOptions = UpgradeRegistryHelper.GetFirmwareUpgradeOptions();
            int LocalCycloneUpgradeOptions = UpgradeRegistryHelper.GetCycloneUpgradeOptions();

            if (LocalFirmwareUpgradeOptions > 0 || LocalCycloneUpgradeOptions > 0)
            {
                firmwareUpdateManager.SetPendingFirmwareUpdate();

                return UpgradeRegistryHelper.GetFirmwareUpgradeStage();
            }
            else /// There are no pending firmware updates
            {
                return 0;
            }
        }

        public static int IsGoldenOrOld(IFirmwareUpdateManager firmwareUpdateManager, string headBoardVersion, 
            string mainBoardVersion, string secondaryBoardVersion)
        {
            if (firmwareUpdateManager == null) throw new ArgumentNullException("firmwareUpdateManager");

            Logger.Log(LogLevel.Info, $"Current DB versions: HeadBoardVersion =  {headBoardVersion}, " +
                $"MainBoardVersion = {mainBoardVersion}, SecondaryBoardVersion = {secondaryBoardVersion}");
            // Collects one bit per board whose version differs, and stays 0 when all versions
            // match.
            int firmwareUpgradeCode = 0;

            // -1 signals that no device version arrived within the wait. This is distinct from 0
            // (all versions match) and from a positive bit mask.
            if (!WaitForFirmwareVersion(firmwareUpdateManager))
            {
                return -1; // version read timed-out
            }

            // Builds the headboard version as Year-Version-Month-Day, each field in uppercase hex
            // padded to at least two digits (11 becomes "0B").
            string headBoardVersions = $"{firmwareUpdateManager.FirmwareVersion.Headboard.Year.ToString("X2")}-" +
                $"{firmwareUpdateManager.FirmwareVersion.Headboard.Version.ToString("X2")}-" +
                $"{firmwareUpdateManager.FirmwareVersion.Headboard.Month.ToString("X2")}-" +
            $"{firmwareUpdateManager.FirmwareVersion.Headboard.Day.ToString("X2")}";

            if (headBoardVersions != headBoardVersion)
            {
                Logger.Log(LogLevel.Info, "Headboard version is not identical.");
                SetBit(ref firmwareUpgradeCode, HeadBoardBitIndex);
            }

            // Main and secondary board versions are compared as plain strings, so case and spacing
            // must match exactly.
            if (firmwareUpdateManager.FirmwareVersion.FirmwareVersion != mainBoardVersion)
            {
                Logger.Log(LogLevel.Info, $"MainBoardFpgaVersion version is not identical. DB version is: " +
                    $"{mainBoardVersion}. FW version is {firmwareUpdateManager.FirmwareVersion.FirmwareVersion}");
                SetBit(ref firmwareUpgradeCode, MainBoardBitIndex);
            }

            if (firmwareUpdateManager.FirmwareVersion.CurrentSecondaryBoard != secondaryBoardVersion)
            {
                Logger.Log(LogLevel.Info, $"Secondary board version is not identical.");
                // Example: if only the secondary board differs the code becomes 0x20 | 0x10 = 48;
                // if all three differ it becomes 0x31 = 49.
                SetBit(ref firmwareUpgradeCode, SecondaryBoardBitIndex);
                /// In order to update the secondary board, mainboard is also needs to be updated.
                SetBit(ref firmwareUpgradeCode, MainBoardBitIndex);
            }

            Logger.Log(LogLevel.Info, $"Got firmwareUpgradeCode {firmwareUpgradeCode}");
            // Only a non-zero code is written to the registry, so a matching device leaves any
            // code stored earlier in place.
            if (firmwareUpgradeCode > 0)
            {
                UpgradeRegistryHelper.SetFirmwareUpgradeCode((uint)firmwareUpgradeCode);
            }
            return firmwareUpgradeCode;
        }


        /// <summary>
        /// Sets a given flag in firmwareUpgradeCode, where the bit position is indexed by the param.
        /// </summary>
        /// <param name="firmwareUpgradeCode"></param>
        /// <param name="index"></param>
        private static void SetBit(ref int firmwareUpgradeCode, byte index)
        {
            // Example: code 0x01 with index 4 becomes 0x11. Setting a bit that is already set
            // changes nothing.
            firmwareUpgradeCode = firmwareUpgradeCode | (1 << index);
        }

        /// <summary>
        /// Wait till the FW version has been read or timeout
        /// </summary>
        /// <param name="firmwareUpdateManager"></param>
        /// <returns></returns>
        private static bool WaitForFirmwareVersion(IFirmwareUpdateManager firmwareUpdateManager)
        {
            try
            {
                Logger.Log(LogLevel.Info, "Waiting until _firmwareVersion is read...");
                int nCount = 0;
                // Polls once a second for about 15 seconds at most, blocking the calling thread
                // for the whole wait.
                DateTime timeWhenCallReturnsNoMatterWhat = DateTime.Now + TimeSpan.FromMilliseconds(15000);
                // If the version is already present, the loop body never runs and the method
                // returns true at once with nCount 0.
                while (firmwareUpdateManager.FirmwareVersion == null)
                {
                    nCount++;
                    System.Threading.Tasks.Task.Delay(1000).Wait();
                    Logger.Log(LogLevel.Info, $"+++CallVersion: nCount = {nCount}, isVersionRead = " +
                        $"{firmwareUpdateManager.FirmwareVersion != null}");
                    // The deadline is checked only after each one-second delay, so a version that
                    // arrives in the final second still counts as success.
                    if (firmwareUpdateManager.FirmwareVersion == null && timeWhenCallReturnsNoMatterWhat <= DateTime.Now)
                    {
                        Logger.Log(LogLevel.Error, "CallVersion: returned with a timeout");
                        return false;
                    }
                }
                Logger.Log(LogLevel.Info, $"+++CallVersion: finished: nCount = {nCount}, isVersionRead = " +
                    $"{firmwareUpdateManager.FirmwareVersion != null}");
                return true;
            }
            catch (Exception ex)
            {
                // Any exception while polling is logged and reported as failure, which
                // IsGoldenOrOld turns into -1.
                Logger.Log(LogLevel.Error, "Exception " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Called by FirmwareUpdateView upon successful upgrade option selection.
        /// </summary>
        /// <param name="firmwareUpgradeCode"></param>
        /// <param name="firmwareUpdateManager"></param>
        /// <param name="machineConfiguration"></param>
        public static void StartFirmwareUpdate(IFirmwareUpdateManager firmwareUpdateManager, int firmwareUpgradeCode, IMachineConfiguration machineConfiguration)
        {
            if (firmwareUpdateManager == null) throw new ArgumentNullException("firmwareUpdateManager");

            Logger.Log(LogLevel.Info, $"Found FwUpgrade code: {firmwareUpgradeCode} ");
            // Passes true as isGoldenOrOld, while the registry-driven path passes false. UpdateRaw
            // receives the flag unchanged.
            FirmwareUpgradeStage1(firmwareUpgradeCode, firmwareUpdateManager, true, machineConfiguration);
        }

        /// <summary>
        /// Called by MainShell ...
        /// </summary>
        /// <param name="firmwareUpdateManager"></param>
        /// <param name="errorHandler"></param>
        /// <param name="machineConfiguration"></param>
        /// <returns></returns>
        public static Tuple<bool, uint> CheckFirmwareUpgradeOptions(IFirmwareUpdateManager firmwareUpdateManager, IErrorHandler errorHandler, IMachineConfiguration machineConfiguration)
        {
            if (firmwareUpdateManager == null) throw new ArgumentNullException("firmwareUpdateManager");

            // Attaches the caller's handler to the static Error event before anything in this call
            // can raise it.
            Error += errorHandler.OnError;

            try
            {
                int firmwareUpgradeOptions = UpgradeRegistryHelper.GetFirmwareUpgradeOptions();
                int cycloneUpgradeOptions = UpgradeRegistryHelper.GetCycloneUpgradeOptions();
                int stageCounter = UpgradeRegistryHelper.GetFirmwareUpgradeStage();

                // With a stored code and stage 1, package extraction runs again, and the method
                // still returns the default (true, None) result below.
                if (firmwareUpgradeOptions > 0 && stageCounter == 1)
                {
                    Logger.Log(LogLevel.Info, $"Found FwUpgrade code: {firmwareUpgradeOptions} ");

                    FirmwareUpgradeStage1(firmwareUpgradeOptions, firmwareUpdateManager, false, machineConfiguration);
                }
                else if (firmwareUpgradeOptions > 0 && stageCounter == 2)
                {
                    Logger.Log(LogLevel.Info, $"Begin 2nd stage validation: firmwareUpgradeCode = {firmwareUpgradeOptions} ");
                    // Stage 2 returns whatever ValidateInstallation reports for the stored code.
                    return FirmwareUpgradeStage2(firmwareUpgradeOptions, firmwareUpdateManager);
                }
                else if (cycloneUpgradeOptions > 0 && stageCounter == 2)
                {
                    Logger.Log(LogLevel.Info, $"Use this to reset the keys. cycloneUpgradeCode = {cycloneUpgradeOptions} ");
                    // This branch is reached only when the firmware options are not positive, so
                    // the value passed on is 0 or less. The Cyclone option only selects the
                    // branch.
                    return FirmwareUpgradeStage2(firmwareUpgradeOptions, firmwareUpdateManager);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Info, "Cannot read FwUpgrade registry key " + ex.Message);
                // A failure to read the registry is reported through Error, and the method still
                // returns (true, None).
                Error?.Invoke(null, new ErrorEventArgs(CycloneErrorsAlerts.FirmwareUpgradeError.Code));
            }

            // This default covers every other combination of options and stage, including the case
            // of no pending upgrade.
            return new Tuple<bool, uint>(true, CycloneErrorsAlerts.None.Code);
        }


        private static void FirmwareUpgradeStage1(int upgradeCode, IFirmwareUpdateManager firmwareUpdateManager, bool isGoldenOrOld, IMachineConfiguration machineConfiguration)
        {
            byte[] headboardFpgaBytes = null,
                headboardPsocBytes = null,
                mainboardFpgaBytes = null,
                peripheralFpgaBytes = null,
                mainboardPlusFpgaBytes = null,
                secondaryboardPlusFpgaBytes = null,
                bootloaderFpgaBytes = null;
            // machineConfiguration supplies the prefix that selects the machine-specific package
            // set.
            string pref = machineConfiguration.FirmwareUpgradeFolderPathPrefix;

            try
            {
                Logger.Log(LogLevel.Info, $"UpgradeHeadboardFpga: (upgradeCode & UpgradeHeadboardFpga) = {upgradeCode & UpgradeHeadboardFpga } UpgradeHeadboardFpga = {UpgradeHeadboardFpga}");
                // Each set bit loads its package. A missing resource yields null and is passed on
                // as null.
                if ((upgradeCode & UpgradeHeadboardFpga) == UpgradeHeadboardFpga)
                {
                    headboardFpgaBytes = ExtractResource(FirmwareResourcePath + pref + HeadboardFpgaName);
                    if (headboardFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {headboardFpgaBytes.Length} headboardFpgaBytes from image");
                }
                Logger.Log(LogLevel.Info, $"UpgradeHeadboardPsoc: (upgradeCode & UpgradeHeadboardPsoc) = {upgradeCode & UpgradeHeadboardPsoc } UpgradeHeadboardPsoc = {UpgradeHeadboardPsoc}");
                if ((upgradeCode & UpgradeHeadboardPsoc) == UpgradeHeadboardPsoc)
                {
                    headboardPsocBytes = ExtractResource(FirmwareResourcePath + pref + HeadboardPsocName);
                    if (headboardPsocBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {headboardPsocBytes.Length} headboardPsocBytes from image");
                }

                Logger.Log(LogLevel.Info, $"UpgradeMainboardFpga: (upgradeCode & UpgradeMainboardFpga) = {upgradeCode & UpgradeMainboardFpga } UpgradeHeadboardPsoc = {UpgradeMainboardFpga}");
                if ((upgradeCode & UpgradeMainboardFpga) == UpgradeMainboardFpga)
                {
                    mainboardFpgaBytes = ExtractResource(FirmwareResourcePath + pref + MainboardFpgaName);
                    if (mainboardFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {mainboardFpgaBytes.Length} mainboardFpgaBytes from image");

                }

                Logger.Log(LogLevel.Info, $"UpgradeMainboardPlusFpga: (upgradeCode & UpgradeMainboardPlusFpga) = {upgradeCode & UpgradeMainboardPlusFpga } UpgradeHeadboardPsoc = {UpgradeMainboardPlusFpga}");
                // The mainboard plus bit also loads the bootloader package, so both reach
                // UpdateRaw together.
                if ((upgradeCode & UpgradeMainboardPlusFpga) == UpgradeMainboardPlusFpga)
                {
                    mainboardPlusFpgaBytes = ExtractResource(FirmwareResourcePath + pref + MainboardPlusFpgaName);
                    if (mainboardPlusFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {mainboardPlusFpgaBytes.Length} mainboardPlusFpgaBytes from image");

                    bootloaderFpgaBytes = ExtractResource(FirmwareResourcePath + pref + BootloaderFpgaName);
                    if (bootloaderFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {bootloaderFpgaBytes.Length} bootloaderFwButes from image");
                }

                Logger.Log(LogLevel.Info, $"UpgradeSecondaryboardFpga: (upgradeCode & UpgradeSecondaryboard) = {upgradeCode & UpgradeSecondaryboard } UpgradeSecondaryboard = {UpgradeSecondaryboard}");
                if ((upgradeCode & UpgradeSecondaryboard) == UpgradeSecondaryboard)
                {
                    secondaryboardPlusFpgaBytes = ExtractResource(FirmwareResourcePath + pref + SecondaryboardFpgaName);
                    if (secondaryboardPlusFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {secondaryboardPlusFpgaBytes.Length} secondaryboardPlusFpgaBytes from image");
                }
            }
            catch (Exception ex)
            {
                // The failure is reported, but UpdateRaw below still runs with the packages read
                // so far and nulls for the rest.
                Logger.Log(LogLevel.Error, "Cannot read compiled firmware upgrade package resource " + ex.Message);
                Error?.Invoke(null, new ErrorEventArgs(CycloneErrorsAlerts.FirmwareUpgradeError.Code));
            }

            // Runs after the try block whether or not extraction succeeded, passing the code as
            // uint together with the selected packages.
            firmwareUpdateManager.UpdateRaw((uint)upgradeCode, isGoldenOrOld, mainboardPlusFpgaBytes, mainboardFpgaBytes, peripheralFpgaBytes,
                headboardFpgaBytes, secondaryboardPlusFpgaBytes, bootloaderFpgaBytes);
        }

        private static Tuple<bool, uint> FirmwareUpgradeStage2(int upgradeCode, IFirmwareUpdateManager firmwareUpdateManager)
        {
           // Stage 2 does no work of its own; the manager checks the installed firmware against
           // the code.
           return firmwareUpdateManager.ValidateInstallation((uint)upgradeCode);
        }
     

        private static byte[] ExtractResource(string filename)
        {
            try
            {
                // The hardware assembly is loaded by name on every call, and each package is read
                // from its manifest resources.
                Assembly a = Assembly.Load(FirmwareResourceAssembly);
                if (a == null)
                {
                    Logger.Log(LogLevel.Info, "Read compiled firmware resource Common.Hardware returned null");
                    return null;
                }
                using (var resFilestream = a.GetManifestResourceStream(filename)) {
                    // A resource name that is not embedded yields null rather than an exception.
                    if (resFilestream == null)
                        return null;
                    // The whole resource is read into one array sized to the stream length.
                    var ba = new byte[resFilestream.Length];
                    resFilestream.Read(ba, 0, ba.Length);
                    return ba;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at Info level, reported through Error, and turned into a null
                // result.
                Logger.Log(LogLevel.Info, "Cannot read compiled firmware upgrade package resource " + ex.Message);
                Error?.Invoke(null, new ErrorEventArgs(CycloneErrorsAlerts.FirmwareUpgradeError.Code));
            }

            return null;
        }

        #endregion
    }
}
