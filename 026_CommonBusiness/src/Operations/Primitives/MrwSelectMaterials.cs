/*
 * Synchronous primitive that hands a per-channel material selection to the MRW manager. Callers
 * set RunHow, Mode and MaterialPerChannel before the run. The constructor only validates
 * dependencies and sizes MaterialPerChannel to the machine's channel count. DoWork checks that the
 * array still matches that count, raising a configuration-mismatch error if it does not. It then
 * calls MrwPrepare with these values, plus presets and the user level read from the managers at
 * run time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class MrwSelectMaterials : Primitive, IMrwSelectMaterials
    {
        private readonly IMrwManager _mrwManager;
        public bool RunHow { get; set; }
        public int Mode { get; set; }
        /// <summary>
        /// Allocated with one zeroed entry per channel; a caller may replace it, but DoWork refuses
        /// any array whose length differs from _numChannels.
        /// </summary>
        public int[] MaterialPerChannel { get; set; }
        private readonly int _numChannels;
        private IErrorHandler _errorHandler;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IMaterialManager _materialManager;

        public MrwSelectMaterials(IMrwSelectMaterialsConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrintManager printManager,
            IMrwManager mrwManager,
            IMachineConfiguration machineConfiguration,
            IMaterialManager materialManager)
            : base(OperationPrimitive.MrwSelectMaterials, configuration, printer, errorHandler, parameterManager)
        {
            if (materialManager == null)
                throw new ArgumentNullException(nameof(materialManager));
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));
            if (mrwManager == null)
                throw new ArgumentNullException(nameof(mrwManager));
            if (machineConfiguration == null)
                throw new ArgumentNullException(nameof(machineConfiguration));

            _mrwManager = mrwManager;
            _machineConfiguration = machineConfiguration;
            // The channel count is captured once, so a later change in machine configuration is
            // not seen by this instance.
            _numChannels = _machineConfiguration.NumberOfChannels;
            _errorHandler = errorHandler;
            _materialManager = materialManager;
            MaterialPerChannel = new int[_numChannels];
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            string str = "Running ";
            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"{str}{DisplayName} ");
            // The zero-length delay acts as a cancellation checkpoint: an already cancelled token
            // makes the await throw before any work is done.
            await Task.Delay(0, cancellationToken);
            if (MaterialPerChannel.Length != _numChannels)
            {
                _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.MachineConfigurationMismatch.Code));
                return false;
            }

            // Mode is cast to WorkingMode without a range check, and the method reports true as
            // soon as MrwPrepare returns.
            _mrwManager.MrwPrepare(MaterialPerChannel, RunHow, (WorkingMode)Mode, _materialManager.CurrentSupportedModes, _mrwManager.IntendedMrwPreset, _mrwManager.IntendedMrwWithoutFlush, _mrwManager.CurrentUserLevel, _mrwManager.IntendedPartialMrw);
            return true;
        }
    }
}
