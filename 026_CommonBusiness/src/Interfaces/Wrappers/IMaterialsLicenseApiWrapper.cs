using SecurityApi;
using System;

namespace Common.Business.Interfaces.Wrappers
{
    /// <summary>
    /// IMaterialsLicenseApiWrapper is the Singleton which provide the access to the external singleton object MaterialsLicenseAPI
    /// </summary>
    public interface IMaterialsLicenseApiWrapper : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Start Initialization
        /// </summary>
        /// <returns>status result class</returns>
        Common.Services.Errors.Error Initialize();
        /// <summary>
        /// get information of the latest error code dispatched
        /// </summary>
        Common.Services.Errors.Error LastError { get; }

        /// <summary>
        /// DeInit and Destructor
        /// </summary>
        void DeInit();

        /// <summary>
        /// return the array of PackageSecurityTypes string the will consider as licensed packages type
        /// </summary>
        /// <returns>string type array(null if none)</returns>
        string[] GetLicensedPackagesTypeList();

        /// <summary>
        /// return the array of uint feature IDS the will consider as licensed packages type
        /// </summary>
        /// <returns>uint type array (null if none)</returns>
        uint[] GetLicensedHaspFeatureList();

        /// <summary>
        /// return the array of packages name string the will consider as licensed packages type
        /// </summary>
        /// <returns>string type array(null if none)</returns>
        string[] GetLicensedPackageNameList();

        /// <summary>
        /// return the array of Licensed material names
        /// If packageName is null, return the Licensed material from all packages
        /// If packageName is not null, return the Licensed material from a given package
        /// </summary>
        /// <returns> string[] array</returns>
        string[] GetLicensedMaterialList(string packageName = null);

        /// <summary>
        /// Check the given material is Licensed or not
        /// </summary>
        bool IsMaterialLicensed(string material);

        /// <summary>
        /// return the array digital Materials the will consider as licensed packages type
        /// </summary>
        /// <returns>string type array(null if none)</returns>
        string[] GetLicensedDigitalMaterialsList(string packageName = null);

        /// <summary>
        /// return the array tray properties names (customers' actual tray properties name) as licensed according to selected packages
        /// </summary>
        /// <returns>string type array (null if none)</returns>
        string[] GetLicensedTrayPropertiesName(string packageName = null);

        /// <summary>
        /// return the tray properties bit mask as licensed according to selected packages
        /// In case of error return max(uint32) which is equal to 4294967295
        /// </summary>
        /// <returns>uint value</returns>
        uint GetLicensedTrayPropertiesBitMask(string packageName = null);

        /// <summary>
        /// return the string shows additional host params. as licensed according to selected packages
        /// </summary>
        /// <returns>string value</returns>
        string GetLicensedAdditionalHostParamsList(string packageName = null);

        /// <summary>
        /// Get Licensed Host shortName according to selected packages
        /// </summary>
        string[] GetLicensedModesListShortName(string packageName = null);

        /// <summary>
        /// Get Licensed Host fullName according to selected packages
        /// </summary>
        string[] GetLicensedModesListFullName(string packageName = null);

        /// <summary>
        /// Get Licensed Host Tag according to selected packages
        /// </summary>
        string[] GetLicensedModesListTag(string packageName = null);
        
        /// <summary>
        /// Direct Connection - Check validity of a connected plug (Optional)
        /// </summary>
        /// <returns>string tdonglestatus</returns>
		TDongleConnectionStatus CheckPlugValidityDirectly();

        /// <summary>
        /// Retrieves the name of installed \ connected printer
        /// </summary>
        /// <returns>string host name</returns>
        string GetHostName();

        /// <summary>
        /// Retrieves the plug Id as read from the plug - specific (always localhost)
        /// </summary>
        /// <returns>plug id as string</returns>
        string GetPlugId();

        /// <summary>
        /// Retrieves the plug model as read from the plug
        /// </summary>
        /// <returns>plug model</returns>
        string GetPlugModel();

        /// <summary>
        /// Retrieves the plug license type as read from the plug
        /// </summary>
        /// <returns>plug license type</returns>
        string GetLicenseType();

        /// <summary>
        /// return directly the printer model
        /// </summary>
        /// <returns>printer model</returns>
        string GetPrinterModel();
        /// <summary>
        /// Haspfile read the size and signtature.
        /// From "calibration file" sequential access which write on so before.
        /// return the size (on success), maximum uint in fail.
        /// </summary>
        /// <returns>file size on success, maximum uint value in fail.</returns>
        uint HaspReadRWFileSize();
        /// <summary>
        /// Haspfile sequential write int to Plug File
        /// position:position in byte from file start (0 based).
        /// input: int value to data to write.
        /// return true on success, false in fail.
        /// </summary>
        /// <returns>true on success, false in fail.</returns>
        bool HaspWriteFileInt(int position, int input);
        /// <summary>
        /// Haspfile sequential read int from Plug File
        /// position:position in byte from file start (0 based).
        /// return nullable int: value on success, null in fail.
        /// </summary>
        /// <returns>int on success, null in fail.</returns>
        int? HaspReadFileInt(int position);
        /// <summary>
        /// Haspfile sequential write float to Plug File
        /// position:position in byte from file start (0 based).
        /// input: float value to data to write.
        /// return true on success, false in fail.
        /// </summary>
        /// <returns>true on success, false in fail.</returns>
        bool HaspWriteFileFloat(int position, float input);

        /// <summary>
        /// Haspfile sequential read float from Plug File
        /// position:position in byte from file start (0 based).
        /// return nullable float: value on success, null in fail.
        /// </summary>
        /// <returns>float on success, null in fail.</returns>
        float? HaspReadFileFloat(int position);

        /// <summary>
        /// Haspfile sequential write int64 (long) to Plug File
        /// position:position in byte from file start (0 based).
        /// input: long value to data to write.
        /// return true on success, false in fail.
        /// </summary>
        /// <returns>true on success, false in fail.</returns>
        bool HaspWriteFileLong(int position, long input);
        /// <summary>
        /// Haspfile sequential read int64 (long) from Plug File
        /// position:position in byte from file start (0 based).
        /// return nullable int64: value on success, null in fail.
        /// </summary>
        /// <returns>long on success, null in fail.</returns>
        long? HaspReadFileLong(int position);

        /// <summary>
        /// Haspfile sequential write double to Plug File
        /// position:position in byte from file start (0 based).
        /// input: double value to data to write.
        /// return true on success, false in fail.
        /// </summary>
        /// <returns>true on success, false in fail.</returns>
        bool HaspWriteFileDouble(int position, double input);

        /// <summary>
        /// Haspfile sequential read double from Plug File
        /// position:position in byte from file start (0 based).
        /// return nullable double: value on success, null in fail.
        /// </summary>
        /// <returns>double on success, null in fail.</returns>
        double? HaspReadFileDouble(int position);

        /// <summary>
        /// a Directly access. Generate C2V file for License-On-Time.
        /// for customer operation 
        /// C2V file for uploader or maintenance file.
        /// return value: true on success, false in fail.
        /// </summary>
        /// <returns>true on success, false in fail.</returns>
        bool GenerateC2VFile(string filePath);

        /// <summary>
        /// a directly access. load V2C file for License-On-Time.
        /// for maintenance file (on ccustomer)
        /// return value: true on success, false in fail.
        /// </summary>
        bool LoadV2CFile(string filePath);

        #endregion Public Methods
    }
}
