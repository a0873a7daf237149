/*
 * Collects one environment-settings result across the stages of a wizard run and hands it to each
 * stage's maintenance operation data. Initialize creates the shared data when none exists, taking
 * the first stage's sequence name, guid, print time and on time. Each later stage writes into that
 * same object until a Finish stage runs. DoWork chooses its work from the configured stage: it
 * lists the language names, reads the printer model and master-serial flag, reads the network
 * adapter, or clears the first-boot flag. After Finish the shared data is dropped, and any
 * exception is logged and reported as false.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Models;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// One page of the environment settings wizard: puts the languages, the printer model or the
    /// network state into the wizard result and posts it; Finish also clears the first-boot flag.
    /// </summary>
    public class EnvironmentSettings : Primitive
    {
        /// <summary>
        /// Shared by the stages of one wizard run, as they run in separate sequences.
        /// </summary>
        private static EnvironmentSettingsMaintenanceData _environmentSettingsMaintenanceData;
        /// <summary>
        /// Either field may be null. DoWork reads both with null-conditional access, so a null
        /// licence wrapper leaves PrinterModel null and a null storage helper makes IsMasterSerial
        /// false.
        /// </summary>
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IHaspDataStorageHelper _haspDataStorageApi;

        public EnvironmentSettings(IEnvironmentSettingsConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IMaterialsLicenseApiWrapper materialsLicenseApi, IMachineConfiguration machineConfiguration,
            IPasswordManager passwordManager, IMaterialManager materialManager, IHaspDataStorageHelper haspDataStorageApi)
            : base(OperationPrimitive.EnvironmentSettings, configuration, printer, errorHandler, parameterManager)
        {
            // Only the configuration is checked here: null throws ArgumentNullException and
            // invalid throws ArgumentOutOfRangeException.
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            _materialsLicenseApi = materialsLicenseApi;
            _haspDataStorageApi = haspDataStorageApi;
            WizardStage = configuration.WizardStage;
        }

        public EnvironmentSettingsWizardStage WizardStage { get; }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
            // Only the first stage of a run creates the data, so every later stage keeps the first
            // stage's sequence name, guid and times until Finish clears the field.
            if (_environmentSettingsMaintenanceData == null)
                _environmentSettingsMaintenanceData = new EnvironmentSettingsMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
        }

        /// <summary>
        /// Initialize must run first. Without shared data, reading the result throws, and the catch
        /// turns that into false.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running {DisplayName}; WizardStage = {WizardStage}");
                // The token is checked only before the delegate starts. A cancelled token makes
                // the await throw, which is caught and gives false.
                await Task.Run(() =>
                {
                    var result = _environmentSettingsMaintenanceData.EnvironmentSettingsResult;
                    switch (WizardStage)
                    {
                        case EnvironmentSettingsWizardStage.LanguageSettings:
                            // Enum.GetNames returns the member names ordered by their values.
                            result.SupportedLanguages = Enum.GetNames(typeof(SupportedLanguages));
                            break;
                        case EnvironmentSettingsWizardStage.PrinterModelSerialNumberHostnameSettings:
                            result.PrinterModel = _materialsLicenseApi?.GetPrinterModel();
                            result.IsMasterSerial = _haspDataStorageApi?.IsSerialMaster ?? false;
                            break;
                        case EnvironmentSettingsWizardStage.NetworkSettings:
                            ReadNetwork(result);
                            break;
                        case EnvironmentSettingsWizardStage.Finish:
                            ParameterManager.SetValue(ParameterIDs.IsFirstBoot, false);
                            // The printer's settings info is updated only when the printer exposes
                            // one; the parameter is set in either case.
                            if (Printer.EnvironmentSettingsInfo != null)
                                Printer.EnvironmentSettingsInfo.IsFirstBoot = false;
                            break;
                    }

                    // This runs on every stage, so each stage's operation data carries the result
                    // gathered so far, including after Finish.
                    MaintenanceOperationData.EnvironmentSettingsMaintenanceData = _environmentSettingsMaintenanceData;
                    // After Finish the next wizard run starts with a fresh result.
                    if (WizardStage == EnvironmentSettingsWizardStage.Finish)
                        _environmentSettingsMaintenanceData = null;
                }, cancellationToken);
            }
            catch (Exception exception)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(exception);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the first working non-loopback adapter's IPv4 address, mask, gateway and DHCP use.
        /// </summary>
        private static void ReadNetwork(EnvironmentSettingsResult result)
        {
            // Example: a Down wired adapter and an Up wireless adapter give Connected with the
            // wireless addresses. If both are Down the result is Disconnected, and only loopback
            // gives AdapterNotFound. Among Up adapters, the first in enumeration order wins.
            var adapters = NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback).ToList();
            var adapter = adapters.FirstOrDefault(i => i.OperationalStatus == OperationalStatus.Up);
            result.NetworkStatus = adapter != null ? NetworkStatus.Connected
                : adapters.Any() ? NetworkStatus.Disconnected : NetworkStatus.AdapterNotFound;
            // With no working adapter, the address fields and the DHCP flag keep whatever values
            // the result already had.
            if (adapter == null)
                return;

            var properties = adapter.GetIPProperties();
            var unicast = properties.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            // When the adapter reports no IPv4 properties, the network counts as dynamic.
            result.IsDynamicNetwork = properties.GetIPv4Properties()?.IsDhcpEnabled ?? true;
            result.CurrentIPAddress = ToParts(unicast?.Address);
            result.CurrentSubnetMask = ToParts(unicast?.IPv4Mask);
            result.CurrentGatewayAddress = ToParts(properties.GatewayAddresses.Select(g => g.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork));
        }

        private static int[] ToParts(IPAddress address) =>
            address?.GetAddressBytes().Select(b => (int)b).ToArray() ?? new int[4];
    }
}
