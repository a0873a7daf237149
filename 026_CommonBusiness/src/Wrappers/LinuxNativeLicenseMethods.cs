// Stand-in for the native licence engine (HASP) on Linux: no licence key can be read here, so the login fails, every
// licence list is empty and every other call refuses.
using SecurityApi;
using System.Text;
using Common.Business.Interfaces.Wrappers;

namespace Common.Business.Wrappers
{
    /// <summary>
    /// Licence methods on Linux: the licence lists answer with no licences (empty); every other call refuses.
    /// </summary>
    public class LinuxNativeLicenseMethods : INativeLicenseMethods
    {
        /// <summary>
        /// Failure answer for text outputs: RC_FAIL together with a new, empty StringBuilder, so
        /// the caller gets a builder rather than null.
        /// </summary>
        private static SECURITY_LICENSE_RC Refuse(out StringBuilder output)
        {
            output = new StringBuilder();
            return SECURITY_LICENSE_RC.RC_FAIL;
        }

        /// <summary>
        /// Success with an empty builder. A caller that checks the code sees SAPI_OK and then finds
        /// no entries in the text.
        /// </summary>
        private static SECURITY_LICENSE_RC NoLicences(out StringBuilder output)
        {
            output = new StringBuilder();
            return SECURITY_LICENSE_RC.SAPI_OK;
        }

        /// <summary>
        /// Failure answer for numeric outputs: default gives 0 for uint, int, float, long and
        /// double. Calls with a StringBuilder output bind to the non-generic Refuse, which C#
        /// prefers over this generic one.
        /// </summary>
        private static SECURITY_LICENSE_RC Refuse<T>(out T output)
        {
            output = default;
            return SECURITY_LICENSE_RC.RC_FAIL;
        }

        /// <summary>
        /// The package file path is ignored; every path gets the login error.
        /// </summary>
        public LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile) => LicenseManagerConnectionStatus.lmErrorLogin;

        /// <summary>
        /// Nothing to release, because initialisation acquires nothing here.
        /// </summary>
        public void DeInit()
        {
        }

        /// <summary>
        /// Every licence-list method below answers through NoLicences, so the package name argument
        /// never changes the result.
        /// </summary>
        public SECURITY_LICENSE_RC GetLicensedPackagesTypeList(out StringBuilder packagesList) => NoLicences(out packagesList);

        public SECURITY_LICENSE_RC GetLicensedHaspFeatureList(out StringBuilder haspFeatureList) => NoLicences(out haspFeatureList);

        public SECURITY_LICENSE_RC GetLicensedPackageNameList(out StringBuilder packageNameList) => NoLicences(out packageNameList);

        public SECURITY_LICENSE_RC GetLicensedMaterialList(string packageName, out StringBuilder licensedMaterialList) => NoLicences(out licensedMaterialList);

        /// <summary>
        /// False for every name, in line with the empty material list.
        /// </summary>
        public bool IsMaterialLicensed(string materialName) => false;

        public SECURITY_LICENSE_RC GetLicensedDigitalMaterialsList(string packageName, out StringBuilder digitalMaterialList) => NoLicences(out digitalMaterialList);

        public SECURITY_LICENSE_RC GetLicensedTrayPropertiesName(string packageName, out StringBuilder trayPropertiesNameList) => NoLicences(out trayPropertiesNameList);

        public SECURITY_LICENSE_RC GetLicensedTrayPropertiesBitMask(string packageName, out StringBuilder trayPropertiesBitMask) => NoLicences(out trayPropertiesBitMask);

        public SECURITY_LICENSE_RC GetLicensedAdditionalHostParamsList(string packageName, out StringBuilder additionalHostParamsList) => NoLicences(out additionalHostParamsList);

        public SECURITY_LICENSE_RC GetLicensedModesListShortName(string packageName, out StringBuilder shortNamesList) => NoLicences(out shortNamesList);

        public SECURITY_LICENSE_RC GetLicensedModesListFullName(string packageName, out StringBuilder fullNamesList) => NoLicences(out fullNamesList);

        public SECURITY_LICENSE_RC GetLicensedModesListTag(string packageName, out StringBuilder tagsList) => NoLicences(out tagsList);

        /// <summary>
        /// Reported as disconnected, which agrees with the plug ID, plug model and licence type
        /// calls refusing below.
        /// </summary>
        public TDongleConnectionStatus CheckPlugValidityDirectly() => TDongleConnectionStatus.HsDisconnected;

        public SECURITY_LICENSE_RC GetHostName(out StringBuilder hostName) => Refuse(out hostName);

        public SECURITY_LICENSE_RC GetPlugID(out StringBuilder plugId) => Refuse(out plugId);

        public SECURITY_LICENSE_RC GetPlugModel(out StringBuilder plugModel) => Refuse(out plugModel);

        public SECURITY_LICENSE_RC GetLicenseType(out StringBuilder licenseType) => Refuse(out licenseType);

        /// <summary>
        /// The read methods fail with a zero output. The write methods return RC_FAIL and ignore
        /// both position and value.
        /// </summary>
        public SECURITY_LICENSE_RC HaspReadRWFileSize(out uint output) => Refuse(out output);

        public SECURITY_LICENSE_RC HaspWriteFileInt(int position, int input) => SECURITY_LICENSE_RC.RC_FAIL;

        public SECURITY_LICENSE_RC HaspReadFileInt(int position, out int output) => Refuse(out output);

        public SECURITY_LICENSE_RC HaspWriteFileFloat(int position, float input) => SECURITY_LICENSE_RC.RC_FAIL;

        public SECURITY_LICENSE_RC HaspReadFileFloat(int position, out float output) => Refuse(out output);

        public SECURITY_LICENSE_RC HaspWriteFileLong(int position, long input) => SECURITY_LICENSE_RC.RC_FAIL;

        public SECURITY_LICENSE_RC HaspReadFileLong(int position, out long output) => Refuse(out output);

        public SECURITY_LICENSE_RC HaspWriteFileDouble(int position, double input) => SECURITY_LICENSE_RC.RC_FAIL;

        public SECURITY_LICENSE_RC HaspReadFileDouble(int position, out double output) => Refuse(out output);

        /// <summary>
        /// Neither file call touches the given path.
        /// </summary>
        public SECURITY_LICENSE_RC GenerateC2VFile(string filePath) => SECURITY_LICENSE_RC.RC_FAIL;

        public SECURITY_LICENSE_RC LoadV2CFile(string filePath) => SECURITY_LICENSE_RC.RC_FAIL;
    }
}
