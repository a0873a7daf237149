using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Timers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.WinForms;
using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Common.Services;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Common.Business.ManagersArgs;

namespace Common.Business.Managers
{
    public class WasteCuringManager : ManagerBase, IWasteCuringManager, IPrinterClient
    {
        #region Fields
        private IList<IWasteAdder> _wasteAdders;
        private readonly IList<IWasteAccumulator> _accumulators;
        private readonly IOperationFactory _operationFactory;

        private IPrinter _printer;
        private IMaintenance _printerMaintenanceState;

        private readonly float _dosageUnitThreshold;
        private ITimer _shiftTimer;
        private readonly IWasteVolumeRepository _repository;

        private int _wastCartridgeIndex;
        private int _serviceStationLowRateIndex;
        private int _serviceStationHighRateIndex;
        private int _rollerIndex;

        private readonly float[] _pipeline;
        private readonly object _sync;
        private readonly int _pipelineLength;

        private float _dosageUnitsInAccumulators;
        private float _dosageUnitsInPipeline;
        private float _dosageUnitsAccumulated;

        private bool _wasteCureRunning;

        private readonly int _maxWasteVolume;
        private float _calculatedWasteCartridgeVolume;

        private bool _pipelineRunning;

        private readonly int _dutyCycle;
        private TimeSpan _duration;

        private readonly TimeSpan _maxCureInterval;
        private readonly TimeSpan _pipelineEmptyContinueTime;
        private bool _pipelineEmpty;
        private DateTime? _pipelineEmptiedAt;

        private readonly DateTime _startTime;
        private DateTime? _lastCureTime;

        private readonly LogLevel _pipelineLogLevel;

        private enum ManagerQueues
        {
            GeneralMessageQueue = 0,
            NumOfQueues
        }

        private readonly ManagerExecuter _managerExecuter;

        private readonly string _registeredClassName;
        #endregion

