/*
 * Read-only contract: every member is a getter returning licence lists, a tray-property bit mask
 * or single strings about the host and plug.
 */
namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's material licence data.
    /// </summary>
    public interface IMaterialsLicenseApiWrapperAdapter
    {
        string[] LicensedPackageNameList { get; }
        string[] LicensedPackagesTypeList { get; }
        uint[] LicensedHaspFeatureList { get; }
        string[] LicensedMaterialList { get; }
        string[] LicensedDigitalMaterialsList { get; }
        string[] LicensedTrayPropertiesName { get; }
        uint LicensedTrayPropertiesBitMask { get; }
        string LicensedAdditionalHostParamsList { get; }
        /// <summary>
        /// Modes come as three separate arrays by short name, full name and tag; nothing here ties
        /// their lengths or order together.
        /// </summary>
        string[] LicensedModesListShortName { get; }
        string[] LicensedModesListFullName { get; }
        string[] LicensedModesListTag { get; }
        string HostName { get; }
        string PlugId { get; }
        string PlugModel { get; }
        string LicenseType { get; }
    }
}
