/*
 * Fires only the channel currently selected in the print manager's WetHOW data, reusing FireAll's
 * register setup and its fire-and-report-waste path. The constructor replaces the fire count with
 * the PrinterSkipBarrierDepositionNumFires parameter and caches the machine's channel count, which
 * sizes the channel selection built on each start.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class WetHOWFireAll : FireAll, IWetHOWFireAll
    {
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly int _numOfChannels;

        /// <summary> Constructor </summary>
        public WetHOWFireAll(IWetHOWFireAllConfiguration configuration, IPrinter printer, IPrintManager printManager, 
            IPrimitiveWasteMonitor wasteMonitor, IErrorHandler errorHandler, IDataPathWrapper dataPathWrapper, IParameterManager parameterManager,
            IMaterialManager materialManager, IMachineConfiguration machineConfiguration) : base(configuration, printer, printManager, wasteMonitor, errorHandler, dataPathWrapper, parameterManager, materialManager, machineConfiguration)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

            _machineConfiguration = machineConfiguration;
            // Overrides the primitive id so this operation is identified as WetHOWFireAll rather
            // than by the base value.
            Primitive = OperationPrimitive.WetHOWFireAll;
            // Read once at construction, so a later parameter change only takes effect in new
            // instances.
            NumFires = ParameterManager.GetIntegerValue(ParameterIDs.PrinterSkipBarrierDepositionNumFires);
            _numOfChannels = _machineConfiguration.NumberOfChannels;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                var logLevelForResult = LogLevel.Info;

                Logger.Log(logLevelForResult, $"Running operation { DisplayName }, FrequencyHz = {FrequencyHz}, Duration = {Duration.TotalMilliseconds} ms, NumFires = {NumFires}");

                int channel = _printManager.WetHOWData.CurrentChannel;

                Logger.Log(logLevelForResult, $"WetHOW; fire all in WetHOW, CurrentChannel = {channel}");
                // Registers are set before the channel selection and the fire call.
                SetAndLogRegisters();
                // Example: with 8 channels and current channel 3, the array is all false except
                // index 3. A channel outside 0..7 throws, which is caught below and returns false.
                SelectedChannels = new bool[_numOfChannels];
                SelectedChannels[channel] = true;

                await FireAndReportWasteAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during { nameof(FireAll) }");
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