        #region Construction
        public WasteCuringManager(
            IOperationFactory operationFactory,
            IPrinter printer,
            IList<IWasteAdder> wasteAdders,
            IList<IWasteAccumulator> accumulators,
            IWasteCuringConfiguration configuration,
            int dutyCycle,
            TimeSpan duration,
            ITimer shiftTimer,
            IWasteVolumeRepository repository,
            IParameterManager parameterManager,
            IErrorHandler errorHandler) : base(errorHandler)
        {
            //Validate arguments
            if (operationFactory == null) throw new ArgumentNullException("operationFactory");
            if (printer == null) throw new ArgumentNullException("printer");
            if (wasteAdders == null) throw new ArgumentNullException("wasteAdders");
            if (accumulators == null) throw new ArgumentNullException("accumulators");
            // Each service-station inlet needs an accumulator, because GetCurrentIndex and the
            // offsets below depend on all three.
            if (accumulators.All(a => a.Inlet != WasteInlet.ServiceStationHighRate)) throw new InvalidOperationException("No high rate accumulator");
            if (accumulators.All(a => a.Inlet != WasteInlet.ServiceStationLowRate)) throw new InvalidOperationException("No low rate accumulator");
            if (accumulators.All(a => a.Inlet != WasteInlet.ServiceStationRoller)) throw new InvalidOperationException("No roller accumulator");
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (configuration.ShiftInterval.TotalMilliseconds <= 0) throw new InvalidOperationException("Configuration ShiftInterval <= 0");
            if (configuration.DosageUnitThreshold <= 0) throw new InvalidOperationException("Configuration DosageUnitThreshold <= 0");
            if (configuration.MaxWasteVolume <= 0) throw new InvalidOperationException("Configuration MaxWasteVolume <= 0");
            if (configuration.MaxCureInterval.TotalMilliseconds <= 0) throw new InvalidOperationException("Configuration MaxCureInterval <= 0");
            if (configuration.PipelineEmptyContinueTime.TotalMilliseconds <= 0) throw new InvalidOperationException("Configuration PipelineEmptyContinueTime <= 0");
            // A negative duty cycle or a zero duration is rejected here, although the exception
            // type says null.
            if (dutyCycle < 0) throw new ArgumentNullException("dutyCycle");
            if (duration == TimeSpan.Zero) throw new ArgumentNullException("duration");
            if (shiftTimer == null) throw new ArgumentNullException("shiftTimer");
            if (repository == null) throw new ArgumentNullException("repository");
            if (parameterManager == null) throw new ArgumentNullException("parameterManager");

            //Store configuration information
            _operationFactory = operationFactory;
            _printer = printer;
            // The maintenance subscription is made before the executer is created, so a presence
            // change raised during construction could reach Start early.
            _printerMaintenanceState = printer.Maintenance;
            _printerMaintenanceState.PropertyChanged += OnPrinterMaintenancePropertyChanged;

            _dosageUnitThreshold = configuration.DosageUnitThreshold;

            // If several accumulators share an inlet, only the first one's offset sets the index,
            // while Draw is still called on every accumulator.
            _serviceStationHighRateIndex = (int)accumulators.First(a => a.Inlet == WasteInlet.ServiceStationHighRate).Offset;
            _serviceStationLowRateIndex = (int)accumulators.First(a => a.Inlet == WasteInlet.ServiceStationLowRate).Offset;
            _rollerIndex = (int)accumulators.First(a => a.Inlet == WasteInlet.ServiceStationRoller).Offset;
            _wastCartridgeIndex = 0;

            _maxWasteVolume = configuration.MaxWasteVolume;

            _maxCureInterval = configuration.MaxCureInterval;
            _pipelineEmptyContinueTime = configuration.PipelineEmptyContinueTime;

            _dutyCycle = dutyCycle;
            _duration = duration;

            _shiftTimer = shiftTimer;
            _repository = repository;

            _sync = new object();

            _pipelineEmpty = false;
            _pipelineEmptiedAt = null;

            _pipelineLogLevel = configuration.PipelineLogLevel;

            //Create pipeline length based on offsets
            _pipelineLength = Max(new List<int> { _serviceStationLowRateIndex, _serviceStationHighRateIndex, _rollerIndex });

            //Create waste curing pipeline
            _pipeline = new float[_pipelineLength + 1];

            //Watch for adders so we can propogate waste into the pipeline
            _wasteAdders = wasteAdders;
            foreach (var wasteAdder in _wasteAdders)
            {
                wasteAdder.WasteAdded += OnWasteAdded;
            }

            //Use for zeroing dosage units accumulated
            _accumulators = accumulators;

            //Set up the shift timer
            _shiftTimer.Interval = configuration.ShiftInterval.TotalMilliseconds;
            _shiftTimer.Elapsed += OnShift;

            // The persisted volume is loaded before Start, so the first shift sees the stored
            // value.
            _calculatedWasteCartridgeVolume = Convert.ToSingle(_repository.GetWasteVolume());

            // Start() waste pipeline if the waste cartridge is present, otherwise wait until WasteCartridgeReplaced() is called.
            bool parameterScanWaste = parameterManager.GetBooleanValue(ParameterIDs.ScanWasteContainer, false);
            // The pipeline starts only when the cartridge is present and the ScanWasteContainer
            // parameter is on. Later presence changes start it no matter what that parameter says.
            if ( (_printerMaintenanceState.WasteContainerPresent) && (parameterScanWaste) )
            {
                Logger.Log(LogLevel.Info, "Starting waste curing pipeline");
                Start();
            }
            else
            {
                Logger.Log(LogLevel.Warning, "Waste cartridge not present or not activated, not starting waste curing pipeline");
            }

            _startTime = DateTime.Now;

            _registeredClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName;

            _managerExecuter = new ManagerExecuter(numOfQueues: (int)ManagerQueues.NumOfQueues,
                                                   registeredClassName: _registeredClassName);
        }
        #endregion

        public string PrinterClientName => _registeredClassName; 
        
