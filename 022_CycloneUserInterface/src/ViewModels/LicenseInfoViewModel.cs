/*
 * Shows license details from the materials license adapter as display strings. Each property reads
 * the adapter on every get, so nothing is cached. List values are joined by ToCsv into one
 * comma-separated line, with fixed markers for a null or empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.ViewModels.Dock;
using Common.CommandClient.Interfaces;
using Common.Utilities;

namespace Cyclone.UserInterface.ViewModels
{
    public class LicenseInfoViewModel : ToolViewModelBase, ILicenseInfoViewModel
    {
        private readonly IMaterialsLicenseApiWrapperAdapter _materialsLicenseApiAdapter;

        public LicenseInfoViewModel()
            : base("LicenseInfoViewModel", "LicenseInfo", "License Info")
        {
            // Throws NullReferenceException when InterfaceRepository has no license adapter
            // registered.
            _materialsLicenseApiAdapter = InterfaceRepository.Get<IMaterialsLicenseApiWrapperAdapter>();
            if (_materialsLicenseApiAdapter == null) throw new NullReferenceException(nameof(_materialsLicenseApiAdapter));
        }
        public string LicensedPackagesTypeList { get { return ToCsv(_materialsLicenseApiAdapter.LicensedPackagesTypeList); } }
        public string LicensedHaspFeatureList { get { return ToCsv(_materialsLicenseApiAdapter.LicensedHaspFeatureList); } }
        public string LicensedPackageNameList { get { return ToCsv(_materialsLicenseApiAdapter.LicensedPackageNameList); } }
        public string LicensedMaterialsList { get { return ToCsv(_materialsLicenseApiAdapter.LicensedMaterialList); } }
        public string LicensedDigitalMaterialsList { get { return ToCsv(_materialsLicenseApiAdapter.LicensedDigitalMaterialsList); } }
        public string LicensedTrayPropertiesName { get { return ToCsv(_materialsLicenseApiAdapter.LicensedTrayPropertiesName); } }
        /// <summary>
        /// The bit mask is shown through its ToString and is not broken down into property names.
        /// </summary>
        public string LicensedTrayPropertiesBitMask { get { return _materialsLicenseApiAdapter.LicensedTrayPropertiesBitMask.ToString(); } }

        /// <summary>
        /// Passed through as the adapter's single string, without ToCsv formatting.
        /// </summary>
        public string LicensedAdditionalHostParamsList { get { return _materialsLicenseApiAdapter.LicensedAdditionalHostParamsList; } }

        public string LicensedModesListShortName { get { return ToCsv(_materialsLicenseApiAdapter.LicensedModesListShortName); } }
        public string LicensedModesListFullName { get { return ToCsv(_materialsLicenseApiAdapter.LicensedModesListFullName); } }
        public string LicensedModesListTag { get { return ToCsv(_materialsLicenseApiAdapter.LicensedModesListTag); } }

        public string HostName { get { return _materialsLicenseApiAdapter.HostName; } }
        public string PlugId { get { return _materialsLicenseApiAdapter.PlugId; } }
        public string PlugModel { get { return _materialsLicenseApiAdapter.PlugModel; } }
        public string LicenseType { get { return _materialsLicenseApiAdapter.LicenseType; } }

        /// <summary>
        /// A null list gives "null list" and an empty list gives "--". Otherwise the items are
        /// joined with ", " and nothing follows the last one; for ["A","B","C"] the loop appends
        /// "A", then ", B", then ", C", giving "A, B, C".
        /// </summary>
        private static string ToCsv(IReadOnlyList<string> values)
        {
            if (values == null) return "null list";
            if (!values.Any()) return "--";
            string csv = string.Empty;
            for (int i = 0; i < values.Count; i++)
            {
                csv += values[i];
                if (i < values.Count - 1) csv += ", ";
            }
            return csv;
        }
        /// <summary>
        /// Converts each number to text and reuses the string overload; an empty list becomes an
        /// empty array and so shows "--".
        /// </summary>
        private static string ToCsv(IReadOnlyList<uint> values)
        {
            return ToCsv(values.Select(x => x.ToString()).ToArray());
        }
    }
}
