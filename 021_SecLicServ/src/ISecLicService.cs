/*
 * Declares a WCF service contract for license queries, such as packages, materials, modes, tray
 * properties and plug details, and for cartridge operations addressed by an int cartridge number.
 * It also declares the enums used as return codes. Most license queries return
 * SecurityStringReply, and the cartridge calls return RACCOON_RC or Raccoon* reply types.
 */
using System.ServiceModel;

namespace SecLicServ
{
    /// <summary>
    /// Only members marked OperationContract are exposed to clients, so a method added without the
    /// attribute compiles but cannot be called remotely.
    /// </summary>
    [ServiceContract]
    public interface ISecLicService
    {        
        /// <summary>
        /// Being void but not one-way, DeInit still makes the client wait for the service's reply.
        /// </summary>
        [OperationContract]
        void DeInit();

        [OperationContract]
        LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile);

        [OperationContract]
        SecurityStringReply GetLicensedPackagesTypeList();

        [OperationContract]
        SecurityStringReply GetLicensedHaspFeatureList();

        [OperationContract]
        SecurityStringReply GetLicensedPackageNameList();

        [OperationContract]
        SecurityStringReply GetLicensedMaterialList(string PackageName);

        [OperationContract]
        bool IsMaterialLicensed(string materialName);

        [OperationContract]
        SecurityStringReply GetLicensedDigitalMaterialsList(string PackageName);        

        [OperationContract]
        SecurityStringReply GetLicensedTrayPropertiesName(string PackageName);

        [OperationContract]
        SecurityStringReply GetLicensedTrayPropertiesBitMask(string PackageName);

        [OperationContract]
        SecurityStringReply GetLicensedAdditionalHostParamsList(string PackageName);

        [OperationContract]
        SecurityStringReply GetLicensedModesListShortName(string PackageName);

        [OperationContract]
        SecurityStringReply GetLicensedModesListFullName(string PackageName);

        [OperationContract]
        SecurityStringReply GetLicensedModesListTag(string PackageName);

        [OperationContract]
        TDongleConnectionStatus CheckPlugValidityDirectly();

        [OperationContract]
        SecurityStringReply GetHostName();

        [OperationContract]
        SecurityStringReply GetPlugID();

        [OperationContract]
        SecurityStringReply GetPlugModel();

        [OperationContract]
        SecurityStringReply GetLicenseType();

        [OperationContract]
        RACCOON_RC InitRaccoon();

        [OperationContract]
        InPlaceStatus GetInPlaceStatus();

        [OperationContract]
        RACCOON_RC RemoveCartridge(int CartridgeNum);

        [OperationContract]
        RACCOON_RC AuthenticateCartridge(int CartridgeNum);

        /// <summary>
        /// Both parameters are int, so swapping the consumption amount and the cartridge number
        /// compiles without warning; note the amount comes first here.
        /// </summary>
        [OperationContract]
        RACCOON_RC UpdateConsumption(int Consumption_mGr, int CartridgeNum);
        
        [OperationContract]
        RaccoonSN GetSerialNumber(int CartridgeNum);
                
        [OperationContract]
        RaccoonWeight GetCurrentWeight(int CartridgeNum);

        [OperationContract]
        RaccoonWeight GetInitialWeight_mGr(int CartridgeNum);

        [OperationContract]
        RaccoonWeight GetExtraWeight_mGr(int CartridgeNum);

        [OperationContract]
        RaccoonTime GetExpirationDate(int CartridgeNum);

        [OperationContract]
        RaccoonString GetBatchNo(int CartridgeNum);

        [OperationContract]
        RaccoonString GetMaterialType(int CartridgeNum);

        /// <summary>
        /// All three parameters are int, so an argument-order mistake is not caught at compile
        /// time.
        /// </summary>
        [OperationContract]
        RACCOON_RC ResetChannel(int FCBNum, int innerCartridgeNum, int connect);
    }

    /// <summary>
    /// The explicit values pin RC_OK to 0, so default(SECURITY_LICENSE_RC) and
    /// (SECURITY_LICENSE_RC)0 both give RC_OK.
    /// </summary>
    public enum SECURITY_LICENSE_RC
    {
        RC_OK = 0,
        RC_FAIL = 1
    }

    /// <summary>
    /// Members number from 0 in declaration order, so lmConnected is the default value; inserting a
    /// member shifts the numbers of those after it.
    /// </summary>
    public enum LicenseManagerConnectionStatus
    {
        lmConnected,
        lmErrorOpenFile,
        lmErrorLogin,
        lmErrorLogInit,
        lmErrorNoPackage,
        lmErrorOther
    }

    public enum TDongleConnectionStatus
    {
        hsConnected,
        hsDisconnected,
        hsExpired,
        hsInvalid
    }

    /// <summary>
    /// The data contract serializer sends enum member names, so renaming a member breaks clients
    /// built against the old name.
    /// </summary>
    public enum RACCOON_RC
    {
        ROk,
        RError,
        ROverConsumption
    }
}
