/*
 * Fetches every licensing value from a gRPC service in one blocking call during construction and
 * exposes them as read-only properties. There is no subscription, so the values are never
 * refreshed after that call. If the call fails the error is logged, nothing is thrown, and every
 * property keeps its default: null arrays and strings, and a zero bit mask.
 */
namespace Common.CommandClient.Adapters
{
    using System;
    using System.Linq;
    using Common.CommandClient.Interfaces;
    using Common.Utilities;
    using Grpc.Core;
    using Jaldetia.Common.Utilities.Logging;
    using Jaldetia.Common.Utilities.MVVM;
    using GalleNo;
    using static GalleNo.MaterialsLicenseApiWrapperService;

    public class MaterialsLicenseApiWrapperAdapter : DisposableModelBase, IMaterialsLicenseApiWrapperAdapter
    {
        #region Fields
        private MaterialsLicenseApiWrapperServiceClient _stub;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// InitValues runs before the instance is added to InterfaceRepository under its interface
        /// type, so the properties are already set when it is added; a failed fetch does not stop
        /// the registration.
        /// </summary>
        public MaterialsLicenseApiWrapperAdapter(Channel channel)
        {
            _stub = new MaterialsLicenseApiWrapperServiceClient(channel);
            InitValues();
            InterfaceRepository.Add(typeof(IMaterialsLicenseApiWrapperAdapter), this);
        }

        private void InitValues()
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"GRPC Called MaterialsLicenseApiWrapper_GetAllValues");
                var responseMessage = _stub.GetAllValues(new VoidMessage());

                // ToArray copies each repeated field into a new array, so the properties do not
                // share storage with the response message.
                LicensedPackageNameList = responseMessage.LicensedPackageNameList.ToArray();
                LicensedPackagesTypeList = responseMessage.LicensedPackagesTypeList.ToArray();
                LicensedHaspFeatureList = responseMessage.LicensedHaspFeatureList.ToArray();
                LicensedMaterialList = responseMessage.LicensedMaterialList.ToArray();
                LicensedDigitalMaterialsList = responseMessage.LicensedDigitalMaterialsList.ToArray();
                LicensedTrayPropertiesName = responseMessage.LicensedTrayPropertiesName.ToArray();
                // These two are taken as single values, not arrays: the mask is one unsigned
                // integer and the host parameters arrive as one string.
                LicensedTrayPropertiesBitMask = responseMessage.LicensedTrayPropertiesBitMask;
                LicensedAdditionalHostParamsList = responseMessage.LicensedAdditionalHostParamsList;
                LicensedModesListShortName = responseMessage.LicensedModesListShortName.ToArray();
                LicensedModesListFullName = responseMessage.LicensedModesListFullName.ToArray();
                LicensedModesListTag = responseMessage.LicensedModesListTag.ToArray();
                HostName = responseMessage.HostName;
                PlugId = responseMessage.PlugId;
                PlugModel = responseMessage.PlugModel;
                LicenseType = responseMessage.LicenseType;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error,
                    $"GRPC MaterialsLicenseApiWrapper_GetAllValues - gRPC exception: {e}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error,
                    $"Exception in MaterialsLicenseApiWrapper_GetAllValues");
                Logger.Log(e);
            }
        }
        #endregion Constructors

        #region Properties
        public string[] LicensedPackageNameList { get; private set; }

        public string[] LicensedPackagesTypeList { get; private set; }

        public uint[] LicensedHaspFeatureList { get; private set; }

        public string[] LicensedMaterialList { get; private set; }

        public string[] LicensedDigitalMaterialsList { get; private set; }

        public string[] LicensedTrayPropertiesName { get; private set; }

        /// <summary>
        /// Kept exactly as received; no bit of it is read or interpreted here.
        /// </summary>
        public uint LicensedTrayPropertiesBitMask { get; private set; }

        public string LicensedAdditionalHostParamsList { get; private set; }

        public string[] LicensedModesListShortName { get; private set; }

        public string[] LicensedModesListFullName { get; private set; }

        public string[] LicensedModesListTag { get; private set; }

        public string HostName { get; private set; }

        public string PlugId { get; private set; }

        public string PlugModel { get; private set; }

        public string LicenseType { get; private set; }
        #endregion Properties
    }
}
