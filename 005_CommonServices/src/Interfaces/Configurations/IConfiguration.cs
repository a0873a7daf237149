/*
 * Read-only view of the print system configuration. It covers the share folder, licensing of
 * maintenance operations, packages, materials, tray properties and modes, dongle and hardware
 * data, the printer serial number, firmware and board version strings, the current language and
 * the supported mode ids.
 */
using System;

namespace Common.Services.Interfaces.Configurations
{
    /// <summary>Print system configuration.</summary>
    public interface IConfiguration
    {
        String ShareFolderPath { get; }
        String[] MaintenanceOperations { get; }
        String[] LicensedPackages { get; }
        String[] LicensedMaterials { get; }
        LicensedMaterialInformation[] LicensedMaterialsInfo { get; }
        String[] LicensedTrayProperties { get; }
        String[] LicensedModes { get; }
        DongleInfo DongleInfo { get; }
        String PrinterSerialNumber { get; }
        String CycloneVersion { get; }
        String MachineModel { get; }
        String FwVersion { get; }
        String FpgaVersion { get; }
        String ExpansionBoardVersion { get; }
        String HeadBoardVersion { get; }
        String BoardRevision { get; }
        String HeadBoardAssemblyVersion { get; }
        String DaughterBoardVersion { get; }
        String TmbVersion { get; }
        String CurrentLanguage { get; }
        /// <summary>
        /// Typed as a string, not a Boolean, so callers compare or parse its text.
        /// </summary>
        String BofaIsInstalled { get; }
        Boolean IsInitialPrinterSetupWizardEnable { get; }
        /// <summary>
        /// Two separate arrays of mode ids; the interface states no relation between them.
        /// </summary>
        Int32[] SupportedModes { get; }
        Int32[] CurrentSupportedModes { get; }
        String CustomerSupportPortal { get; }
        HardwareInformation HardwareInfo { get; }
    }
}
