using System;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Wrappers;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Configurations;
using Jaldetia.Common.Utilities.Logging;
using System.Linq;

namespace Common.Business.Configuration
{
    /// <summary>
    /// This class shall handle the print system configuration parameters.
    /// </summary>
    public class PrinterConfiguration : IConfiguration
    {
        /// <summary>
        /// Reads printer, license and parameter state on each property access; only the package
        /// name list and constructor inputs are cached.
        /// </summary>
        private readonly IParameterManager _parameterManager;
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IPrinter _printer;
        private readonly string[] _packageNames;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IMaterialManager _materialManager;
        private readonly IPrintManager _printManager;
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="maintenanceOperations">name of global maintenance operations</param>
        /// <param name="parameterManager">The parameterManager-containing parameters of the system</param>
        /// <param name="materialsLicenseApi">The material license api to get machine licenses information</param>
        /// <param name="printer">The printer api to access printer version</param>
        /// <param name="hwConfig">hardware config to be used to set parameters that will be needed for business logic</param>
        /// <param name="cycloneVersion">The version of the cyclone service</param>
        /// <param name="machineConfiguration">The hardware (IRL) machine configuration.</param>
        /// <param name="materialManager">The material subsystem.</param>
        /// <param name="printManager">The print subsystem.</param>
        public PrinterConfiguration(string[] maintenanceOperations, IParameterManager parameterManager, 
            IMaterialsLicenseApiWrapper materialsLicenseApi, IPrinter printer, IHardwareConfiguration hwConfig, 
            string cycloneVersion, IMachineConfiguration machineConfiguration,
            IMaterialManager materialManager, IPrintManager printManager)
        {
            if(parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));
            if (materialsLicenseApi == null)
                throw new ArgumentNullException(nameof(materialsLicenseApi));
            if (printer == null)
                throw new ArgumentNullException(nameof(printer));
            // The hardware config and maintenance operations are not checked; machineConfiguration
            // is not checked either and is dereferenced below, so null throws
            // NullReferenceException.
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            MaintenanceOperations = maintenanceOperations;
            _parameterManager = parameterManager;
            _materialsLicenseApi = materialsLicenseApi;
            _printer = printer;
            _machineConfiguration = machineConfiguration;
            _materialManager = materialManager;
            _printManager = printManager;
            CycloneVersion = cycloneVersion;
            MachineModel = machineConfiguration.MachineModel;

            // Package names are read once, only when a dongle is connected; otherwise they stay
            // null and the licensed lists below are queried with a null package name.
            if (_materialManager.HaspStatus.Status != SecurityApi.TDongleConnectionStatus.HsDisconnected)
            {
                _packageNames = _materialsLicenseApi.GetLicensedPackageNameList();
            }
        }

        #region Interface Implementations

        /// <summary>Property
        /// Gets the host name from the master license for this machine (if any)
        /// </summary>
        public string HostName => _materialsLicenseApi.GetHostName();

        /// <summary>Property
        /// Gets the plug id from the master license for this machine (if available)
        /// </summary>
        public string PlugId => _materialsLicenseApi.GetPlugId();

        /// <summary>Property
        /// Gets the plug model from the master license for this machine (if available)
        /// </summary>
        public string PlugModel => _materialsLicenseApi.GetPlugModel();

        /// <summary>Property
        /// Gets the license type from the master license for this machine (if available)
        /// </summary>
        public string LicenseType => _materialsLicenseApi.GetLicenseType();

        /// <summary>
        /// Gets the version of the cyclone service
        /// </summary>
        public string CycloneVersion { get; }

        /// <summary>
        /// Gets the machine model
        /// </summary>
        public string MachineModel { get; }

        /// <summary>Property
        /// Gets firmware version of the printer
        /// </summary>
        public string FwVersion => _printer.Version?.FirmwareVersion;

        /// <summary>Property
        /// Gets fpga version of the printer
        /// </summary>
        public string FpgaVersion => SpecialPresentationFpgaVersion(_printer.Version?.MainBoardFpgaVersion);

        /// <summary>Property
        /// Gets the head board version
        /// </summary>
        public string HeadBoardVersion
        {
            get
            {
                // When the version or head board is missing each part is empty, giving "--_V".
                // With values day 0x1A, month 0x03, year 0x15, version 0x02 the result is
                // "1A-03-15_V02".
                string hbVersion = $"{_printer.Version?.Headboard?.Day.ToString("X2")}-";
                hbVersion += $"{_printer.Version?.Headboard?.Month.ToString("X2")}-";
                hbVersion += $"{_printer.Version?.Headboard?.Year.ToString("X2")}_";
                hbVersion += $"V{_printer.Version?.Headboard?.Version.ToString("X2")}";
                return hbVersion;
            }
        }

