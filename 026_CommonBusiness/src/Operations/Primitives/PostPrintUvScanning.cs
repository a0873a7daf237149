/*
 * Starts a UV scanning pass over the last printed area as an asynchronous printer command. LED
 * length, revolution count and nominal intensity are read from parameters once at construction.
 * The intensity factor, print bounding radii and platter decrement are read on every start.
 * DoStart scales the lengths by 1000, clamps the platter decrement to the current platter position
 * and keeps the printer's returned id in AsyncId.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class PostPrintUvScanning : AsyncPrimitive, IPostPrintUvScanning
    {
        private float _uvIntensity;
        private float _uvIntensityFactor;
        private float _boundingRMin;
        private float _boundingRMax;
        private readonly float _uvLedLength;
        private readonly float _uvNominalValue;
        /// <summary>
        /// Multiplier applied to the bounding radii, the LED length and the decrement parameter
        /// before they go to the printer; intensity and revolution count are passed unscaled.
        /// </summary>
        private readonly float _factor=1000;
        private readonly int _uvScanningNumRevs;
        private readonly IPrintManager _printManager;
        private readonly IParameterManager _parameterManager;

        public PostPrintUvScanning(IPostPrintUvScanningConfiguration configuration, IPrinter printer,
                                       IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.PostPrintUvScanning, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));

            // The completion timeout is fixed at two minutes, whatever the configuration says.
            Timeout = TimeSpan.FromMinutes(2.0);
            _printManager = printManager;
            _parameterManager = parameterManager;
             _uvLedLength = parameterManager.GetFloatValue(ParameterIDs.UvLedLength);
            _uvScanningNumRevs = parameterManager.GetIntegerValue(ParameterIDs.UvScanningNumRevs);
            _uvNominalValue = parameterManager.GetFloatValue(ParameterIDs.NominalUvIntensity);
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(
                    () =>
                    {
                            // With no current print job the factor is 1.0, so the nominal
                            // intensity is used unchanged. For example, a nominal value of 100
                            // with a factor of 0.8 gives 80.
                            _uvIntensityFactor = _printManager.PrintJob?.PrintJobData.UvIntensityFactor ?? 1.0f;
                            _uvIntensity = _uvNominalValue * _uvIntensityFactor;
                            _boundingRMin = _printManager.LastPrintBoundingRMin;
                            _boundingRMax = _printManager.LastPrintBoundingRMax;
                            // The platter is never lowered further than its current position. With
                            // the platter at 500 microns and a parameter of 2.0, 2.0 × 1000 = 2000
                            // is clamped to 500.
                            var uvScanningPlatterDecrement = Math.Min(_printManager.CurrentPlatterAbsolutePositionMicrons, _parameterManager.GetFloatValue(ParameterIDs.UvScanningPlatterDecrement)*_factor);
                            // The logged decrement is divided back by 1000 to show it in parameter
                            // units.
                            Logger.Log(LogLevel.Debug, $"Parameters to PostPrintUvScanning without factor: LastPrintBoundingRMin = {_boundingRMin}, LastPrintBoundingRMax = {_boundingRMax}, UvIntensity = {_uvIntensity}, UvLedLength = {_uvLedLength}, UvScanningNumRevs = {_uvScanningNumRevs}, UvScanningPlatterDecrement = {uvScanningPlatterDecrement/_factor}, Timeout = {Timeout}");
                            AsyncId = Printer.PostPrintUvScanning(_boundingRMin * _factor, _boundingRMax * _factor, _uvIntensity, _uvLedLength * _factor, _uvScanningNumRevs, uvScanningPlatterDecrement);
                            
                    }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during  Post Print Uv Scanning");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
