/*
 * Declares the WCF contract of a licence service whose operations match SecurityApiDllWrapper's
 * native functions one for one. It also declares the request message types of the queries that
 * take no input. Each function appears as a synchronous operation and a Task-returning Async twin.
 * WCF treats each such pair as one operation with one action, so a client may call either form.
 * Functions that pass only values keep plain parameters and return types. Those that give results
 * through StringBuilder buffers or out parameters become Request and Response message types,
 * because a remote call cannot fill a buffer the caller owns.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using SecurityApi;

namespace ServiceReference1 {
    /// <summary>
    /// Contract of the licence service that Service1Client calls.
    /// </summary>
    [ServiceContract(ConfigurationName="ServiceReference1.IService1")]
    public interface IService1 {
        /// <summary>
        /// No Name or Action is set, so each operation's action is built from the contract
        /// namespace, the interface name and the method name without any Async suffix. Renaming the
        /// interface or a method changes what goes on the wire.
        /// </summary>
        [OperationContract] LicenseManagerConnectionStatus InitSecurityLicense(string licensePackageFile);
        /// <summary>
        /// The Async twin completes when the reply arrives, and a service fault surfaces as an
        /// exception from the awaited task.
        /// </summary>
        [OperationContract] Task<LicenseManagerConnectionStatus> InitSecurityLicenseAsync(string licensePackageFile);
        /// <summary>
        /// DeInit returns nothing but is not one-way, so the caller still waits for the service's
        /// empty reply.
        /// </summary>
        [OperationContract] void DeInit();
        [OperationContract] Task DeInitAsync();
        /// <summary>
        /// The bool crosses as a SOAP boolean, so the one-byte marshalling that the native import
        /// needs plays no part here.
        /// </summary>
        [OperationContract] bool IsMaterialLicensed(string materialName);
        [OperationContract] Task<bool> IsMaterialLicensedAsync(string materialName);
        /// <summary>
        /// Enums are serialized by member name, so client and service need the same members. A
        /// value without a name fails to serialize.
        /// </summary>
        [OperationContract] TDongleConnectionStatus CheckPlugValidityDirectly();
        [OperationContract] Task<TDongleConnectionStatus> CheckPlugValidityDirectlyAsync();
        /// <summary>
        /// Writes return only the code, so they keep plain parameters. The matching reads further
        /// down use message types because they also return the value they read.
        /// </summary>
        [OperationContract] SECURITY_LICENSE_RC HaspWriteFileInt(int position, int input);
        [OperationContract] Task<SECURITY_LICENSE_RC> HaspWriteFileIntAsync(int position, int input);
        [OperationContract] SECURITY_LICENSE_RC HaspWriteFileFloat(int position, float input);
        [OperationContract] Task<SECURITY_LICENSE_RC> HaspWriteFileFloatAsync(int position, float input);
        [OperationContract] SECURITY_LICENSE_RC HaspWriteFileLong(int position, long input);
        [OperationContract] Task<SECURITY_LICENSE_RC> HaspWriteFileLongAsync(int position, long input);
        [OperationContract] SECURITY_LICENSE_RC HaspWriteFileDouble(int position, double input);
        [OperationContract] Task<SECURITY_LICENSE_RC> HaspWriteFileDoubleAsync(int position, double input);
        [OperationContract] SECURITY_LICENSE_RC GenerateC2VFile(string filePath);
        [OperationContract] Task<SECURITY_LICENSE_RC> GenerateC2VFileAsync(string filePath);
        [OperationContract] SECURITY_LICENSE_RC LoadV2CFile(string filePath);
        [OperationContract] Task<SECURITY_LICENSE_RC> LoadV2CFileAsync(string filePath);
        /// <summary>
        /// From here on, each operation takes a Request type and returns a Response type, one pair
        /// for each native function that fills a buffer or an out parameter.
        /// </summary>
        [OperationContract] GetLicensedPackagesTypeListResponse GetLicensedPackagesTypeList(GetLicensedPackagesTypeListRequest request);
        [OperationContract] Task<GetLicensedPackagesTypeListResponse> GetLicensedPackagesTypeListAsync(GetLicensedPackagesTypeListRequest request);
        [OperationContract] GetLicensedHaspFeatureListResponse GetLicensedHaspFeatureList(GetLicensedHaspFeatureListRequest request);
        [OperationContract] Task<GetLicensedHaspFeatureListResponse> GetLicensedHaspFeatureListAsync(GetLicensedHaspFeatureListRequest request);
        [OperationContract] GetLicensedPackageNameListResponse GetLicensedPackageNameList(GetLicensedPackageNameListRequest request);
        [OperationContract] Task<GetLicensedPackageNameListResponse> GetLicensedPackageNameListAsync(GetLicensedPackageNameListRequest request);
        [OperationContract] GetLicensedMaterialListResponse GetLicensedMaterialList(GetLicensedMaterialListRequest request);
        [OperationContract] Task<GetLicensedMaterialListResponse> GetLicensedMaterialListAsync(GetLicensedMaterialListRequest request);
        [OperationContract] GetLicensedDigitalMaterialsListResponse GetLicensedDigitalMaterialsList(GetLicensedDigitalMaterialsListRequest request);
        [OperationContract] Task<GetLicensedDigitalMaterialsListResponse> GetLicensedDigitalMaterialsListAsync(GetLicensedDigitalMaterialsListRequest request);
        [OperationContract] GetLicensedTrayPropertiesNameResponse GetLicensedTrayPropertiesName(GetLicensedTrayPropertiesNameRequest request);
        [OperationContract] Task<GetLicensedTrayPropertiesNameResponse> GetLicensedTrayPropertiesNameAsync(GetLicensedTrayPropertiesNameRequest request);
        [OperationContract] GetLicensedTrayPropertiesBitMaskResponse GetLicensedTrayPropertiesBitMask(GetLicensedTrayPropertiesBitMaskRequest request);
        [OperationContract] Task<GetLicensedTrayPropertiesBitMaskResponse> GetLicensedTrayPropertiesBitMaskAsync(GetLicensedTrayPropertiesBitMaskRequest request);
        [OperationContract] GetLicensedAdditionalHostParamsListResponse GetLicensedAdditionalHostParamsList(GetLicensedAdditionalHostParamsListRequest request);
        [OperationContract] Task<GetLicensedAdditionalHostParamsListResponse> GetLicensedAdditionalHostParamsListAsync(GetLicensedAdditionalHostParamsListRequest request);
        [OperationContract] GetLicensedModesListShortNameResponse GetLicensedModesListShortName(GetLicensedModesListShortNameRequest request);
        [OperationContract] Task<GetLicensedModesListShortNameResponse> GetLicensedModesListShortNameAsync(GetLicensedModesListShortNameRequest request);
        [OperationContract] GetLicensedModesListFullNameResponse GetLicensedModesListFullName(GetLicensedModesListFullNameRequest request);
        [OperationContract] Task<GetLicensedModesListFullNameResponse> GetLicensedModesListFullNameAsync(GetLicensedModesListFullNameRequest request);
        [OperationContract] GetLicensedModesListTagResponse GetLicensedModesListTag(GetLicensedModesListTagRequest request);
        [OperationContract] Task<GetLicensedModesListTagResponse> GetLicensedModesListTagAsync(GetLicensedModesListTagRequest request);
        /// <summary>
        /// Host name, plug id, plug model and licence type stand for native calls that write text
        /// into a StringBuilder.
        /// </summary>
        [OperationContract] GetHostNameResponse GetHostName(GetHostNameRequest request);
        [OperationContract] Task<GetHostNameResponse> GetHostNameAsync(GetHostNameRequest request);
        [OperationContract] GetPlugIDResponse GetPlugID(GetPlugIDRequest request);
        [OperationContract] Task<GetPlugIDResponse> GetPlugIDAsync(GetPlugIDRequest request);
        [OperationContract] GetPlugModelResponse GetPlugModel(GetPlugModelRequest request);
        [OperationContract] Task<GetPlugModelResponse> GetPlugModelAsync(GetPlugModelRequest request);
        [OperationContract] GetLicenseTypeResponse GetLicenseType(GetLicenseTypeRequest request);
        [OperationContract] Task<GetLicenseTypeResponse> GetLicenseTypeAsync(GetLicenseTypeRequest request);
        /// <summary>
        /// The file size and the typed reads after it stand for native calls that return their
        /// value through an out parameter rather than a buffer.
        /// </summary>
        [OperationContract] HaspReadRWFileSizeResponse HaspReadRWFileSize(HaspReadRWFileSizeRequest request);
        [OperationContract] Task<HaspReadRWFileSizeResponse> HaspReadRWFileSizeAsync(HaspReadRWFileSizeRequest request);
        /// <summary>
        /// These reads stand for native calls that take a position and give back one value of the
        /// named type.
        /// </summary>
        [OperationContract] HaspReadFileIntResponse HaspReadFileInt(HaspReadFileIntRequest request);
        [OperationContract] Task<HaspReadFileIntResponse> HaspReadFileIntAsync(HaspReadFileIntRequest request);
        [OperationContract] HaspReadFileFloatResponse HaspReadFileFloat(HaspReadFileFloatRequest request);
        [OperationContract] Task<HaspReadFileFloatResponse> HaspReadFileFloatAsync(HaspReadFileFloatRequest request);
        [OperationContract] HaspReadFileLongResponse HaspReadFileLong(HaspReadFileLongRequest request);
        [OperationContract] Task<HaspReadFileLongResponse> HaspReadFileLongAsync(HaspReadFileLongRequest request);
        [OperationContract] HaspReadFileDoubleResponse HaspReadFileDouble(HaspReadFileDoubleRequest request);
        [OperationContract] Task<HaspReadFileDoubleResponse> HaspReadFileDoubleAsync(HaspReadFileDoubleRequest request);
    }

    [MessageContract(WrapperName="GetLicensedPackagesTypeList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedPackagesTypeListRequest {
    }

    [MessageContract(WrapperName="GetLicensedHaspFeatureList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedHaspFeatureListRequest {
    }

    [MessageContract(WrapperName="GetLicensedPackageNameList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicensedPackageNameListRequest {
    }

    [MessageContract(WrapperName="GetHostName", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetHostNameRequest {
    }

    [MessageContract(WrapperName="GetPlugID", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetPlugIDRequest {
    }

    [MessageContract(WrapperName="GetPlugModel", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetPlugModelRequest {
    }

    [MessageContract(WrapperName="GetLicenseType", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLicenseTypeRequest {
    }

    [MessageContract(WrapperName="HaspReadRWFileSize", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class HaspReadRWFileSizeRequest {
    }
}
