/*
 * Runs the printer's air blast as an asynchronous primitive. The constructor copies pressure,
 * speed, timing and recovery settings from its configuration. It also builds a per-channel volume
 * array by repeating one waste parameter value for every configured channel. When the base class
 * starts the work, DoStart first tells the waste monitor that the primitive is starting on the
 * right inlet with those volumes. It then issues the printer command on a worker thread and stores
 * the returned id in AsyncId, which the base class uses to match the completion message.
 */
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;


namespace Common.Business.Operations.Primitives
{
    public class AirBlast : AsyncPrimitive, IAirBlast
    {
        #region private members
        private readonly IPrimitiveWasteMonitor _wasteMonitor;
        private readonly IMachineConfiguration _machineConfiguration;

        private readonly float _channelVolumes;
        private readonly int _numOfChannels;
        private readonly float[] _channelVolumesArray;
        #endregion

        #region ctor
        
        public AirBlast(IAirBlastConfiguration configuration,
                        IPrinter printer,
                        IPrimitiveWasteMonitor wasteMonitor,
                        IErrorHandler errorHandler,
                        IParameterManager parameterManager,
                        IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.AirBlast, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));
            _machineConfiguration = machineConfiguration;

            PressureMilliPsi = configuration.PressureMilliPsi;
            BuildSpeed = configuration.BuildSpeed;
            BuildTimeout = configuration.BuildTimeout;
            PurgeTime = configuration.PurgeTime;
            PurgeSpeed = configuration.PurgeSpeed;
            RecoverSpeed = configuration.RecoverSpeed;
            _wasteMonitor = wasteMonitor;
            
            Block2AtmosTimeoutMs = configuration.Block2AtmosTimeoutMs;
            AirBlastRecoverMilliPsi = configuration.AirBlastRecoverMilliPsi;
            AirBlastRecover2SwitchTimeoutMs =  configuration.AirBlastRecover2SwitchTimeoutMs;
            _numOfChannels = _machineConfiguration.NumberOfChannels;
            // The same single value fills every slot: with 4 channels and a value of 0.5, the
            // array below becomes 0.5, 0.5, 0.5, 0.5.
            _channelVolumes = parameterManager.GetFloatValue(ParameterIDs.Waste, false);
            _channelVolumesArray = new float[_numOfChannels];
            for (int i = 0; i < _numOfChannels; i++)
                _channelVolumesArray[i] = _channelVolumes;
        }


        #endregion

        /// <summary>
        /// Any exception returns false, including one from the waste monitor call or from
        /// cancellation before the worker task runs. A false result makes the base DoWork
        /// unsubscribe and finish without waiting. A true result only means the command was issued;
        /// the base still treats a non-positive AsyncId as not started.
        /// </summary>
        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running operation {DisplayName}, channelVolumesArray = " + string.Join(",", _channelVolumesArray)); 
                _wasteMonitor.PrimitiveStarting(this.Primitive, WasteInlet.Right, _channelVolumesArray);
                
                await Task.Run(() =>
                {
                    // TimeSpan settings are sent as whole milliseconds through an int cast, which
                    // drops any fraction; the uint settings are passed unchanged.
                    this.AsyncId = Printer.AirBlast(PressureMilliPsi, 
                                     BuildSpeed, 
                                     (int) BuildTimeout.TotalMilliseconds, 
                                     (int) PurgeTime.TotalMilliseconds, 
                                     PurgeSpeed, 
                                     RecoverSpeed, 
                                     Block2AtmosTimeoutMs,
                                     AirBlastRecoverMilliPsi,
                                     AirBlastRecover2SwitchTimeoutMs);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during Air Blast");
                Logger.Log(ex);
                return false;
            }

            return true;
        }

        #region properties

        [Units(Units.MilliPsi)]
        public int PressureMilliPsi { get; set; }

        [Units(Units.Percent)]
        public int BuildSpeed { get; set; }

        [Units(Units.MilliSeconds)]
        public TimeSpan BuildTimeout { get; set; }

        [Units(Units.MilliSeconds)]
        public TimeSpan PurgeTime { get; set; }

        [Units(Units.Percent)]
        public int PurgeSpeed { get; set; }

        [Units(Units.Percent)]
        public int RecoverSpeed { get; set; }
        [Units(Units.MilliSeconds)]
        public uint Block2AtmosTimeoutMs { get; set; }
        [Units(Units.MilliPsi)]
        public uint AirBlastRecoverMilliPsi { get; set; }
        [Units(Units.MilliSeconds)]
        public uint AirBlastRecover2SwitchTimeoutMs { get; set; }

        #endregion
    }
}
