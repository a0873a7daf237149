/*
 * Empties the print head by repeating a purge followed by a fixed wait, once per configured purge
 * cycle. DoStart does not drive the hardware itself; it builds alternating purge and delay steps
 * and hands them to the MultiAsyncPrimitive base through DoStarts. Each purge step first reports
 * the per-channel volumes to the waste monitor. Example: PurgeCycles 3 yields six steps (purge,
 * delay, purge, delay, purge, delay), and PurgeCycles 0 yields an empty list.
 */
using System;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class EmptyHead : MultiAsyncPrimitive, IEmptyHead
    {
        #region Fields

        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IPrimitiveWasteMonitor _wasteMonitor;
        private int _purgeCycles;
        private readonly int _numOfChannels;
        private readonly float[] _channelVolumesArray;
        /// <summary>
        /// Fixed per-channel value copied into every element of the volumes array.
        /// </summary>
        private readonly float ChannelVolumes = 0.295f;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="printer"></param>
        /// <param name="wasteMonitor"></param>
        /// <param name="errorHandler"></param>
        /// <param name="parameterManager"></param>
        /// <param name="machineConfiguration">Machine Configuration's instance</param>
        public EmptyHead(IEmptyHeadConfiguration configuration, IPrinter printer, IPrimitiveWasteMonitor wasteMonitor,
            IErrorHandler errorHandler, Common.Business.Interfaces.Managers.IParameterManager parameterManager,
            IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.EmptyHead, configuration, printer, errorHandler, parameterManager)
        {
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");
            if (machineConfiguration == null)
                throw new ArgumentNullException("machineConfiguration");
            _machineConfiguration = machineConfiguration;
            BuildDuration = configuration.BuildDuration;
            DwellDuration = configuration.DwellDuration;
            Delay = configuration.Delay;
            _wasteMonitor = wasteMonitor;
            _purgeCycles = configuration.PurgeCycles;
            _numOfChannels = _machineConfiguration.NumberOfChannels;
            // One entry per channel reported by the machine configuration, each set to
            // ChannelVolumes.
            _channelVolumesArray = new float[_numOfChannels];
            for (int i = 0; i < _numOfChannels; i++)
                _channelVolumesArray[i] = ChannelVolumes;
        }
        #endregion

        #region Operation Overrides

        [Units(Units.Time)]
        public TimeSpan BuildDuration { get; set; }

        [Units(Units.Time)]
        public TimeSpan DwellDuration { get; set; }

        [Units(Units.Time)]
        public TimeSpan Delay { get; set; }


        protected override async Task<bool> DoStart(System.Threading.CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"Running operation {DisplayName}, channelVolumesArray = { string.Join(",", _channelVolumesArray)}");             
            // Throws at once if the token is already cancelled, before any step is built.
            await Task.Delay(0, cancellationToken);

            var doStartsList = new System.Collections.Generic.List<Func<bool>>();
            
            for (var i = 0; i < _purgeCycles; i++)
            {
                // Copies the loop variable because a C# for loop shares one variable across
                // iterations; without the copy every lambda would log the final count.
                var localIndex = i;

                doStartsList.Add(() => {
                    _wasteMonitor.PrimitiveStarting(Primitive, WasteInlet.HeadCleanEmptying, _channelVolumesArray);
                    // Cycle numbers are zero-based, so with 3 cycles the log reads 0/2, 1/2 and
                    // 2/2.
                    Logger.Log(LogLevel.Info, $"Running {DisplayName}; Cycle {localIndex}/{_purgeCycles - 1}; Purge");
                    // AsyncId holds the id of the purge command started here.
                    AsyncId = Printer.PurgeAsync(BuildDuration, DwellDuration);
                    return true;
                });

                doStartsList.Add(() => {                    
                    Logger.Log(LogLevel.Info, $"Running {DisplayName}; Cycle {localIndex}/{_purgeCycles - 1}; Delay for {Delay.TotalMilliseconds} ms");
                    // No printer command is issued in this step, so AsyncId is set to
                    // AsyncIdForSyncCmd instead of a command id.
                    AsyncId = AsyncIdForSyncCmd;
                    // Blocks the running thread for the delay. The cast truncates
                    // TotalMilliseconds, so 1500.9 ms waits 1500 ms, and cancellation surfaces as
                    // an exception from Wait.
                    Task.Delay((int)Delay.TotalMilliseconds, cancellationToken).Wait();
                    return true;
                });
            }

            DoStarts = doStartsList.ToArray();
                                    
            return true;
        }
        #endregion
    }
}
