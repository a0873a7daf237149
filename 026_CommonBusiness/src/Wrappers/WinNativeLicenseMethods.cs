/*
 * Exposes the licensing calls of INativeLicenseMethods by forwarding each one to the static
 * SecurityApiDllWrapper and returning its result unchanged. Methods that yield text first create a
 * new StringBuilder with capacity MaxLen and pass it to the wrapper. The caller then reads the
 * text from the out parameter and checks the returned SECURITY_LICENSE_RC. The numeric Hasp reads
 * and writes pass their position and value straight through, with out values coming back from the
 * wrapper. The class keeps no state, so it enforces no call order, and InitSecurityLicense and
 * DeInit are plain pass-throughs like the rest.
 */
using SecurityApi;
using System.Text;
using Common.Business.Interfaces.Wrappers;

namespace Common.Business.Wrappers
{
    public class WinNativeLicenseMethods : INativeLicenseMethods
    {
        /// <summary>
        /// Starting capacity, in characters, of every StringBuilder this class creates;
        /// StringBuilder(int) sets capacity only, so each buffer starts empty with length zero.
        /// </summary>
        private const int MaxLen = 1024;

        /// <summary>
        /// The package file path is forwarded as given, with no null or existence check at this
        /// level, and the wrapper's connection status is returned as is.
        /// </summary>
        public LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile)
        {
            return SecurityApiDllWrapper.InitSecurityLicense(licensePackageFile);
        }

        public void DeInit()
        {
            SecurityApiDllWrapper.DeInit();
        }

        /// <summary>
        /// The out builder is assigned before the wrapper call, so the caller always gets a fresh,
        /// non-null builder, even when the return code reports failure; no builder is shared
        /// between calls.
        /// </summary>
        public SECURITY_LICENSE_RC GetLicensedPackagesTypeList(out StringBuilder packagesList)
        {
            packagesList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedPackagesTypeList(packagesList);
        }

        public SECURITY_LICENSE_RC GetLicensedHaspFeatureList(out StringBuilder haspFeatureList)
        {
            haspFeatureList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedHaspFeatureList(haspFeatureList);
        }

        public SECURITY_LICENSE_RC GetLicensedPackageNameList(out StringBuilder packageNameList)
        {
            packageNameList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedPackageNameList(packageNameList);
        }

        /// <summary>
        /// Same buffer pattern as the parameterless list getters, with packageName forwarded
        /// unchanged to choose what the wrapper reports.
        /// </summary>
        public SECURITY_LICENSE_RC GetLicensedMaterialList(string packageName, out StringBuilder licensedMaterialList)
        {
            licensedMaterialList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedMaterialList(packageName, licensedMaterialList);
        }

        /// <summary>
        /// Returns the wrapper's bool directly rather than a SECURITY_LICENSE_RC plus a filled
        /// buffer.
        /// </summary>
        public bool IsMaterialLicensed(string materialName)
        {
            return SecurityApiDllWrapper.IsMaterialLicensed(materialName);
        }

        public SECURITY_LICENSE_RC GetLicensedDigitalMaterialsList(string packageName, out StringBuilder digitalMaterialList)
        {
            digitalMaterialList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedDigitalMaterialsList(packageName, digitalMaterialList);
        }

        public SECURITY_LICENSE_RC GetLicensedTrayPropertiesName(string packageName, out StringBuilder trayPropertiesNameList)
        {
            trayPropertiesNameList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedTrayPropertiesName(packageName, trayPropertiesNameList);
        }

        public SECURITY_LICENSE_RC GetLicensedTrayPropertiesBitMask(string packageName, out StringBuilder trayPropertiesBitMask)
        {
            trayPropertiesBitMask = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedTrayPropertiesBitMask(packageName, trayPropertiesBitMask);
        }

        public SECURITY_LICENSE_RC GetLicensedAdditionalHostParamsList(string packageName, out StringBuilder additionalHostParamsList)
        {
            additionalHostParamsList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedAdditionalHostParamsList(packageName, additionalHostParamsList);
        }

        public SECURITY_LICENSE_RC GetLicensedModesListShortName(string packageName, out StringBuilder shortNamesList)
        {
            shortNamesList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedModesListShortName(packageName, shortNamesList);
        }

