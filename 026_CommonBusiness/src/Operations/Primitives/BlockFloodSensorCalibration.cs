/*
 * Starts block flood detector calibration on the printer as an asynchronous primitive, and stores
 * the identifier the printer returns for that request in AsyncId.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Common.Hardware.Interfaces.Printer;


namespace Common.Business.Operations.Primitives
{
	/// <summary>
	///     Starts the calibration of the block flood detector.
	/// </summary>
	/// <seealso cref="Common.Business.Operations.AsyncPrimitive" />
	public class BlockFloodSensorCalibration : AsyncPrimitive, IBlockFloodSensorCalibration
	{
		public BlockFloodSensorCalibration(IBlockFloodSensorCalibrationConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.BlockFloodSensorCalibration, configuration, printer, errorHandler, parameterManager)
        {
            // Construction fails on a null or invalid configuration or on a null print manager, so
            // any instance had a valid configuration when it was created.
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
			if (printManager == null) throw new ArgumentNullException(nameof(printManager));
		}

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Verbose, "Running operation " + DisplayName);
                // The printer call runs on a pool thread so the caller is not blocked; if the
                // token is already cancelled, Task.Run throws before the call is made.
                await Task.Run(() =>                
                {
                    AsyncId = Printer.CalibrateBlockFloodDetector();
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Any failure, cancellation included, is logged and reported as false instead of
                // being thrown.
                Logger.Log(LogLevel.Error, "Exception thrown during operation " + DisplayName);
                Logger.Log(ex);
                return false;
            }

            return true;
        }
	}
}
