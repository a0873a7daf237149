/*
 * Answers one gRPC request by gathering every licensing value the wrapper exposes into a single
 * reply. The constructor fetches the wrapper from InterfaceRepository and throws if none is
 * registered, so the registration must happen before the service is created. GetAllValues first
 * reads the package name, package type and Hasp feature lists. It then queries the per-package
 * values using only the first licensed package name, adds the host and plug details, and hands
 * everything to BuildMaterialsLicenseAllValuesMessage.
 */
using Common.Business.Interfaces.Wrappers;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;
using static Common.CommandServer.Utilities.ClassToMessage;
using GalleNo;
using Common.Utilities;
using Common.Business.Interfaces;
using Common.DataAccess.Entities;

namespace Common.CommandServer.Services
{
    public class MaterialsLicenseApiWrapperService : GalleNo.MaterialsLicenseApiWrapperService.MaterialsLicenseApiWrapperServiceBase
    {
        /// <summary>
        /// Assigned once in the constructor and non-null afterwards, so GetAllValues calls it
        /// without checks.
        /// </summary>
        private IMaterialsLicenseApiWrapper _materialsLicenseApiWrapper;

        public MaterialsLicenseApiWrapperService()
        {
            _materialsLicenseApiWrapper = InterfaceRepository.Get<IMaterialsLicenseApiWrapper>();
            // Failing here stops construction, so an instance never exists without a wrapper.
            if (_materialsLicenseApiWrapper == null) { throw new ArgumentNullException(nameof(_materialsLicenseApiWrapper)); }
        }

        public override Task<MaterialsLicenseAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetAllValues command");

            string[] licensedPackageNameList = _materialsLicenseApiWrapper.GetLicensedPackageNameList();
            string[] licensedPackageTypeList = _materialsLicenseApiWrapper.GetLicensedPackagesTypeList();
            uint[] licensedHaspFeatureList = _materialsLicenseApiWrapper.GetLicensedHaspFeatureList();

            // FirstOrDefault yields null for an empty package list, so these queries then receive
            // null; with several packages, only the first one is queried and the rest are ignored.
            string[] licensedMaterialList = _materialsLicenseApiWrapper.GetLicensedMaterialList(licensedPackageNameList.FirstOrDefault());
            string[] licensedDigitalMaterialsList = _materialsLicenseApiWrapper.GetLicensedDigitalMaterialsList(licensedPackageNameList.FirstOrDefault());
            string[] licensedTrayPropertiesName = _materialsLicenseApiWrapper.GetLicensedTrayPropertiesName(licensedPackageNameList.FirstOrDefault());
            // Unlike the neighbouring calls, these two always pass null rather than the first
            // package name.
            uint licensedTrayPropertiesBitMask = _materialsLicenseApiWrapper.GetLicensedTrayPropertiesBitMask(null);
            string licensedAdditionalHostParamsList = _materialsLicenseApiWrapper.GetLicensedAdditionalHostParamsList(null);
            string[] licensedModesListShortName = _materialsLicenseApiWrapper.GetLicensedModesListShortName(licensedPackageNameList.FirstOrDefault());
            string[] licensedModesListFullName = _materialsLicenseApiWrapper.GetLicensedModesListFullName(licensedPackageNameList.FirstOrDefault());
            string[] licensedModesListTag = _materialsLicenseApiWrapper.GetLicensedModesListTag(licensedPackageNameList.FirstOrDefault());

            string hostName = _materialsLicenseApiWrapper.GetHostName();
            string plugId = _materialsLicenseApiWrapper.GetPlugId();
            string plugModel = _materialsLicenseApiWrapper.GetPlugModel();
            string licenseType = _materialsLicenseApiWrapper.GetLicenseType();

            // The fifteen values must stay in this order to line up with the builder's parameters,
            // since several neighbours share a type (string arrays, strings) and a swap would
            // still compile.
            var message = BuildMaterialsLicenseAllValuesMessage(licensedPackageNameList, licensedPackageTypeList, licensedHaspFeatureList, 
                licensedMaterialList, licensedDigitalMaterialsList, licensedTrayPropertiesName, licensedTrayPropertiesBitMask, 
                licensedAdditionalHostParamsList, licensedModesListShortName, licensedModesListFullName, licensedModesListTag,
                hostName, plugId, plugModel, licenseType);

            // All the work above is synchronous, so the finished message is wrapped in an already
            // completed task.
            return Task.FromResult(message);
        }
    }
}
