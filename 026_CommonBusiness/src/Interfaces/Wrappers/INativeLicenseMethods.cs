using SecurityApi;
using System.Text;

namespace Common.Business.Interfaces.Wrappers
{
    /// <summary>
    /// INativeLicenseMethods is the inteface class of LicenseFacade
    /// </summary>
    public interface INativeLicenseMethods
    {
        #region Public methods

        /// <summary>
        /// Initialization of Security license
        /// </summary>
        /// <param name="licensePackageFile">License package file name</param>
        /// <returns>status result class</returns>
        LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile);

        /// <summary>
        /// DeInitialization of Security license
        /// </summary>
        void DeInit();


        /// <summary>
        /// packagesList - return the array of PackageSecurityTypes string the will consider as licensed packages type
        /// </summary>
        /// <param name="packagesList">array of strings</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicensedPackagesTypeList(out StringBuilder packagesList);

        /// <summary>
        /// haspFeatureList - return the array of uint feature IDS the will consider as licensed packages type
        /// </summary>
        /// <param name="haspFeatureList">array of uints</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicensedHaspFeatureList(out StringBuilder haspFeatureList);

        /// <summary>
        /// packageNameList - return the array of packages name string the will consider as licensed packages type
        /// </summary>
        /// <param name="packageNameList">array of strings</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicensedPackageNameList(out StringBuilder packageNameList);

        /// <summary>
        /// packageName as input return the array of Licensed material names
        /// If packageName is null, return the Licensed material from all packages
        /// If packageName is not null, return the Licensed material from a given package
        /// </summary>
        /// <returns> SECURITY_LICENSE_RC status result class</returns>
        SECURITY_LICENSE_RC GetLicensedMaterialList(string packageName, out StringBuilder licensedMaterialList);

        /// <summary>
        /// Check the given material is Licensed or not
        /// </summary>
        bool IsMaterialLicensed(string materialName);

        /// <summary>
        /// digitalMaterialList - return the array digital Materials the will consider as licensed packages type
        /// </summary>
        /// <param name="digitalMaterialList">array of strings</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicensedDigitalMaterialsList(string packageName, out StringBuilder digitalMaterialList);

        /// <summary>
        /// trayPropertiesNameList - return the array tray properties names (customers' actual tray properties name) as licensed according to selected packages
        /// </summary>
        /// <param name="trayPropertiesNameList">array of strings</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicensedTrayPropertiesName(string packageName, out StringBuilder trayPropertiesNameList);

        /// <summary>
        /// trayPropertiesBitMask - return the array tray properties bit mask as licensed according to selected packages
        /// </summary>
        /// <param name="trayPropertiesBitMask">array of strings</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicensedTrayPropertiesBitMask(string packageName, out StringBuilder trayPropertiesBitMask);

        /// <summary>
        /// additionalHostParamsList - return the string shows additional host params. as licensed according to selected packages
        /// </summary>
        /// <param name="additionalHostParamsList">Additional host parameters ("string")</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicensedAdditionalHostParamsList(string packageName, out StringBuilder additionalHostParamsList);

        /// <summary>
        /// Get Licensed Host shortName according to selected packages
        /// </summary>
        SECURITY_LICENSE_RC GetLicensedModesListShortName(string packageName, out StringBuilder shortNamesList);

        /// <summary>
        /// Get Licensed Host fullName according to selected packages
        /// </summary>
        SECURITY_LICENSE_RC GetLicensedModesListFullName(string packageName, out StringBuilder fullNamesList);

        /// <summary>
        /// Get Licensed Host Tag according to selected packages
        /// </summary>
        SECURITY_LICENSE_RC GetLicensedModesListTag(string packageName, out StringBuilder tagsList);

        /// <summary>
        /// Direct Connection - Check validity of a connected plug (Optional)
        /// </summary>
        /// <returns>string tdonglestatus</returns>
        TDongleConnectionStatus CheckPlugValidityDirectly();

        /// <summary>
        /// Retrieves the name of installed \ connected printer
        /// </summary>
        /// <param name="hostName">Installed \ connected printer name</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetHostName(out StringBuilder hostName);

        /// <summary>
        /// Retrieves the plug Id as read from the plug - specific (always localhost)
        /// </summary>
        /// <param name="plugId">string plug ID</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetPlugID(out StringBuilder plugId);

        /// <summary>
        /// Retrieves the plug model as read from the plug
        /// </summary>
        /// <param name="plugModel">string plugModel</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetPlugModel(out StringBuilder plugModel);

        /// <summary>
        /// Retrieves the plug license type as read from the plug
        /// </summary>
        /// <param name="licenseType">string license type</param>
        /// <returns>status result class</returns>
        SECURITY_LICENSE_RC GetLicenseType(out StringBuilder licenseType);

        /// <summary>
        /// Haspfile read the size and signtature.
        /// From "calibration file" sequential access which write on so before.
        /// </summary>
        /// <param name="output">filesize output</param>
        /// <returns>operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspReadRWFileSize(out uint output);
        /// <summary>
        /// Haspfile sequential write int to Plug File
        /// position:position in byte from file start (0 based).
        /// input: int value to data to write.
        /// </summary>
        /// <returns> operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspWriteFileInt(int position, int input);
        /// <summary>
        /// Haspfile sequential read int from Plug File
        /// position:position in byte from file start (0 based).
        /// output:int value from plug.
        /// </summary>
        /// <returns> operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspReadFileInt(int position, out int output);

        /// <summary>
        /// Haspfile sequential write float to Plug File
        /// position:position in byte from file start (0 based).
        /// input: float value to data to write.
        /// </summary>
        /// <returns> operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspWriteFileFloat(int position, float input);

        /// <summary>
        /// Haspfile sequential read float from Plug File
        /// position:position in byte from file start (0 based).
        /// output:float value from plug.
        /// </summary>
        /// <returns> operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspReadFileFloat(int position, out float output);

        /// <summary>
        /// Haspfile sequential write int64 (long) to Plug File
        /// position:position in byte from file start (0 based).
        /// input: long value to data to write.
        /// </summary>
        /// <returns> operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspWriteFileLong(int position, long input);
        /// <summary>
        /// Haspfile sequential read int64 (long) from Plug File
        /// position:position in byte from file start (0 based).
        /// output:long value from plug.
        /// </summary>
        /// <returns> operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspReadFileLong(int position, out long output);

        /// <summary>
        /// Haspfile sequential write double to Plug File
        /// position:position in byte from file start (0 based).
        /// input: double value to data to write.
        /// </summary>
        /// <returns> operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspWriteFileDouble(int position, double input);

        /// <summary>
        /// Haspfile sequential read double from Plug File
        /// position:position in byte from file start (0 based).
        /// output:double value from plug.
        /// </summary>
        /// <returns>operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC HaspReadFileDouble(int position, out double output);

        /// <summary>
        /// a Directly access. Generate C2V file for License-On-Time.
        /// for customer operation 
        /// C2V file for uploader or maintenance file.
        /// </summary>
        /// <returns>operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC GenerateC2VFile(string filePath);

        /// <summary>
        /// a directly access. load V2C file for License-On-Time.
        /// for maintenance file (on ccustomer)
        /// </summary>
        /// <returns>operation status on success (SECURITY_LICENSE_OK)</returns>
        SECURITY_LICENSE_RC LoadV2CFile(string filePath);

        #endregion Public methods
    }
}