        /// <summary>Property
        /// Gets the expansion board version
        /// </summary>
        public string ExpansionBoardVersion => _printer.Version?.ExpansionBoardVersion ?? string.Empty;

        /// <summary>Property
        /// Gets the printer serial number
        /// </summary>
        public string PrinterSerialNumber =>
            _parameterManager.GetStringValue(ParameterIDs.MachineSerialNumberPrefix, false) +
            _parameterManager.GetIntegerValue(ParameterIDs.MachineSerialNumberSuffix, false).ToString().PadLeft(_parameterManager.HaspDataStorageApi.SerialBytes, '0');

        /// <summary>Property
        /// Gets the network share folder path for previously saved files
        /// </summary>
        public string ShareFolderPath => (_parameterManager.GetParameter(ParameterIDs.ShareFolderPath, false) as IStringParameter)?.Value;        

        /// <summary>
        /// Gets list of maintenance operation names
        /// </summary>
        public string[] MaintenanceOperations { get; }

        /// <summary>
        /// Gets the licensed packages available on this machine
        /// </summary>
        public string[] LicensedPackages => _materialsLicenseApi.GetLicensedPackageNameList();

        /// <summary>
        /// Gets the licensed materials for this machine
        /// </summary>
        public string[] LicensedMaterials => _materialsLicenseApi.GetLicensedMaterialList(_packageNames?.FirstOrDefault());