        public SECURITY_LICENSE_RC GetLicensedModesListFullName(string packageName, out StringBuilder fullNamesList)
        {
            fullNamesList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedModesListFullName(packageName, fullNamesList);
        }

        public SECURITY_LICENSE_RC GetLicensedModesListTag(string packageName, out StringBuilder tagsList)
        {
            tagsList = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicensedModesListTag(packageName, tagsList);
        }

        /// <summary>
        /// The wrapper's dongle status is returned as is; no buffer is involved.
        /// </summary>
        public TDongleConnectionStatus CheckPlugValidityDirectly()
        {
            return SecurityApiDllWrapper.CheckPlugValidityDirectly();
        }

        /// <summary>
        /// The host name, plug ID, plug model and license type getters use the same buffer pattern,
        /// each with its own fresh builder of capacity MaxLen.
        /// </summary>
        public SECURITY_LICENSE_RC GetHostName(out StringBuilder hostName)
        {
            hostName = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetHostName(hostName);
        }

        public SECURITY_LICENSE_RC GetPlugID(out StringBuilder plugId)
        {
            plugId = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetPlugID(plugId);
        }

        public SECURITY_LICENSE_RC GetPlugModel(out StringBuilder plugModel)
        {
            plugModel = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetPlugModel(plugModel);
        }

        public SECURITY_LICENSE_RC GetLicenseType(out StringBuilder licenseType)
        {
            licenseType = new StringBuilder(MaxLen);

            return SecurityApiDllWrapper.GetLicenseType(licenseType);
        }

        /// <summary>
        /// The wrapper itself sets the out value, unlike the string getters where this class
        /// allocates the result object.
        /// </summary>
        public SECURITY_LICENSE_RC HaspReadRWFileSize(out uint output)
        {
            return SecurityApiDllWrapper.HaspReadRWFileSize(out output);
        }

        /// <summary>
        /// Each typed write and read pair forwards position as given; callers can learn the file
        /// size from HaspReadRWFileSize before choosing positions.
        /// </summary>
        public SECURITY_LICENSE_RC HaspWriteFileInt(int position, int input)
        {
            return SecurityApiDllWrapper.HaspWriteFileInt(position, input);
        }

        public SECURITY_LICENSE_RC HaspReadFileInt(int position, out int output)
        {
            return SecurityApiDllWrapper.HaspReadFileInt(position, out output);
        }

        public SECURITY_LICENSE_RC HaspWriteFileFloat(int position, float input)
        {
            return SecurityApiDllWrapper.HaspWriteFileFloat(position, input);
        }

        public SECURITY_LICENSE_RC HaspReadFileFloat(int position, out float output)
        {
            return SecurityApiDllWrapper.HaspReadFileFloat(position, out output);
        }

        public SECURITY_LICENSE_RC HaspWriteFileLong(int position, long input)
        {
            return SecurityApiDllWrapper.HaspWriteFileLong(position, input);
        }

        public SECURITY_LICENSE_RC HaspReadFileLong(int position, out long output)
        {
            return SecurityApiDllWrapper.HaspReadFileLong(position, out output);
        }

        public SECURITY_LICENSE_RC HaspWriteFileDouble(int position, double input)
        {
            return SecurityApiDllWrapper.HaspWriteFileDouble(position, input);
        }

        public SECURITY_LICENSE_RC HaspReadFileDouble(int position, out double output)
        {
            return SecurityApiDllWrapper.HaspReadFileDouble(position, out output);
        }

        /// <summary>
        /// The path is forwarded as given; only the wrapper's return code reports how the file
        /// generation went.
        /// </summary>
        public SECURITY_LICENSE_RC GenerateC2VFile(string filePath)
        {
            return SecurityApiDllWrapper.GenerateC2VFile(filePath);
        }

        /// <summary>
        /// Like GenerateC2VFile, the path goes straight to the wrapper and its return code is the
        /// only result.
        /// </summary>
        public SECURITY_LICENSE_RC LoadV2CFile(string filePath)
        {
            return SecurityApiDllWrapper.LoadV2CFile(filePath);
        }

    }
}
