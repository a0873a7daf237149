/*
 * Sets the voltage of the head board channel currently in use in the wet HOW data, then runs the
 * ordinary SetHeadboardVpp start. DoStart reads the calibration for the current print mode and
 * copies its per-channel voltages into an array sized to the machine's channel count. It stores
 * the entry for PrintManager.WetHOWData.CurrentChannel in Head and Volts before calling the base
 * DoStart.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class WetHOWSetHeadboardVpp : SetHeadboardVpp, IWetHOWSetHeadboardVpp
    {
        #region Fields

        private readonly Services.IMachineConfiguration _machineConfiguration;

        #endregion

        #region Constructors

        public WetHOWSetHeadboardVpp(
            IWetHOWSetHeadboardVppConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrintManager printManager,
            Services.IMachineConfiguration machineConfiguration)
            : base(configuration, printer, errorHandler, parameterManager, printManager)
        {
            #region Error Handling
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            if (configuration.IsValid == false)
                throw new ArgumentOutOfRangeException("configuration");

            if (printManager == null)
                throw new ArgumentNullException("printManager");

            if (machineConfiguration == null)
                throw new ArgumentNullException("machineConfiguration");
            #endregion

            _machineConfiguration = machineConfiguration;
            // Replaces the primitive kind that the base constructor set.
            Primitive = OperationPrimitive.WetHOWSetHeadboardVpp;
        }

        #endregion
        #region Methods

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, string.Format("Running operation {0}", DisplayName));
            var numChannels = _machineConfiguration.NumberOfChannels;
            var vpps = new float[numChannels];
            var calibration = ParameterManager.GetCalibration(PrintMode, false);
            // Copies at most NumberOfChannels values. With 4 channels and a 2-value calibration
            // the array is [v0, v1, 0, 0]; extra calibration values are dropped.
            Array.Copy(calibration.PrintHeadVppArr, vpps, Math.Min(calibration.PrintHeadVppArr.Length, numChannels));
            Head = PrintManager.WetHOWData.CurrentChannel;
            // A channel outside 0 to NumberOfChannels - 1 throws IndexOutOfRangeException here.
            Volts = vpps[Head];
            return await base.DoStart(cancellationToken);
        }

        #endregion
    }
}