        #region Public Properties
        /// <summary>
        /// Is the pipeline currently running
        /// </summary>
        [Description("Is the pipeline currently running")]
        public bool PipelineRunning
        {
            get => _pipelineRunning;
            private set
            {
                //Don't update if the value is unchanged
                if (value == _pipelineRunning) return;

                _pipelineRunning = value;
                this.NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// The number of waste doses in the accumulators
        /// </summary>
        [Description("The number of waste doses in the accumulators")]
        public float DosageUnitsInAccumulators
        {
            get => _dosageUnitsInAccumulators;
            private set
            {
                //Don't update if the value is unchanged
                if (value.Equals5DigitPrecision(_dosageUnitsInAccumulators)) return;

                _dosageUnitsInAccumulators = value;
                this.NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// The number of waste doses remaining in the pipeline
        /// </summary>
        [Description("The number of waste doses remaining in the pipeline")]
        public float DosageUnitsInPipeline
        {
            get => _dosageUnitsInPipeline;
            private set
            {
                //Don't update if the value is unchanged
                if (value.Equals5DigitPrecision(_dosageUnitsInPipeline)) return;
                
                _dosageUnitsInPipeline = value;
                this.NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// The number of waste doses accumulated
        /// </summary>
        [Description("The number of waste doses accumulated")]
        public float DosageUnitsAccumulated
        {
            get => _dosageUnitsAccumulated;
            private set
            {
                if (value.Equals5DigitPrecision(_dosageUnitsAccumulated)) return;

                _dosageUnitsAccumulated = value;
                this.NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Calculated waste cartridge volume
        /// </summary>
        [Description("Calculated waste cartridge volume")]
        public float CalculatedWasteCartridgeVolume
        {
            get => _calculatedWasteCartridgeVolume;
            private set
            {
                if (value.Equals5DigitPrecision(_calculatedWasteCartridgeVolume)) return;

                _calculatedWasteCartridgeVolume = value;
                this.NotifyPropertyChanged();

                // Every real change is saved to the repository, and this runs inside the caller's
                // _sync lock. Changes within 5-digit precision skip both the notification and the
                // save.
                _repository.SaveWasteVolume(value);
            }
        }

        /// <summary>
        /// Is waste cure currently running
        /// </summary>
        [Description("Is waste cure currently running")]
        public bool WasteCureRunning
        {
            get => _wasteCureRunning;
            private set
            {
                //Don't update if the value is unchanged
                if (value == _wasteCureRunning) return;

                _wasteCureRunning = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Waste container level (raw count)
        /// </summary>
        [Description("Waste container level (raw count)")]
        public int WasteContainerLevelRaw => _printerMaintenanceState.WasteContainerLevelRaw;

        /// <summary>
        /// Waste container lower reference
        /// </summary>
        [Description("Waste container lower reference")]
        public int WasteContainerReferenceLowerRaw => _printerMaintenanceState.WasteContainerReferenceLower;

        /// <summary>
        /// Waste container upper reference
        /// </summary>
        [Description("Waste container upper reference")]
        public int WasteContainerReferenceUpperRaw => _printerMaintenanceState.WasteContainerReferenceUpper;

        /// <summary>
        /// Waste Container level (percent)
        /// </summary>
        [Description("Waste Container level (percent)")]
        public int WasteContainerLevelPercent => _printerMaintenanceState.WasteContainerLevelPercent;

        /// <summary>
        /// Waste LED duty cycle (side)
        /// </summary>
        [Description("Waste LED duty cycle (side)")]
        public int SideDuty => _printerMaintenanceState.WasteLedDutyCycleSide;

        /// <summary>
        /// Waste LED duty cycle (top)
        /// </summary>
        [Description("Waste LED duty cycle (top)")]
        public int TopDuty => _printerMaintenanceState.WasteLedDutyCycleTop;

        /// <summary>
        /// Last cure time
        /// </summary>
        [Description("Last cure time")]
        public DateTime? LastCureTime
        {
            get => _lastCureTime;
            private set
            {
                if (value == _lastCureTime) return;

                _lastCureTime = value;
                this.NotifyPropertyChanged();
            }
        }
        #endregion

        #region Public Methods
        public void RegisterToPrinter()
        {
            _printer.RegisterToPrinterClients(this);
        }
        
        /// <summary>
        /// Gets the accumulated dosage units in the given inlet
        /// </summary>
        public float GetDosageUnitsInAccumulator(WasteInlet inlet)
        {
            var accumulator = _accumulators.FirstOrDefault(a => a.Inlet == inlet);
            // An inlet with no accumulator reports 0 instead of throwing.
            return accumulator?.DosageUnitsAccumulated ?? 0;
        }
        #endregion

        #region Private Methods
        private void Start()
        {
            //Enter waste curing sync object
            lock (_sync)
            {
                //Check if we are already enabled
                if (_shiftTimer.Enabled) return;

                _shiftTimer.Start();
                PipelineRunning = true;
            }

        }

        private void Stop()
        {
            //Enter waste curing sync object
            lock (_sync)
            {
                //Check if we are already disabled
                if (_shiftTimer.Enabled == false) return;

                _shiftTimer.Stop();
                PipelineRunning = false;
            }
        }

        private void OnShift(object sender, ElapsedEventArgs e)
        {
            bool cureWaste;

            //Enter waste curing sync object
            lock (_sync)
            {
                //Move waste from accumulators into the pipeline
                DrawFromAccumulators();

                //Using the old index, add the number of waste doses to accumulated
                Logger.Log(_pipelineLogLevel, $"Accumulating {_pipeline[_wastCartridgeIndex]} dosage units at index {_wastCartridgeIndex}");
                // The slot at the cartridge index is read before any index shifts. Waste reaches
                // it only after going all the way around from where an inlet added it.
                DosageUnitsAccumulated += _pipeline[_wastCartridgeIndex];

                //Zero the old index
                _pipeline[_wastCartridgeIndex] = 0;

                //Determine number of dosage units in the accumulators
                DosageUnitsInAccumulators = _accumulators.Sum(a => a.DosageUnitsAccumulated);

                //Determine number of dosage units in the pipeline
                DosageUnitsInPipeline = _pipeline.Sum();

                //Determine if the pipeline is empty
                var pipelineEmpty = DosageUnitsInAccumulators.Equals5DigitPrecision(0) && DosageUnitsInPipeline.Equals5DigitPrecision(0);
                if ((pipelineEmpty) && (_pipelineEmpty == false))
                {
                    //Pipeline has transitioned from non-empty to empty
                    Logger.Log(LogLevel.Info, "Waste curing pipeline empty");

                    //Store time and empty flag
                    _pipelineEmpty = true;
                    _pipelineEmptiedAt = DateTime.Now;
                }
                else if ((pipelineEmpty == false) && (_pipelineEmpty))
                {
                    //Pipeline has transitioned from empty to non-empty
                    _pipelineEmpty = false;
                }

                //Determine if we are due for cure
                cureWaste = DueForCureBasedOnTimeInterval() || DueForCureBasedOnDosageUnits();

                //Move to the next port
                _serviceStationHighRateIndex = ShiftIndex(_serviceStationHighRateIndex);
                _serviceStationLowRateIndex = ShiftIndex(_serviceStationLowRateIndex);
                _rollerIndex = ShiftIndex(_rollerIndex);
                // The cartridge index starts at 0 and each inlet starts at its own offset. Waste
                // drawn in at an inlet is therefore accumulated after about (pipeline slots -
                // offset) shifts, which is the cure delay.
                _wastCartridgeIndex = ShiftIndex(_wastCartridgeIndex);
            }

            //Call cure outside the sync object as it can get locked up waiting for the printer
            if (cureWaste)
            {
                ThreadPool.QueueUserWorkItem(CureWaste);
            }
        }

        private void DrawFromAccumulators()
        {
            //Draw dosage units from accumulators to port
            foreach (var accumulator in _accumulators)
            {
                var index = GetCurrentIndex(accumulator.Inlet);
                var dosageUnits = accumulator.Draw();
                if (dosageUnits > 0)
                {
                    Logger.Log(LogLevel.Debug, $"Drawing {dosageUnits} dosage units from {accumulator.Inlet}, adding at index {index}");
                    _pipeline[index] += dosageUnits;
                }
            }
        }

        private int GetCurrentIndex(WasteInlet inlet)
        {
            switch (inlet)
            {
                case WasteInlet.ServiceStationHighRate:
                    return _serviceStationHighRateIndex;
                case WasteInlet.ServiceStationLowRate:
                    return _serviceStationLowRateIndex;
                case WasteInlet.ServiceStationRoller:
                    return _rollerIndex;
                default:
                    throw new InvalidOperationException("Unrecognized WasteCuringInlet: " + inlet);
            }
        }

        /// <summary>
        /// Shift the index either by adding 1 to the given index and returning it or by
        /// resetting the value to 0 if it's already >= the length of the pipeline.
        /// </summary>
        private int ShiftIndex(int index)
        {
            // Indices wrap at _pipelineLength, so every index moves around the _pipelineLength + 1
            // slots. Example: with a length of 5, index 5 goes to 0 and index 3 goes to 4. Because
            // all indices move together, each inlet stays a fixed distance ahead of the cartridge
            // index.
            return index < _pipelineLength ? ++index : 0;
        }

        /// <summary>
        /// Adds the specified dosage units to the appropriate inlet accumulator
        /// </summary>
        private void OnWasteAdded(object sender, WasteAddedEventArgs e)
        {
            //Enter waste curing sync object
            lock (_sync)
            {
                //Find the appropriate accumulator
                var accumulator = _accumulators.First(a => a.Inlet == e.Inlet);

                //Add to the accumulator
                Logger.Log(_pipelineLogLevel, $"Adding {e.DosageUnits} dosage units to accumulator at inlet {e.Inlet}");
                accumulator.Add(e.DosageUnits);

                //Update calculated waste cartridge volume
                CalculatedWasteCartridgeVolume += e.VolumeMl;
                Logger.Log(_pipelineLogLevel, $"Calculated waste volume increased by {e.VolumeMl}mL to {CalculatedWasteCartridgeVolume}mL");
            }
        }

        private async void CureWaste(object o)
        {
            //Enter waste curing sync object
            lock (_sync)
            {
                //Check if we are already curing
                if (WasteCureRunning)
                {
                    Logger.Log(LogLevel.Warning, "Waste cure already running");
                    return;
                }

                WasteCureRunning = true;
            }

            //Start zeroing the dosage units accumulated in parallel to the cure solution
            ThreadPool.QueueUserWorkItem(ZeroDosageUnitsAccumulated);

            try
            {
                Logger.Log(LogLevel.Debug, "Running along waste cure");
                
                // This cast returns null if the factory returns some other type, and that null is
                // then passed on to CreateAlongWasteCure.
                var configuration = _operationFactory.CreateAlongWasteCureConfiguration(string.Empty, 1, -1, _dutyCycle, _duration) as ILedConfiguration;
                var alongWasteCure = _operationFactory.CreateAlongWasteCure(configuration);
                await alongWasteCure.Run(CancellationToken.None);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception caught running along waste cure");
                Logger.Log(e);
            }
            finally
            {
                //Enter waste curing sync object
                lock (_sync)
                {
                    WasteCureRunning = false;
                }
            }
        }

        private void ZeroDosageUnitsAccumulated(object o)
        {
            //Sleep for half the duration of the waste cure
            Thread.Sleep((int)_duration.TotalMilliseconds / 2);

            //Enter waste curing sync object
            lock (_sync)
            {
                Logger.Log(LogLevel.Debug, "Zeroing dosage units accumulated");
                DosageUnitsAccumulated = 0;
            }
        }
        #endregion

        #region Printer Maintenance Event Handlers
        private void WasteCartridgeRemoved()
        {
            //Stop pipeline
            Logger.Log(LogLevel.Info, "Waste cartridge removed, stopping waste curing pipeline");
            Stop();

            // Stop takes and releases the lock on its own before this block, so a shift that is
            // already running can still finish between them.
            lock (_sync)
            {
                //Zero calculated waste cartridge volume and dosage units accumulated
                CalculatedWasteCartridgeVolume = 0;
                DosageUnitsAccumulated = 0;
            }
        }

        private void WasteCartridgeReplaced()
        {
            //Restart pipeline
            Logger.Log(LogLevel.Info, "Waste cartridge in place, starting waste curing pipeline");
            Start();
        }

        private void UpdateWasteCartridgeLevel()
        {
            this.NotifyPropertyChanged(nameof(WasteContainerLevelRaw));
            this.NotifyPropertyChanged(nameof(WasteContainerReferenceLowerRaw));
            this.NotifyPropertyChanged(nameof(WasteContainerReferenceUpperRaw));
        }
        #endregion

        private void OnPrinterMaintenancePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IMaintenance.WasteContainerPresent):
                    if (_printerMaintenanceState.WasteContainerPresent)
                    {
                        WasteCartridgeReplaced();
                    }
                    else
                    {
                        WasteCartridgeRemoved();
                    }
                    break;
                case nameof(IMaintenance.WasteContainerLevelRaw):
                case nameof(IMaintenance.WasteContainerReferenceLower):
                case nameof(IMaintenance.WasteContainerReferenceUpper):
                    UpdateWasteCartridgeLevel();
                    break;
                case nameof(IMaintenance.WasteLedDutyCycleSide):
                    this.NotifyPropertyChanged(nameof(SideDuty));
                    break;
                case nameof(IMaintenance.WasteLedDutyCycleTop):
                    this.NotifyPropertyChanged(nameof(TopDuty));
                    break;
            }
        }
        //methods that can be from any thread
        public override void UpdateAlongWasteCuringStarting()
        {
            var msg = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> handler = OnUpdateAlongWasteCuringStarting;
            // Work may be posted from any thread; the handler runs later on the executer's general
            // queue, not on the caller's thread.
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, msg, handler);
        }

        //methods
        private void OnUpdateAlongWasteCuringStarting(ManagerArgsBase args)
        {
            //Enter waste curing sync object
            lock (_sync)
            {
                //Store last time we cured
                LastCureTime = DateTime.Now;
            }
        }
        #region Monitoring for Due Cure
        private static int Max(IEnumerable<int> values)
        {
            //Use concat to add -1 so that it still works if the list is empty
            return values.Concat(new[] { -1 }).Max();
        }

        private bool DueForCureBasedOnDosageUnits()
        {
            //Enter waste curing sync object
            lock (_sync)
            {
                //Check if we are already curing
                if (WasteCureRunning) return false;
            }

            // This is read after the lock is released, so it uses the field without taking _sync
            // again.
            return _dosageUnitsAccumulated >= _dosageUnitThreshold;
        }

        private bool DueForCureBasedOnTimeInterval()
        {
            TimeSpan intervalSinceLastCure;

            //Enter waste curing sync object
            lock (_sync)
            {
                //Check if we are already curing
                if (WasteCureRunning) return false;

                //Check if the pipeline has been empty for longer than the pipeline empty continue time
                if (PipelineEmptyAndCureTimeExpired()) return false;

                // Before the first recorded cure, the interval is measured from construction.
                intervalSinceLastCure = DateTime.Now - (LastCureTime ?? _startTime);
            }

            //Cure if we haven't cured in the max cure interval
            return intervalSinceLastCure >= _maxCureInterval;
        }

        private bool PipelineEmptyAndCureTimeExpired()
        {
            // With a nullable DateTime the subtraction gives a nullable TimeSpan, and the null
            // check keeps that comparison from being false by default.
            return _pipelineEmpty && (_pipelineEmptiedAt != null) && ((DateTime.Now - _pipelineEmptiedAt) > _pipelineEmptyContinueTime);
        }
        #endregion

        #region IDisposable Support
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stop runs before the timer is unsubscribed and disposed, so a running shift is
                // not started again.
                Stop();

                if (_shiftTimer != null)
                {
                    _shiftTimer.Elapsed -= OnShift;
                    _shiftTimer.Dispose();
                    _shiftTimer = null;
                }

                if (_wasteAdders != null)
                {
                    foreach (var wasteAdder in _wasteAdders)
                    {
                        wasteAdder.WasteAdded -= OnWasteAdded;
                    }

                    _wasteAdders = null;
                }

                if (_printerMaintenanceState != null)
                {
                    _printerMaintenanceState.PropertyChanged -= OnPrinterMaintenancePropertyChanged;
                    _printerMaintenanceState = null;
                }

                if (_printer != null)
                {
                    _printer.RemoveFromPrinterClients(this);
                    _printer = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