        /// <summary>
        /// Gets triplets with the materials names, their license names and their material ID's.
        /// </summary>
        public LicensedMaterialInformation[] LicensedMaterialsInfo
        {
            get
            {
                try
                {
                    string[] packageNames = _materialsLicenseApi.GetLicensedPackageNameList();
                    // Null is returned when there are no packages or anything throws, so callers
                    // must handle null as well as an array.
                    if (packageNames == null)
                    {
                        Logger.Log(LogLevel.Error, "The package names is null, so LicensedMaterialsInfo returns null");
                        return null;
                    }
                    var materials = _parameterManager.GetMaterials();
                    string[] materialNames = _materialsLicenseApi.GetLicensedMaterialList(packageNames.FirstOrDefault());
                    LicensedMaterialInformation[] licensedMaterialsInfo = new LicensedMaterialInformation[materialNames.Length];
                    for (int i = 0; i < materialNames.Length; i++)
                    {
                        bool licenseFound = false;
                        for (int j = 0; j < materials.Length; j++)
                        {
                            if (materialNames[i].Equals(materials[j].LicenseName))
                            {
                                licenseFound = true;
                                licensedMaterialsInfo[i] = new LicensedMaterialInformation(materials[j].MaterialId, materials[j].LicenseName, materials[j].UserFriendlyName);
                            }
                        }
                        if (!licenseFound)
                        {
                            // Licensed materials with no configured entry get ID -1 and an empty
                            // display name.
                            licensedMaterialsInfo[i] = new LicensedMaterialInformation(-1, materialNames[i], string.Empty);
                        }
                    }

                    return licensedMaterialsInfo;
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Error,"Exception thrown calling LicensedMaterialsInfo");
                    Logger.Log(ex);
                }

                return null;
            }
        }

        /// <summary>Property
        /// Gets printer hardware version information
        /// </summary>
        public HardwareInformation HardwareInfo
        {
            get
            {
                var hwInf = new HardwareInformation()
                {
                    DaughterBoardType = _printer.Version?.DaughterBoardType ?? string.Empty,
                    BuildTimeVersion = _printer.Version?.BuildTime ?? string.Empty,
                    PartIdMainboard = _printer.Version?.PartId ?? string.Empty,
                    SerialNumberMainboard = _printer.Version?.SerialNumber ?? string.Empty,
                    PrintHeadsConnectionMask = _printer.Version?.PhConnectionMask ?? string.Empty,
                    TmbConnectionMask = _printer.Version?.TmbConnectionMask ?? string.Empty,
                    DtbConnectionMask = _printer.Version?.DtbConnectionMask ?? string.Empty,
                    TmbBoardVersion =  _printer.Version?.Tmb.BoardVersion ?? string.Empty,
                    MiniBootLoaderVersion = _printer.Version?.MiniBootLoaderVersion.ToString("dd MMMM yyyy") ?? string.Empty,
                    BootLoaderVersion = _printer.Version?.BootLoaderVersion.ToString("dd MMMM yyyy") ?? string.Empty,
                    ExpansionBoardFwVersion = _printer.Version?.ExpansionBoardFwVersion ?? string.Empty,
                    ExpansionBoardHwVersion = _printer.Version?.ExpansionBoardHwVersion ?? string.Empty
                };
                return hwInf;
            }
        }

        /// <summary>
        /// Gets the licensed tray headers for this machine
        /// </summary>
        public string[] LicensedTrayProperties => _materialsLicenseApi.GetLicensedTrayPropertiesName(_packageNames?.FirstOrDefault());

        /// <summary>
        /// Gets the licensed Modes for this machine
        /// </summary>
        public string[] LicensedModes => _materialsLicenseApi.GetLicensedModesListFullName(_packageNames?.FirstOrDefault());

        /// <summary>
        /// Gets Dongle information.
        /// </summary>
        public DongleInfo DongleInfo => new DongleInfo(_materialsLicenseApi.GetHostName(), _materialsLicenseApi.GetPlugId(), _materialsLicenseApi.GetPlugModel(), _materialsLicenseApi.GetLicenseType());        
        
        /// <summary>
        /// Gets the current language
        /// </summary>
        public string CurrentLanguage => ((SupportedLanguages)_parameterManager.GetIntegerValue(ParameterIDs.MachineLanguage, false)).ToString();

        /// <summary>
        /// Gets the version of the TMB for the get machine information
        /// </summary>
        public string TmbVersion => _printer.Version?.Tmb.Version ?? string.Empty;

        /// <summary>
        /// Gets the version of the Daughterboard for the get machine information
        /// </summary>
        public string DaughterBoardVersion => _printer.Version?.DaughterBoardVersion.Version ?? string.Empty;

        /// <summary>
        /// Gets the revision of the board for the get machine information
        /// </summary>
        public string BoardRevision => _printer.Version?.BoardRevision;

        /// <summary>
        /// Gets the assembly version of the board which indicates the amount of power of the headboard
        /// </summary>
        public string HeadBoardAssemblyVersion => _printer.Version?.Headboard?.AssemblyVersion.ToString();

        /// <summary>
        /// Gets the url for the "Customer Support Portal" menu item in the UI
        /// </summary>
        public string CustomerSupportPortal => "https://support.example";

        /// <summary>
        /// Gets the result of the Bofa Is Installed flag
        /// </summary>
        public string BofaIsInstalled => _printer.BofaIsInstalled.ToString();

        /// <summary>Property
        /// true -> OK, false -> bad
        /// </summary>
        public string CabinetFloodOk => _printer.CabinetFloodOk.ToString();

        /// <summary>
        /// Gets whether the initial printer setup wizard is enabled
        /// </summary>
        public bool IsInitialPrinterSetupWizardEnable => _printer.EnvironmentSettingsInfo.IsInitialPrinterSetupWizardEnable;

        /// <summary>
        /// Gets the currently supported GUI modes from materials point of view
        /// </summary>
        public int[] SupportedModes => _materialManager.SupportedModes?.Select(t => (int)t)?.ToArray();
        
        /// <summary>
        /// Gets the currently supported GUI modes from materials point of view considering material overrides
        /// </summary>
        public int[] CurrentSupportedModes => _materialManager.CurrentSupportedModes?.Select(t => (int)t)?.ToArray();

        /// <summary>
        /// Aux function to convert MAIN_FPGA_VERSION string (i.e ex:v050041003C00C00 (hex format) ) 
        /// to a string where each character is splited (i.e ex: v 0 5 0 0 4 1 0 0 3 C 0 0 C 0 0 ) 
        /// </summary>
        /// <param name="fpgaVersion"></param>
        /// <returns></returns>
        private string SpecialPresentationFpgaVersion(string fpgaVersion)
        {
            // Splits the string into groups of four separated by spaces. Example:
            // "v050041003C00C00" becomes "v050 0410 03C0 0C00". Trailing characters beyond a
            // multiple of four are dropped.
            if (fpgaVersion == null)
                return null;
            return string.Concat(Enumerable.Range(0, fpgaVersion.Length / 4).Select(i => fpgaVersion.Substring(i * 4, 4) + " ")).TrimEnd();
        }
        #endregion Interface Implementations
    }
}
