/*
 * Declares the versioned system settings: nested hardware, application and TCP configurations,
 * paths to license, CSV and hook files, timeouts and intervals, an engine type and several on/off
 * switches. Every member has both a getter and a setter.
 */
using System.Collections.Generic;
using System;
using Common.Services.Interfaces.Configurations;
using Common.Hardware.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration;
using Common.Business.Operations;
using Common.Hardware;

namespace Cyclone.Business.Interfaces.Configurations
{
	public interface ISystemConfiguration : IVersionedConfiguration
	{
		IHardwareConfiguration HardwareConfiguration { get; set; }
		IApplicationConfiguration ApplicationConfiguration { get; set; }
		ITcpConfiguration TcpConfiguration { get; set; }
		/// <summary>
		/// Each pair links an operation primitive to a string category.
		/// </summary>
		IList<Tuple<OperationPrimitive, string>> PrimitiveSortCategories { get; set; }
		/// <summary>
		/// TimeSpan carries its own unit, so no seconds or milliseconds convention is needed.
		/// </summary>
		TimeSpan StateTransitionTimeout { get; set; }
		bool LoadDefaultMaintenaceJson { get; set; }
		bool TravelDataAnalysisOn { get; set; }
		bool TravelCrcValidationOn { get; set; }
		bool VerboseMaintenanceDatabase { get; set; }
		bool ForceLoadParametersWindow { get; set; }
		string LicenseDataFilePath { get; set; }
		string InitialFwCartridgesCsvFilePath { get; set; }
		string InitialGmMaterialsCsvFilePath { get; set; }
		GmEngineType GmEngineType { get; set; }
		TimeSpan WetWasteInterval { get; set; }
		string MaterialsUpdateHookFilePath { get; set; }
		bool FullHwInstallationIfGoldenOrOld { get; set; }
		bool BypassWizards { get; set; }
	}
}
