/*
 * Works out which boards need new firmware, loads the matching packages embedded in the
 * Common.Hardware assembly and passes them to an IFirmwareUpdateManager. IsGoldenOrOld compares
 * the versions the manager reports with the ones passed in, builds a bit mask of boards to upgrade
 * and stores it through UpgradeRegistryHelper. StartFirmwareUpdate or CheckFirmwareUpgradeOptions
 * then runs stage 1, which maps mask bits to resources and calls UpdateRaw. When the stored stage
 * is 2, CheckFirmwareUpgradeOptions asks the manager to validate the installation instead.
 * Resource and registry failures are logged and reported through the static Error event, which
 * every caller shares.
 */
using Common.Business.Helpers;
using Common.Business.Interfaces.Managers;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business
{
    /// <summary>
    /// FirmwareUpdateLoader,
    /// reads the compiled firmware packages from the hardware assembly's resources.
    /// </summary>
    public static class FirmwareUpdateLoader
    {
        /// <summary>
        /// Assembly name given to Assembly.Load in ExtractResource; every embedded package must
        /// live in this assembly.
        /// </summary>
        private const string FirmwareResourceAssembly = @"Common.Hardware";
        private const string HeadboardFpgaName = "head_board_fw.pkg";
        private const string HeadboardPsocName = "HeadboardPsoc";
        private const string MainboardFpgaName = "MainboardFpga";
        private const string MainboardPlusFpgaName = "main_board_fw.pkg";
        private const string SecondaryboardFpgaName="secondary_board_fw.pkg";
        private const string BootloaderFpgaName = "main_board_bootloader.pkg";
        /// <summary>
        /// Each manifest resource name is built from this prefix, then
        /// IMachineConfiguration.FirmwareUpgradeFolderPathPrefix, then one of the file names above,
        /// so the whole string must equal the embedded resource's name exactly.
        /// </summary>
        private const string FirmwareResourcePath = @"Common.Hardware.FirmwareResources.";

        /// <summary>
        /// Masks tested against the upgrade code in FirmwareUpgradeStage1. IsGoldenOrOld only sets
        /// bits 0, 4 and 5, which are the values 1, 16 and 32, so masks 2 and 8 can only match
        /// codes that are passed in or read back through UpgradeRegistryHelper.
        /// </summary>
        private const uint UpgradeHeadboardFpga = 1;
        private const uint UpgradeHeadboardPsoc = 2;
        private const uint UpgradeMainboardFpga = 8;
        private const uint UpgradeMainboardPlusFpga = 16;
        private const uint UpgradeSecondaryboard = 32;

        /// <summary>
        /// The bit index (starting LSB) that indicates headboard upgrade.
        /// </summary>
        private const int HeadBoardBitIndex = 0;

        /// <summary>
        /// The bit index (starting LSB) that indicates mainboard upgrade.
        /// </summary>
        private const int MainBoardBitIndex = 4;

        /// <summary>
        /// The bit index (starting LSB) that indicates secondary mainboard upgrade.
        /// </summary>
        private const int SecondaryBoardBitIndex = 5;

        /// <summary>
        /// Raised with the FirmwareUpgradeError code when a resource or registry read fails, and
        /// the sender is always null. Because the event is static, a handler added in
        /// CheckFirmwareUpgradeOptions stays attached for later calls from anywhere.
        /// </summary>
        public static event EventHandler<Common.Services.ErrorEventArgs> Error;

        /// <summary>
        /// Passes the stored cyclone upgrade options straight through without checking them.
        /// </summary>
        public static int ReadCycloneUpgradeOptions()
        {
            return UpgradeRegistryHelper.GetCycloneUpgradeOptions();
        }

        /// <summary>
        /// Returns only the stored upgrade stage, not an options mask.
        /// </summary>
        public static int ReadFirmwareUpgradeOptions()
        {
            return UpgradeRegistryHelper.GetFirmwareUpgradeStage();
        }
        /// <summary>
        /// If either the firmware or the cyclone options value is positive, marks an update as
        /// pending on the manager and returns the stored stage. If both are zero or below, it
        /// returns 0 and leaves the manager untouched.
        /// </summary>
        public static int ReadFirmwareUpgradeOptions(IFirmwareUpdateManager firmwareUpdateManager)
        {
            if (firmwareUpdateManager is null) throw new ArgumentNullException(nameof(firmwareUpdateManager));
            var fwOptions = UpgradeRegistryHelper.GetFirmwareUpgradeOptions();
            var cycloneOptions = UpgradeRegistryHelper.GetCycloneUpgradeOptions();
            if (fwOptions > 0 || cycloneOptions > 0)
            {
                /*
                   * fw upgrade process was performed (the keys exist in the registry)
                   * => stop mqtt adapter
                   * => update fw
                   * => abort upgrade if one of the stages failed
                   * 
                   * if upgrade failed in one of the stages, the keys exist in the registry and in the next launch and the process is continued from the next stage***
                */                
                firmwareUpdateManager.SetPendingFirmwareUpdate();
                return UpgradeRegistryHelper.GetFirmwareUpgradeStage();
            }

            return 0;
        }

        /// <summary>
        /// Returns -1 if the manager's FirmwareVersion does not arrive within the wait. Otherwise
        /// it returns a mask of board bits to upgrade, where 0 means everything matches, and stores
        /// any nonzero mask before returning.
        /// </summary>
        public static int IsGoldenOrOld(IFirmwareUpdateManager firmwareUpdateManager, string headBoardVersion, string mainBoardVersion, string secondaryBoardVersion, string machineType)
        {
            if (firmwareUpdateManager is null) throw new ArgumentNullException(nameof(firmwareUpdateManager));
            Logger.Log(LogLevel.Info, $"Current DB versions: HeadBoardVersion = {headBoardVersion}, MainBoardVersion = {mainBoardVersion}, SecondaryBoardVersion = {secondaryBoardVersion}, InstalledMachineType = {machineType}");
            // firmwareUpgradeCode = UpgradeHeadboardFpga | UpgradeHeadboardPsoc |  UpgradeMainboardFpga 
            int firmwareUpgradeCode = 0;
            // Every FirmwareVersion access below dereferences the result, so this wait has to come
            // first. It blocks the caller for up to about 15 seconds.
            if (!WaitForFirmwareVersion(firmwareUpdateManager))
            {
                return -1;
            }

            // get the expected version
            string expectedHeadBoardVersion = firmwareUpdateManager.FirmwareVersion.Headboard.Year.ToString("X2") + @"-" + firmwareUpdateManager.FirmwareVersion.Headboard.Version.ToString("X2") + @"-" + firmwareUpdateManager.FirmwareVersion.Headboard.Month.ToString("X2") + @"-" + firmwareUpdateManager.FirmwareVersion.Headboard.Day.ToString("X2");
            // The expected text is four hex bytes joined by dashes: Year 10, Version 1, Month 12,
            // Day 3 give "0A-01-0C-03". Any difference from the passed headboard version flags an
            // upgrade, including letter case, since the comparison is ordinal.
            if (expectedHeadBoardVersion != headBoardVersion)
            {
                //upgrade the headboard fpga & psoc
                Logger.Log(LogLevel.Info, "Headboard version is not identical.");
                // Bit 0 equals mask 1 (headboard FPGA) and bit 4 equals mask 16 (mainboard plus
                // FPGA and bootloader in stage 1), so a headboard mismatch on its own gives code
                // 17.
                SetBit(ref firmwareUpgradeCode, HeadBoardBitIndex); //upgrade headboard bit
                SetBit(ref firmwareUpgradeCode, MainBoardBitIndex); //upgrade mainboard if headboard is updated
            }

            // add check for undefined mainboard fpga version
            if (firmwareUpdateManager.FirmwareVersion.FirmwareVersion != mainBoardVersion)
            {
                //upgrade the mainboard fpga
                Logger.Log(LogLevel.Info, "MainBoardFpgaVersion version is not identical. DB version is: " + mainBoardVersion + ". FW version is " + firmwareUpdateManager.FirmwareVersion.FirmwareVersion);
                SetBit(ref firmwareUpgradeCode, MainBoardBitIndex);
            }

            // The secondary board is flagged only when its version differs and Tmb.Board is not
            // the text that 0x14.ToString() yields, which is "20". A mismatch here sets bits 5 and
            // 4, giving code 48 if nothing else differs.
            if (firmwareUpdateManager.FirmwareVersion.CurrentSecondaryBoard != secondaryBoardVersion &&
                firmwareUpdateManager.FirmwareVersion.Tmb.Board != 0x14.ToString())
            {
                Logger.Log(LogLevel.Info, "Secondary board version is not identical.");
                SetBit(ref firmwareUpgradeCode, SecondaryBoardBitIndex);
                //upgrade the mainboard fpga, since they are dependant on secondary board
                SetBit(ref firmwareUpgradeCode, MainBoardBitIndex);
            }
            
            //align the machine type values between the DB and firmware version
            machineType = AlignMachineTypeAccordingToFw(machineType);
            //add check for undefined mainboard fpga version 

            if (firmwareUpdateManager.FirmwareVersion.ProjectName == string.Empty ||
                firmwareUpdateManager.FirmwareVersion.ProjectName != machineType)
            {
                Logger.Log(LogLevel.Info, "Mainboard project name version is not identical with installed machine type. DB installed machine type is: " + machineType + ". FW project name - " + firmwareUpdateManager.FirmwareVersion.ProjectName);
                // An empty project name always flags the mainboard. Otherwise the name must equal
                // the lower-cased machine type, so the comparison expects a lower-case project
                // name.
                SetBit(ref firmwareUpgradeCode, MainBoardBitIndex);
            }
            Logger.Log(LogLevel.Info, $"Got firmwareUpgradeCode {firmwareUpgradeCode}");
            /*
                   * currently there is no way to check the values in headboard psoc
                   * if the headboard upgrade was ok, in the datecode in cyclone adapter will be updated
                   * in sequence compare adapter datecode with headboardPsocVersion2
                   * if not equal => the headboardpsoc upgrade failed
                   * update upgradecode with the new needed stage and run upgrade again
                */            
            if (firmwareUpgradeCode > 0)
            {
                // Only a nonzero mask is written, so a run where everything matches leaves any
                // previously stored code in place.
                UpgradeRegistryHelper.SetFirmwareUpgradeCode((uint) firmwareUpgradeCode);
            }
            
            return firmwareUpgradeCode;
        }

        /// <summary>
        /// Returns the given machine type string in lower case.
        /// </summary>
        /// <param name="machineType"></param>
        /// <returns></returns>
        private static string AlignMachineTypeAccordingToFw(string machineType)
        {
            // ToLower uses the current culture. A null machineType throws NullReferenceException
            // here, after the version checks above have already run.
            machineType= machineType.ToLower();
            return machineType;
        }

        /// <summary>
        /// ORs in 1 shifted left by index. The indexes used here are 0, 4 and 5, well inside an
        /// int.
        /// </summary>
        private static void SetBit(ref int firmwareUpgradeCode, byte index)
        {
            firmwareUpgradeCode = firmwareUpgradeCode | (1 << index);
        }

        /// <summary>
        /// Polls FirmwareVersion once a second and returns true once it is non-null. After roughly
        /// 15 seconds without a value, or on any exception from the property, it logs and returns
        /// false. The calling thread is blocked the whole time.
        /// </summary>
        private static bool WaitForFirmwareVersion(IFirmwareUpdateManager firmwareUpdateManager)
        {
            try
            {
                Logger.Log(LogLevel.Info, "Waiting until _firmwareVersion is read...");
                int waitCount = 0;
                // The deadline uses wall-clock time from DateTime.Now, so a system clock change
                // can shorten or lengthen the wait.
                DateTime waitTimeout = DateTime.Now + TimeSpan.FromMilliseconds(15000);
                while (firmwareUpdateManager.FirmwareVersion == null)
                {
                    ++waitCount;
                    // Wait one second for another attempt.
                    Task.Delay(1000).Wait();
                    Logger.Log(LogLevel.Info, $"+++CallVersion: nCount = {waitCount}, isVersionRead = {firmwareUpdateManager.FirmwareVersion != null}");
                    // The timeout is checked only after each one-second delay, and the value is
                    // read again so that one arriving during the delay still counts as success.
                    if (firmwareUpdateManager.FirmwareVersion == null &&
                        waitTimeout <= DateTime.Now)
                    {
                        Logger.Log(LogLevel.Error, $"CallVersion: returned with a timeout");
                        return false;
                    }
                }

                Logger.Log(LogLevel.Info, $"+++CallVersion: finished: nCount = {waitCount}, isVersionRead = {firmwareUpdateManager.FirmwareVersion != null}");
                return true;
            }
            catch (Exception exc)
            {
                Logger.Log(LogLevel.Error, "Exception " + exc.Message);
                return false;
            }
        }
        /// <summary>
        /// Runs stage 1 with the given code and isGoldenOrOld set to true. Unlike
        /// CheckFirmwareUpgradeOptions, it reads no stored stage and subscribes no error handler.
        /// </summary>
        public static void StartFirmwareUpdate(IFirmwareUpdateManager firmwareUpdateManager, int firmwareUpgradeCode, IMachineConfiguration machineConfiguration)
        {
            if (firmwareUpdateManager is null) throw new ArgumentNullException(nameof(firmwareUpdateManager));
            Logger.Log(LogLevel.Info, $"Found FwUpgrade code: {firmwareUpgradeCode} ");
            FirmwareUpgradeStage1(firmwareUpgradeCode, firmwareUpdateManager, true, machineConfiguration);
        }

        /// <summary>
        /// Returns the manager's validation result when the stored stage is 2 and either options
        /// value is positive. In every other case, including stage 1 after the update starts and
        /// any exception in the try block, it returns true with the None code.
        /// </summary>
        public static Tuple<bool, uint> CheckFirmwareUpgradeOptions(IFirmwareUpdateManager firmwareUpdateManager, IErrorHandler errorHandler, IMachineConfiguration machineConfiguration)
        {
            if (firmwareUpdateManager is null) throw new ArgumentNullException(nameof(firmwareUpdateManager));
            // Adds errorHandler.OnError to the static event on every call, before anything can
            // fail, so errors from stage 1 or ExtractResource reach this handler; repeated calls
            // add it again.
            Error += errorHandler.OnError;
            try
            {
                var upgradOptions = UpgradeRegistryHelper.GetFirmwareUpgradeOptions();
                var upgradCycloneOptions = UpgradeRegistryHelper.GetCycloneUpgradeOptions();
                var firmwareUpgradeStage = UpgradeRegistryHelper.GetFirmwareUpgradeStage();
                if (upgradOptions > 0 && firmwareUpgradeStage == 1)
                {
                    Logger.Log(LogLevel.Info, $"Found FwUpgrade code: {upgradOptions} ");
                    // isGoldenOrOld is false on this path, unlike in StartFirmwareUpdate. After
                    // stage 1 returns, control falls through to the default result at the end.
                    FirmwareUpgradeStage1(upgradOptions, firmwareUpdateManager, false, machineConfiguration);
                }
                else if (upgradOptions > 0 && firmwareUpgradeStage == 2)
                {
                    /*
                     * fw upgrade process was performed (the keys exist in the registry)
                     * => stop mqtt adapter
                     * => update fw
                     * => abort upgrade if one of the stages failed
                     * 
                     * if upgrade failed in one of the stages, the keys exist in the registry and in the next launch and the process is continued from the next stage***
                     */

                    Logger.Log(LogLevel.Info, $"Begin 2nd stage validation: firmwareUpgradeCode = {upgradOptions} ");
                    return FirmwareUpgradeStage2(upgradOptions, firmwareUpdateManager);
                }
                else if (upgradCycloneOptions > 0 && firmwareUpgradeStage == 2)
                {
                    Logger.Log(LogLevel.Info, $"Use this to reset the keys. cycloneUpgradeCode = {upgradCycloneOptions} ");
                    return FirmwareUpgradeStage2(upgradOptions, firmwareUpdateManager);
                }

            }
            catch (Exception exc)
            {
                // Registry and validation exceptions are logged at Info level and reported as
                // FirmwareUpgradeError, and the method still returns the default result below.
                Logger.Log(LogLevel.Info, "Cannot read FwUpgrade registry key " + exc.Message);
                Error?.Invoke(null, new Common.Services.ErrorEventArgs(CycloneErrorsAlerts.FirmwareUpgradeError.Code));

            }

            return new Tuple<bool, uint>(true, CycloneErrorsAlerts.None.Code);
        }

        /// <summary>
        /// Loads a package for each flag set in upgradeCode and leaves the rest null. UpdateRaw is
        /// called after the try block whether or not loading threw, so a missing resource only
        /// shows up as a null array and a missing log line.
        /// </summary>
        private static void FirmwareUpgradeStage1(int upgradeCode, IFirmwareUpdateManager firmwareUpdateManager, bool isGoldenOrOld, IMachineConfiguration machineConfiguration)
        {
            byte[] headboardFpgaBytes = null;
            byte[] headboardPsocBytes = null;
            byte[] mainboardFpgaBytes = null;
            byte[] mainboardPlusFpgaBytes = null;
            byte[] secondaryBoardPlusFpgaBytes = null;
            byte[] bootloaderFwBytes = null;

            // This is read before the try, so a null machineConfiguration throws to the caller
            // instead of being reported through Error.
            string upgradeFilesFolderPathPrefix = machineConfiguration.FirmwareUpgradeFolderPathPrefix;
            try
            {
                Logger.Log(LogLevel.Info, $"UpgradeHeadboardFpga: (upgradeCode & UpgradeHeadboardFpga) = {(upgradeCode & UpgradeHeadboardFpga)} UpgradeHeadboardFpga = {UpgradeHeadboardFpga}");
                // Each test needs every bit of its mask, and with these single-bit masks that
                // means the one bit is set. Code 17, for example, loads the headboard FPGA here
                // and the mainboard plus and bootloader packages below.
                if ((upgradeCode & UpgradeHeadboardFpga) == UpgradeHeadboardFpga)
                {
                    // get headboard plus fpga package 
                    headboardFpgaBytes = ExtractResource(FirmwareResourcePath + upgradeFilesFolderPathPrefix + HeadboardFpgaName);
                    if (headboardFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {headboardFpgaBytes.Length} headboardFpgaBytes from image");
                }

                Logger.Log(LogLevel.Info, $"UpgradeHeadboardPsoc: (upgradeCode & UpgradeHeadboardPsoc) = {(upgradeCode & UpgradeHeadboardPsoc)} UpgradeHeadboardPsoc = {UpgradeHeadboardPsoc}");
                if ((upgradeCode & UpgradeHeadboardPsoc) == UpgradeHeadboardPsoc)
                {
                    // get headboard psoc package
                    headboardPsocBytes = ExtractResource(FirmwareResourcePath +upgradeFilesFolderPathPrefix + HeadboardPsocName);
                    if (headboardPsocBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {headboardPsocBytes.Length} headboardPsocBytes from image");
                }

                Logger.Log(LogLevel.Info, $"UpgradeMainboardFpga: (upgradeCode & UpgradeMainboardFpga) = {(upgradeCode & UpgradeMainboardFpga)} UpgradeHeadboardPsoc = {UpgradeMainboardFpga}");
                if ((upgradeCode & UpgradeMainboardFpga) == UpgradeMainboardFpga)
                {
                    // get mainboard package
                    mainboardFpgaBytes = ExtractResource(FirmwareResourcePath + upgradeFilesFolderPathPrefix + MainboardFpgaName);
                    if (mainboardFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {mainboardFpgaBytes.Length} mainboardFpgaBytes from image");
                }

                Logger.Log(LogLevel.Info, $"UpgradeMainboardPlusFpga: (upgradeCode & UpgradeMainboardPlusFpga) = {(upgradeCode & UpgradeMainboardPlusFpga)} UpgradeHeadboardPsoc = {UpgradeMainboardPlusFpga}");
                // Mask 16 loads two packages, the mainboard plus FPGA and the bootloader, and
                // either can come back null on its own.
                if ((upgradeCode & UpgradeMainboardPlusFpga) == UpgradeMainboardPlusFpga)
                {
                    // get mainboard plus package
                    mainboardPlusFpgaBytes = ExtractResource(FirmwareResourcePath + upgradeFilesFolderPathPrefix + MainboardPlusFpgaName);
                    if (mainboardPlusFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {mainboardPlusFpgaBytes.Length} mainboardPlusFpgaBytes from image");

                    // get bootloader package 
                    bootloaderFwBytes = ExtractResource(FirmwareResourcePath + upgradeFilesFolderPathPrefix + BootloaderFpgaName);
                    if (bootloaderFwBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {bootloaderFwBytes.Length} bootloaderFwButes from image");
                }

                Logger.Log(LogLevel.Info, $"UpgradeSecondaryboardFpga: (upgradeCode & UpgradeSecondaryboard) = {(upgradeCode & UpgradeSecondaryboard)} UpgradeSecondaryboard = {UpgradeSecondaryboard}");
                if ((upgradeCode & UpgradeSecondaryboard) == UpgradeSecondaryboard)
                {
                    // get secondary board package
                    secondaryBoardPlusFpgaBytes = ExtractResource(FirmwareResourcePath + upgradeFilesFolderPathPrefix + SecondaryboardFpgaName);
                    if (secondaryBoardPlusFpgaBytes != null)
                        Logger.Log(LogLevel.Info, $"Read {secondaryBoardPlusFpgaBytes.Length} secondaryboardPlusFpgaBytes from image");
                }
            }
            catch (Exception exc)
            {
                Logger.Log(LogLevel.Error, "Cannot read compiled firmware upgrade package resource " + exc.Message);
                Error?.Invoke(null, new Common.Services.ErrorEventArgs(CycloneErrorsAlerts.FirmwareUpgradeError.Code));
            }

            // If IsGoldenOrOld's -1 were passed in, every mask test above would pass and the
            // unchecked cast here would give uint.MaxValue.
            firmwareUpdateManager.UpdateRaw((uint)upgradeCode, isGoldenOrOld, mainboardPlusFpgaBytes, mainboardFpgaBytes, null, headboardFpgaBytes, secondaryBoardPlusFpgaBytes, bootloaderFwBytes);

        }
        private static Tuple<bool, uint> FirmwareUpgradeStage2(int upgradeCode, IFirmwareUpdateManager firmwareUpdateManager)
        {
            // Stage 2 only delegates: the validation flag and error code both come from the
            // manager.
            return firmwareUpdateManager.ValidateInstallation((uint)upgradeCode);
        }
        #region // resources

        /// <summary>
        /// Gets a resource from the firmware resource assembly.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static byte[] ExtractResource(string filename)
        {
            try
            {
                // The assembly is loaded on each call, once per package. A load failure throws and
                // is caught below.
                var assembly = Assembly.Load(FirmwareResourceAssembly);
                if (assembly == null)
                {
                    Logger.Log(LogLevel.Info, "Read compiled firmware resource Common.Hardware returned null");
                    return null;
                }
                using (Stream resFilestream = assembly.GetManifestResourceStream(filename))
                {
                    // A name with no matching manifest resource gives null here without raising
                    // Error, unlike the exception path.
                    if (resFilestream == null) return null;
                    // The buffer is sized from Length, so the stream has to support it, and a
                    // single Read call fills it.
                    byte[] ba = new byte[resFilestream.Length];
                    resFilestream.Read(ba, 0, ba.Length);
                    return ba;
                }
            }
            catch (Exception exc)
            {
                Logger.Log(LogLevel.Info, "Cannot read compiled firmware upgrade package resource " + exc.Message);
                Error?.Invoke(null, new Common.Services.ErrorEventArgs(CycloneErrorsAlerts.FirmwareUpgradeError.Code));
            }

            return null;
        }
        #endregion
    }
}
