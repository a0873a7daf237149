/*
 * Starts a timed purge on the printer and, just before that, tells the waste monitor how much
 * waste each channel is expected to produce. The per-channel volumes come from one of two fixed
 * tables, chosen by the purge sequence configuration and trimmed to the machine's channel count.
 * DoStart registers the volumes, then issues PurgeAsync with the build and dwell durations and
 * stores the returned id in AsyncId for the base class to track.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class Purge : AsyncPrimitive, IPurge
    {
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IPrimitiveWasteMonitor _wasteMonitor;
        private PurgeSequenceConfiguration _purgeConfiguration;
        

        public Purge(IPurgeConfiguration configuration, IPrinter printer, IPrimitiveWasteMonitor wasteMonitor, IErrorHandler errorHandler, IParameterManager parameterManager, IMachineConfiguration machineConfiguration) : base (OperationPrimitive.Purge, configuration, printer, errorHandler, parameterManager)
        {
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            if (machineConfiguration == null)
                throw new ArgumentNullException(nameof(machineConfiguration));

            _machineConfiguration = machineConfiguration;
            BuildDuration = configuration.BuildDuration;
            DwellDuration = configuration.DwellDuration;
            _wasteMonitor = wasteMonitor;
            _purgeConfiguration = configuration.PurgeSeqConfiguration;
            // The channel count is fixed at construction and sets the size of the array built by
            // GetChannelVolumeByConfiguration.
            _numOfChannels = _machineConfiguration.NumberOfChannels;
        }
        [Units(Units.Seconds)]
        public TimeSpan BuildDuration { get; set; } 

        [Units(Units.Seconds)]
        public TimeSpan DwellDuration { get; set; }

        //Hard coded to fit the number of installed jets 
        private static readonly float[] _volumesBlockEmptySequenceArr = new[] { 2.05f, 2.614f, 3.632f, 3.472f, 2.23f, 2.408f };
        private static readonly float[] _volumesTubeAirCleanSwquenceArr = new[] { 0.295f, 0.295f, 0.295f, 0.295f, 0.295f, 0.295f };
        private readonly int _numOfChannels;
      
        /// <summary>
        /// Takes the last _numOfChannels entries of the selected table, so the channel count must
        /// not exceed the table length of six or Array.Copy throws. Example: with 4 channels the
        /// copy starts at index 6 - 4 = 2 and yields entries 2 to 5. A configuration value that
        /// matches neither case returns an array of zeros of the right length.
        /// </summary>
        private float[] GetChannelVolumeByConfiguration()
        {
            Logger.Log(LogLevel.Debug, $"Purge; enter {nameof(GetChannelVolumeByConfiguration)}, " +
                                       $"configutarion is {_purgeConfiguration}");
            float[] res = new float[_numOfChannels];
            switch (_purgeConfiguration)
            {
                case PurgeSequenceConfiguration.BlockEmptySequence:
                    Array.Copy(_volumesBlockEmptySequenceArr, _volumesBlockEmptySequenceArr.Length - _numOfChannels, res, 0, _numOfChannels);
                    Logger.Log(LogLevel.Debug, "Purge; waste volume array " + String.Join(",", res));
                    break;

                case PurgeSequenceConfiguration.TubeAirCleanSequence:
                    Array.Copy(_volumesTubeAirCleanSwquenceArr, _volumesTubeAirCleanSwquenceArr.Length - _numOfChannels, res, 0, _numOfChannels);
                    Logger.Log(LogLevel.Debug, "Purge; waste volume array " + String.Join(",", res));
                    break;
            }

            return res;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Running operation " + DisplayName);

                // Registration happens before the purge is issued, so the monitor has the expected
                // volumes before the printer call; if registration throws, no purge is started and
                // the result is false.
                _wasteMonitor.PrimitiveStarting(Primitive, WasteInlet.Combined, GetChannelVolumeByConfiguration());
                await Task.Run(() =>
                {
                    AsyncId = Printer.PurgeAsync(BuildDuration, DwellDuration);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting Purge");
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
