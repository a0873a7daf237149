/*
 * Holds the printer, parameter, material, licensing and hardware dependencies and packages them
 * into a new PrinterConfiguration on each GetConfiguration call. Nothing is cached between calls,
 * so every result reflects the maintenance sequences and dependency state at the time of the call.
 * GetPrinterIpData likewise returns a new PrinterSystemConfiguration on each call, built without
 * any of the stored dependencies.
 */
using Common.Business.Configuration;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Wrappers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Configurations;
using Jaldetia.Common.Utilities.MVVM;
using System;

namespace Common.Business.Managers
{
    public class PrinterConfigurationManager : ModelBase, IPrinterConfigurationManager
    {
        private readonly IMaintenanceSequencesInfo _maintenanceSequencesInfo;
        private readonly IParameterManager _parameterManager;
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IPrinter _printer;
        /// <summary>
        /// Passed unchanged into each configuration, with no null or format check.
        /// </summary>
        private readonly string _cycloneVersion;
        private readonly IHardwareConfiguration _hwConfig;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IMaterialManager _materialManager;

        private readonly IPrintManager _printManager;

        public PrinterConfigurationManager(IMaintenanceSequencesInfo maintenanceSequencesInfo,
            IParameterManager parameterManager,
            IMaterialsLicenseApiWrapper materialsLicenseApi,
            IPrinter printer,
            IHardwareConfiguration hwConfig,
            string cycloneVersion,
            IMachineConfiguration machineConfiguration,
            IMaterialManager materialManager,
            IPrintManager printManager)
        {
            // Six dependencies are checked here. machineConfiguration, hwConfig and cycloneVersion
            // are stored as given and can reach PrinterConfiguration as null.
            if (maintenanceSequencesInfo == null)
                throw new ArgumentNullException(nameof(maintenanceSequencesInfo));
            if (parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));
            if (materialsLicenseApi == null)
                throw new ArgumentNullException(nameof(materialsLicenseApi));
            if (printer == null)
                throw new ArgumentNullException(nameof(printer));
            if (materialManager == null)
                throw new ArgumentNullException(nameof(materialManager));
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));

            _machineConfiguration = machineConfiguration;
            _maintenanceSequencesInfo = maintenanceSequencesInfo;
            _parameterManager = parameterManager;
            _materialsLicenseApi = materialsLicenseApi;
            _printer = printer;
            _hwConfig = hwConfig;
            _cycloneVersion = cycloneVersion;
            _materialManager = materialManager;
            _printManager = printManager;
        }

        public IConfiguration GetConfiguration()
        {
            // MaintenanceSequences is read at call time rather than in the constructor, so
            // sequences changed on the info object after construction appear in the next
            // configuration.
            return new PrinterConfiguration(_maintenanceSequencesInfo.MaintenanceSequences,
           _parameterManager,
           _materialsLicenseApi,
           _printer,
           _hwConfig,
           _cycloneVersion,
           _machineConfiguration,
           _materialManager,
           _printManager);
        }

        public IPrinterSystemData GetPrinterIpData()
        {
            // The result does not depend on this manager's state, and each call gives the caller a
            // separate object.
            return new PrinterSystemConfiguration();
        }
    }
}
