/*
 * Request codes for the license API wrapper, from GetLicensedPackagesTypeList at 0 up to
 * GetLicenseType at 16. Only the first value is explicit, so inserting a member shifts every later
 * code.
 */
namespace Common.Business
{
    public enum LicenseApiWrapperRequests
    {
        GetLicensedPackagesTypeList = 0,
        GetLicensedHaspFeatureList,
        GetLicensedPackageNameList,
        GetLicensedMaterialList,
        IsMaterialLicensed,
        GetLicensedDigitalMaterialsList,
        GetLicensedTrayPropertiesName,
        GetLicensedTrayPropertiesBitMask,
        GetLicensedAdditionalHostParamsList,
        GetLicensedModesListShortName,
        GetLicensedModesListFullName,
        GetLicensedModesListTag,
        CheckPlugValidityDirectly,
        GetHostName,
        GetPlugId,
        GetPlugModel,
        GetLicenseType
    }
}
