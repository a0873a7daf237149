/*
 * Disposable tool pane that exposes license details as read-only strings: licensed packages,
 * features, materials, tray properties, host parameters and modes, plus host name, plug id, plug
 * model and license type.
 */
using Cyclone.UserInterface.Interfaces.Dock;
using System;

namespace Cyclone.UserInterface.Interfaces
{
    public interface ILicenseInfoViewModel: IToolViewModel, IDisposable
    {   
        /// <summary>
        /// Each list member is a single string, so any joining of several entries happens in the
        /// implementation.
        /// </summary>
        public string LicensedPackagesTypeList { get; }
        public string LicensedHaspFeatureList { get; }
        public string LicensedPackageNameList { get; }
        public string LicensedMaterialsList { get; }
        public string LicensedDigitalMaterialsList { get; }
        public string LicensedTrayPropertiesName { get; }        
        public string LicensedTrayPropertiesBitMask { get; }
        public string LicensedAdditionalHostParamsList { get; }
        /// <summary>
        /// Modes are offered three ways: short name, full name and tag.
        /// </summary>
        public string LicensedModesListShortName { get; }
        public string LicensedModesListFullName { get; }
        public string LicensedModesListTag { get; }
        public string HostName { get; }
        public string PlugId { get; }
        public string PlugModel { get; }
        public string LicenseType { get; }
    }


}
