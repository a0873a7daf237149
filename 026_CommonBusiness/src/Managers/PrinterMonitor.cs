/*
 * Watches a printer's hardware readings and turns them into raised or cleared alerts. It also
 * schedules maintenance alerts and keeps persisted usage counters up to date. Property-change
 * events from heaters, reservoirs, doors, fans, press/vac and the printer itself are routed by
 * sender type to per-part checks, which compare readings with limits read from the parameter
 * manager. Printer client callbacks are queued on a ManagerExecuter and handled later by matching
 * On... methods. Three timers drive the periodic work: a one-second vacuum log, a one-minute
 * weight log, and a 180-second counter pass that waits for Hasp initialization and holds the
 * shared Hasp lock. A separate injected alert timer reschedules maintenance alerts and runs the
 * minute-gated status checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Common.Business.Helpers;
using Common.Business.Helpers.Interfaces;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Providers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Managers.Operation;
using Common.Business.Interfaces.Models;
using Common.Business.ManagersArgs;
using Common.Business.Models;
using Common.DataAccess;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Models;
using Common.UniLogger;
using Common.UniLogger.Logging;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Managers.Operation;

namespace Common.Business.Managers
{
	public partial class PrinterMonitor : ManagerBase, IPrinterMonitor, IPrinterClient, IPrinterStatusClient
	{
		// ================================================Constants======================================
		const float PumpSpeedMonitorLimit = 0.6f;
		/// <summary>
		/// Queue indices for the ManagerExecuter. NumOfQueues is the count passed to its
		/// constructor, so any new queue must be declared before it.
		/// </summary>
		enum ManagerQueues
		{
			GeneralMessageQueue,
			NumOfQueues
		}

		// ================================================Fields======================================
		private readonly IOperationFactory _operationFactory;
		// Managers
		private readonly IParameterManager _parameterManager;
		private readonly IMaintenanceDataManager _maintenanceDataManager;
		/// <summary>
		/// One entry per scheduled maintenance alert: its code, its repeat interval and the next
		/// time it should fire. ScheduleAlerts reads the entries, and OnScheduledAlertTimer
		/// replaces each fired entry with a rescheduled copy.
		/// </summary>
		private readonly IList<Tuple<uint /*errorCode*/, TimeSpan /*duration*/, DateTime /*nextScheduledTime*/>> _scheduledAlerts;
		/// <summary>
		/// Holds at most one record per alert code, because AddMaintenanceInfoRecord removes any
		/// existing record for the code before adding. CurrentMaintenanceInfo exposes it as a new
		/// array.
		/// </summary>
		private readonly IList<IMaintenanceInfo> _maintenanceInfoList;
		private readonly IMaterialManager _materialManager;
		private readonly IWetWasteManager _wetWasteManager;

		private readonly IMachineConfiguration _machineConfiguration;

		private readonly IPrinter _printer;
		private readonly IHaspDataStorageHelper _haspDataStorageApi;
		private readonly IStateMachine _stateMachine;

		private readonly int _numHeads;
		private readonly int _numOfMaterialPumps;
		/// <summary>
		/// Counter id tables taken from the machine configuration. The two filter tables are
		/// indexed by active cartridge number. The other tables are indexed by channel, head or
		/// pump index.
		/// </summary>
		private readonly CounterIDs[] _materialFilterWeightCounters;
		private readonly CounterIDs[] _materialFiltersOnTimeCounters;
		private readonly CounterIDs[] _weightPrintedChannelsCounters;
		private readonly CounterIDs[] _materialPhWeightChannelsCounters;
		private readonly CounterIDs[] _printingHeadOnTimeCounters;
		private readonly CounterIDs[] _printingHeadPrintTimeCounters;
		private readonly CounterIDs[] _materialPumpWorkTimeCounters;

		/// <summary>
		/// ReadPrintheadData sets this flag, and it is cleared when the reply for the last head
		/// slot is handled. OnUpdatePrintHeadInfo ignores replies while it is false.
		/// </summary>
		private bool _isUpdatingPhInfo;
		/// <summary>
		/// Printer on-time captured by UpdateOnTime. It stays zero until that callback runs, and it
		/// is the base for the press/vac elapsed-time checks.
		/// </summary>
		private TimeSpan _systemOnTime;
		/// <summary>
		/// Makes the first alert-timer tick start the end-of-print counter pass, and only that
		/// tick.
		/// </summary>
		private bool _runOnce;
		/// <summary>
		/// Starts at DateTime's default value, so the first fan event always passes the 30-second
		/// gate in ProcessFanOnTime.
		/// </summary>
		private DateTime _lastFanUpdate;
		private readonly TimeSpan _fanUpdatePeriod;
		/// <summary>
		/// Time of the last minute-gated status check in OnScheduledAlertTimer.
		/// </summary>
		private DateTime _statusStartTime;
		private readonly IErrorManager _errorManager;
		/// <summary>
		/// A single throttle shared by the block heater, preheater and printhead low/high notes
		/// across all channels. An in-range reading from any of those heaters resets it to zero.
		/// </summary>
		private uint _reduceEventCallsCounter;
		private readonly SaferTimer _scheduledCountersTimer;
		private readonly SaferTimer _oneSecondTimer;
		private readonly SaferTimer _oneMinuteTimer;
		/// <summary>
		/// Used with _idleTimeStart by OnUpdatePrinterStatus to measure time spent Idle. An
		/// _idleTimeStart of DateTime.MinValue means no Idle start has been recorded.
		/// </summary>
		private PrinterStatus _lastPrinterStatus;
		private DateTime _idleTimeStart;
		/// <summary>
		/// Set to the construction time. UpdateDowntime subtracts the Downtime counter's
		/// LastUpdatedTime, which SetDowntime stamped at dispose. _isUpdateDownTimeCounter makes
		/// that subtraction succeed only once.
		/// </summary>
		private DateTime _lastDowntime;
		private bool _isUpdateDownTimeCounter;
		/// <summary>
		/// Set when Hasp storage reports InitCompleted. Until then, every counter tick returns
		/// without touching any counter.
		/// </summary>
		private bool _isHaspFileInitialized;
		/// <summary>
		/// Idle seconds last computed. It is written to the IdleTime counter each tick and zeroed
		/// when the printer leaves Idle.
		/// </summary>
		private int _lastIdleCounter;
		/// <summary>
		/// Period of the counter timer in seconds. Many counters add exactly this value per tick
		/// instead of measuring elapsed time, so changing it changes how fast those counters grow.
		/// </summary>
		private int _SCHEDULED_COUNTER_INTERVAL_SEC = 180;

		/// <summary>
		/// Per-channel material consumption. OnWeightChanged accumulates into it and
		/// UpdateMaterialUsageCounters drains it into counters. Both sides lock
		/// MaterialConsumptionLock.
		/// </summary>
		private readonly float[] _usedMaterialList;
		/// <summary>
		/// Last print time in seconds that PrintPHCounterPrintingTime logged for each head index.
		/// </summary>
		int[] _printTimePhLastSec;
		/// <summary>
		/// Last UV firmware readings in milliseconds, plus the sub-second remainders carried
		/// between ticks. The carried remainders let the second-based counters keep leftover
		/// milliseconds across ticks.
		/// </summary>
		int _uvWorkTimeLastMsec;
		int _uvDoseLastMsec;
		int _uvWorkTimeReminderMsec;
		int _uvDoseReminderMsec;
		/// <summary>
		/// Last firmware pump counter and carried millisecond remainder for each buffer index. The
		/// material pump and waste pump updates share these arrays, which are created on first use
		/// with the buffer's length.
		/// </summary>
		uint[] _pumpsCountersPrevFWValue;
		int[] _pumpsCountersReminderMsec;
		/// <summary>
		/// Snapshot of pump speeds. It stays empty until the first PumpSpeeds change fills it.
		/// </summary>
		IList<int> _prevPumpSpeeds;
		/// <summary>
		/// Air pressure at the last log line. Starts at zero, so the first reading above 1 psi is
		/// logged.
		/// </summary>
		private float prevAirPressurePsi;
		/// <summary>
		/// The parser turns raw theta encoder error words into travel fragments. The analyzer
		/// judges those fragments for each travel.
		/// </summary>
		private TravelFragmentAnalyzer _encoderEventAnalyzer;
		private EncoderEventParser _encoderEventParser;
		/// <summary>
		/// Path whose presence CheckGeoCalibrationFileFromGc turns into the
		/// IsGeoCalibFileExistError alert.
		/// </summary>
		private readonly string _zalneVikFilePath;

		/// <summary>
		/// Latest press/vac readings, filled one field at a time from PressVac property changes and
		/// read by the one-second vacuum log.
		/// </summary>
		private VacuumPressureMeasurement _pressureVacuum;

		struct VacuumPressureMeasurement
		{
			public float VacuumLevelIH2O;
			public float PressurePsi;
			public float PumpSpeed;
		}

		/// <summary>
		/// _haspLock is passed in by the caller and held for the whole counter pass, so other
		/// holders of the same object wait for it.
		/// </summary>
		private readonly ManagerExecuter _managerExecuter;
		private readonly string _registeredClassName;
		private readonly object _haspLock;

		/// <summary>
		/// Selects which thresholds and alert tables ProcessHeaterPropertyChange uses.
		/// </summary>
		enum HeaterType
		{
			Preheater = 0,
			Blockheater = 1,
			Printhead = 2,
			Environment = 3
		}

		/// <summary>
		/// Result of CompareValue: below the lower limit, above the upper limit, or neither.
		/// </summary>
		enum Warning
		{
			None = 0,
			High,
			Low
		}

		// ================================================Construction======================================
		public PrinterMonitor(
			IOperationFactory operationFactory,
			IPrinter printer,
			IParameterManager parameterManager,
			IMaintenanceDataManager maintenanceDataManager,
			ITimer alertTimer,
			IErrorHandler errorHandler,
			IWasteChannelVolumeMonitor wasteChannelVolumeMonitor,
			IMaterialManager materialManager,
			IWetWasteManager wetWasteManager,
			IErrorManager errorManager,
			IHaspDataStorageHelper haspDataStorageApi,
			IAlertManager alertManager,
			IMachineConfiguration machineConfiguration,
			IStateMachine stateMachine,
			object haspLock,
			double monitorMs = 1 * 60 * 1000)
			: base(errorHandler)
		{
			if (operationFactory == null)
				throw new ArgumentNullException(nameof(operationFactory));
			if (printer == null)
				throw new ArgumentNullException(nameof(printer));
			if (parameterManager == null)
				throw new ArgumentNullException(nameof(parameterManager));
			if (maintenanceDataManager == null)
				throw new ArgumentNullException(nameof(maintenanceDataManager));
			if (alertTimer == null)
				throw new ArgumentNullException(nameof(alertTimer));
			if (wasteChannelVolumeMonitor == null)
				throw new ArgumentNullException(nameof(wasteChannelVolumeMonitor));
			if (materialManager == null)
				throw new ArgumentNullException(nameof(materialManager));
			if (wetWasteManager == null)
				throw new ArgumentNullException(nameof(wetWasteManager));
			// monitorMs is the alert timer period in milliseconds. Values below 1000 are rejected,
			// and the default is one minute.
			if (monitorMs < 1000)
				throw new ArgumentOutOfRangeException(nameof(monitorMs));
			if (errorManager == null)
				throw new ArgumentNullException(nameof(errorManager));
			if (alertManager == null)
				throw new ArgumentNullException(nameof(alertManager));
			if (machineConfiguration == null)
				throw new ArgumentNullException(nameof(machineConfiguration));
			if (stateMachine == null)
				throw new ArgumentNullException(nameof(stateMachine));

			_operationFactory = operationFactory;
			_printer = printer;
			_parameterManager = parameterManager;
			_haspDataStorageApi = haspDataStorageApi;
			_machineConfiguration = machineConfiguration;
			// Event subscriptions are made before any timer starts. Dispose removes the Hasp and
			// maintenance-data subscriptions.
			_haspDataStorageApi.PropertyChanged += OnHaspPropertyChanged;
			_maintenanceDataManager = maintenanceDataManager;
			_stateMachine = stateMachine;
			_maintenanceDataManager.MaintenanceDataUpdate += OnMaintenanceDataChanged;
			_haspLock = haspLock;
			alertManager.ClearAlertsDone += OnClearAlertsDone;

			_materialManager = materialManager;
			_materialManager.MaterialWeightChanged += OnWeightChanged;

			_wetWasteManager = wetWasteManager;

			_scheduledAlerts = new List<Tuple<uint /*errorCode*/, TimeSpan /*duration*/, DateTime /*nextScheduledTime*/>>();
			_maintenanceInfoList = new List<IMaintenanceInfo>();
			// Fans add this period to the fans on-time record each time ProcessFanOnTime passes
			// its gate.
			_fanUpdatePeriod = TimeSpan.FromSeconds(30);

			// The injected timer drives maintenance scheduling and the minute-gated status checks
			// in OnScheduledAlertTimer.
			alertTimer.Elapsed += OnScheduledAlertTimer;
			alertTimer.Interval = monitorMs;

			_numHeads = _machineConfiguration.NumberOfHeads;
			_numOfMaterialPumps = _machineConfiguration.NumOfMaterialPumps;

			_weightPrintedChannelsCounters = _machineConfiguration.WeightPrintedChannelsCounters;
			_materialPhWeightChannelsCounters = _machineConfiguration.MaterialPhWeightChannelsCounters;
			_materialFilterWeightCounters = _machineConfiguration.MaterialFilterWeightCounters;
			_materialFiltersOnTimeCounters = _machineConfiguration.MaterialFiltersOnTimeCounters;
			_printingHeadOnTimeCounters = _machineConfiguration.PrintingHeadOnTimeCounters;
			_printingHeadPrintTimeCounters = _machineConfiguration.PrintingHeadPrintTimeCounters;
			_materialPumpWorkTimeCounters = _machineConfiguration.MaterialPumpWorkTimeCounters;

			_runOnce = true;
			_errorManager = errorManager;

			// The schedule is loaded before the alert timer starts, so the first tick already sees
			// every entry.
			LoadScheduledAlerts();
			alertTimer.Start();

			_statusStartTime = DateTime.Now;

			_reduceEventCallsCounter = 0;

			// The analyzer is built from three parameter values read once here, so later parameter
			// edits don't reach it. The callback raises ThetaEncoderPulseError when the analyzer
			// decides that a travel shows an encoder fault.
			_encoderEventAnalyzer = new TravelFragmentAnalyzer(
									(uint)_parameterManager.GetIntegerValue(ParameterIDs.ThetaEncoderMinPulsesWindow),
									(uint)_parameterManager.GetIntegerValue(ParameterIDs.ThetaEncoderMinPulsesHit),
									(uint)_parameterManager.GetIntegerValue(ParameterIDs.MaxEncoderElementAlertsCount),
									() =>
									{
									    RaiseErrorEvent(CycloneErrorsAlerts.ThetaEncoderPulseError);
									}
									);

			_encoderEventParser = new EncoderEventParser();

			// Timers start inside the constructor, so their handlers can run before construction
			// returns.
			_oneSecondTimer = new SaferTimer()
			{
				Interval = TimeSpan.FromSeconds(1).TotalMilliseconds
			};
			_oneSecondTimer.Elapsed += OneSecondSampleTimer_Elapsed;
			_oneSecondTimer.Start();

			_oneMinuteTimer = new SaferTimer()
			{
				Interval = TimeSpan.FromMinutes(1).TotalMilliseconds
			};
			_oneMinuteTimer.Elapsed += OneMinuteSampleTimer_Elapsed;
			_oneMinuteTimer.Start();

			// Counter pass every 180 seconds. Its handler returns at once until Hasp
			// initialization completes.
			_scheduledCountersTimer = new SaferTimer()
			{
				Interval = _SCHEDULED_COUNTER_INTERVAL_SEC*1000
			};
			_scheduledCountersTimer.Elapsed += ScheduledCountersTimerElapsed;
			_scheduledCountersTimer.Start();

			// The monitor starts as if the printer were off, with no idle start recorded. Downtime
			// is pending for the first counter pass.
			_lastPrinterStatus = PrinterStatus.PrinterOff;
			_idleTimeStart = DateTime.MinValue;
			_lastIdleCounter = 0;
			_lastDowntime = DateTime.Now;
			_isUpdateDownTimeCounter = true;

			// All three entries start at the current print time, so PrintPHCounterPrintingTime
			// logs nothing for a head until print time moves. The array has room for head indices
			// 0 to 2.
			int nowSec = (int)_printer.PrintTime.TotalSeconds;
			_printTimePhLastSec = new int[] { nowSec, nowSec, nowSec };

			_isHaspFileInitialized = false;

			// One consumption accumulator per material channel.
			_usedMaterialList = new float[_materialManager.ChannelCount];

			_zalneVikFilePath = Path.Combine(PlatformSettings.DataFolderPath, _parameterManager.GetStringValue(ParameterIDs.GeoCalibZalneVikFileName));

			_prevPumpSpeeds = new List<int>();
			prevAirPressurePsi = 0;
			_pressureVacuum = new VacuumPressureMeasurement();
			// Startup dump of log categories, all counters and the Hasp-backed parameters.
			PrintUnifiedLoggingCategories();
			PrintAllCounters();
			PrintParameters();

			_registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;

			// The executer uses the class's full name, the same name the printer client lists see.
			_managerExecuter = new ManagerExecuter((int) ManagerQueues.NumOfQueues, _registeredClassName);

			// Startup warnings are set from stored parameters without waiting for the first timer
			// tick.
			SetInitialPrinterSetupWizardNeededWarningIfNeeded();
			UpdateHowCompleteWarning();
			UpdatePreheaterFlushingIsRequiredWarning();
		}
		public string PrinterStatusClientName => _registeredClassName;

		public string PrinterClientName => _registeredClassName;

		/// <summary>
		/// Must be called for the Update... overrides to receive printer callbacks.
		/// UnRegisterNotifications and Dispose remove this object from the client lists.
		/// </summary>
		public void RegisterToPrinter()
		{
			_printer.RegisterToPrinterClients(this);
			_printer.RegisterToPrinterStatusClients(this);
		}

		private void OneSecondSampleTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			VacuumMonitor();
		}

		private void OneMinuteSampleTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			LoadCellWeightMonitor();
		}

		/// <summary>
		/// Logs each cartridge's CalculatedWeightMg divided by 1000 (milligrams to grams),
		/// tab-separated, then the wet-waste weight.
		/// </summary>
		private void LoadCellWeightMonitor()
		{
			int numberOfMaterialCartridges = _materialManager.CartridgeCount;
			string[] strings = new string[numberOfMaterialCartridges];

			for (int i = 0; i < numberOfMaterialCartridges; i++)
			{
				ICartridgeInfo material = _materialManager.GetMaterialForCartridge(i).CartridgeInfo;
				strings[i] = $"{i} = {material.CalculatedWeightMg / 1000}";
			}
			UnifiedLogger.Log($"Material weight gr {numberOfMaterialCartridges}");
			UnifiedLogger.Log(string.Join("\t", strings));
			UnifiedLogger.Log($"Waste weight gr:\t{_wetWasteManager.WetWasteWeight}");
		}

		public IMaintenanceInfo[] CurrentMaintenanceInfo => _maintenanceInfoList.ToArray();

		/// <summary>
		/// Subscribes to the parts while holding the printer's UpdateLock. Cartridges are not
		/// subscribed here; OnUpdateIsMaterialsCabinetInitialized does that. The call ends by
		/// checking the doors once, so door alerts match the current state without waiting for a
		/// change.
		/// </summary>
		public void RegisterNotifications()
		{
			Logger.Log(LogLevel.Cyclone, $"_printer.Printheads count = {_printer.Printheads.Count}");
			lock (_printer.UpdateLock)
			{
				foreach (IPrinthead printhead in _printer.Printheads)
				{
					printhead.Heater.PropertyChanged += OnPrintheadPropertyChanged;
					printhead.MaterialReservoirStatus.PropertyChanged += OnPrintheadPropertyChanged;
					Logger.Log(LogLevel.Cyclone, "RegisterNotifications printhead");
				}

				foreach (IChannelHeater blockheater in _printer.BlockHeaters)
				{
					blockheater.PropertyChanged += OnBlockheaterPropertyChanged;
				}

				foreach (IEnvironment environment in _printer.Environments)
				{
					environment.PropertyChanged += OnPrinterStatusPropertyChanged;
				}

				foreach (IFan fan in _printer.Fans)
				{
					fan.PropertyChanged += OnPrinterStatusPropertyChanged;
				}

				_printer.Maintenance.PropertyChanged += OnPrinterStatusPropertyChanged;
				_printer.Preheater.PropertyChanged += OnPrinterStatusPropertyChanged;
				_printer.Safety.PropertyChanged += OnPrinterStatusPropertyChanged;
				_printer.PressVac.PropertyChanged += OnPrinterStatusPropertyChanged;
				_printer.PropertyChanged += OnPrinterStatusPropertyChanged;

				ProcessSafetyPropertyChange(_printer.Safety);
			}
		}

		/// <summary>
		/// Mirrors RegisterNotifications and also covers cartridges. It removes this object from
		/// both printer client lists as well, so no callbacks or property events arrive until both
		/// registrations are done again.
		/// </summary>
		private void UnRegisterNotifications()
		{
			Logger.Log(LogLevel.Cyclone, $"UnRegisterNotifications ");

			foreach (IPrinthead printhead in _printer.Printheads)
			{
				printhead.Heater.PropertyChanged -= OnPrintheadPropertyChanged;
				printhead.MaterialReservoirStatus.PropertyChanged -= OnPrintheadPropertyChanged;
			}

			foreach (IChannelHeater blockheater in _printer.BlockHeaters)
			{
				blockheater.PropertyChanged -= OnBlockheaterPropertyChanged;
			}

			foreach (IEnvironment environment in _printer.Environments)
			{
				environment.PropertyChanged -= OnPrinterStatusPropertyChanged;
			}

			if (_printer.MaterialsCabinet != null)
			{
				foreach (ICartridgeLevel cartridge in _printer.MaterialsCabinet)
				{
					cartridge.PropertyChanged -= OnPrinterStatusPropertyChanged;
				}
			}

			if (_printer.Fans != null)
			{
				foreach (IFan fan in _printer.Fans)
				{
					fan.PropertyChanged -= OnPrinterStatusPropertyChanged;
				}
			}

			_printer.Maintenance.PropertyChanged -= OnPrinterStatusPropertyChanged;
			_printer.Preheater.PropertyChanged -= OnPrinterStatusPropertyChanged;
			_printer.Safety.PropertyChanged -= OnPrinterStatusPropertyChanged;
			_printer.PressVac.PropertyChanged -= OnPrinterStatusPropertyChanged;
			_printer.PropertyChanged -= OnPrinterStatusPropertyChanged;

			_printer.RemoveFromPrinterClients(this);
			_printer.RemoveFromPrinterStatusClients(this);
		}

		/// <summary>
		/// Reads every Alert-category parameter as an integer parameter and builds schedule entries
		/// from them. It then runs ScheduleAlerts once, so alerts already overdue are raised at
		/// startup. A null parameter array leaves the schedule empty.
		/// </summary>
		private void LoadScheduledAlerts()
		{
			IParameter[] parameters = _parameterManager.GetParameters(Category.Alert, false);
			if (parameters != null)
			{
				foreach (IParameter parameter in parameters)
				{
					LoadAlert(parameter as IIntegerParameter);
				}

				ScheduleAlerts();
			}
		}

		/// <summary>
		/// Only Hours units are accepted. Any other unit throws, and since this runs from the
		/// constructor, construction fails.
		/// </summary>
		private void LoadAlert(IIntegerParameter alertParameter)
		{
			TimeSpan duration;
			switch (alertParameter.Units)
			{
				case Units.Hours:
					{
						duration = TimeSpan.FromHours(alertParameter.Value);
						break;
					}
				default:
					{
						throw new ArgumentOutOfRangeException(nameof(alertParameter));
					}
			}

			uint code = CycloneErrorsAlerts.Unscheduled.Code;
			if (code == CycloneErrorsAlerts.Unscheduled.Code)
			{
				return; //unscheduled alert isn't loaded to alertManager
			}

			// The next fire time is the end of the last completed run plus the interval, or now
			// plus the interval when no completed run exists.
			IMaintenanceData record = GetMaintenanceDataRecord(code);
			DateTime nextScheduledTime = GetNextRuntime(record, duration);
			_scheduledAlerts.Add(new Tuple<uint, TimeSpan, DateTime>(code, duration, nextScheduledTime));

			Logger.Log(LogLevel.Info, $"Alert {code} scheduled to fire on {nextScheduledTime}");

			// The entry stays scheduled even when no sequence is assigned. Only the maintenance
			// info record is skipped.
			string sequenceToRun = GetSequenceToRun(code);
			if (sequenceToRun == null)
			{
				Logger.Log(LogLevel.Info, $"Cannot schedule alert {code}. No sequence has been assigned.");
				return;
			}

			AddMaintenanceInfoRecord(code, sequenceToRun, record, nextScheduledTime);
		}

		/// <summary>
		/// Runs on each alert-timer tick. Alerts just raised are rescheduled from their latest
		/// completed record. Without a newer completion the recomputed time stays in the past, but
		/// ScheduleAlerts skips an alert while it is still current in the error manager.
		/// </summary>
		private void OnScheduledAlertTimer(object sender, ElapsedEventArgs e)
		{
			List<uint> alerts = ScheduleAlerts();
			foreach (uint alert in alerts)
			{
				Tuple<uint, TimeSpan, DateTime> existingAlert = _scheduledAlerts.FirstOrDefault(i => i.Item1 == alert);
				if (existingAlert != null)
				{
					IMaintenanceData record = GetMaintenanceDataRecord(alert);
					DateTime nextScheduledTime = GetNextRuntime(record, existingAlert.Item2);

					Tuple<uint, TimeSpan, DateTime> newAlert = new Tuple<uint, TimeSpan, DateTime>(alert, existingAlert.Item2, nextScheduledTime);
					// Tuples are immutable, so the entry is replaced instead of edited. The loop
					// walks the returned code list rather than _scheduledAlerts, which makes
					// changing the list inside it allowed.
					_scheduledAlerts.Remove(existingAlert);
					_scheduledAlerts.Add(newAlert);

					Logger.Log(LogLevel.Info, $"Alert {alert} scheduled to fire on {newAlert.Item3}");

					string sequenceToRun = GetSequenceToRun(alert);
					if (sequenceToRun == null)
					{
						Logger.Log(LogLevel.Info, $"Cannot schedule maintenance {alert}. No sequence has been assigned.");
						continue;
					}

					AddMaintenanceInfoRecord(alert, sequenceToRun, record, nextScheduledTime);
				}
			}

			// Status checks run at most once per 60 seconds, however short the timer interval is.
			// With a 10-second interval, for example, they run on about every sixth tick.
			if (DateTime.Now - _statusStartTime >= TimeSpan.FromSeconds(60))
			{
				CheckGeoCalibrationFileFromGc();
				UpdateWiperCalibrationWarning();
				UpdateHowCompleteWarning();
				UpdateHeadsReplacementMaskWarning();
				UpdateHeadsReplacementCompleteWarning();
				UpdateTotalPrinterTimes();
				_statusStartTime = DateTime.Now;
			}

			// First tick only. End-of-print counters are computed on a thread-pool task so the
			// timer handler doesn't wait for them. The pass is skipped, never to be retried, while
			// the bootloader is running, so no messages reach the printer.
			if (_runOnce)
			{
				_runOnce = false;
				if (_printer.RunningBootloader)
				{
					Logger.Log(LogLevel.Info, $"RunningBootloader is true. Prevent to send massages to printer.");
				}
				else
				{
					Task.Run(() =>
					{
						UpdateEndOfPrintjobCounters();
					});
				}
			}
		}

		/// <summary>
		/// A nonzero parameter raises the head replacement warning and zero clears it. The check
		/// runs again on every minute-gated pass.
		/// </summary>
		private void UpdateHeadsReplacementMaskWarning()
		{
			int headsReplacementNeeded = _parameterManager.GetIntegerValue(ParameterIDs.OperationHeadsReplacementMaskWarning);
			if (headsReplacementNeeded != 0)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.HeadsReplaceNeededWarning);
			}
			else
			{
				ClearAlert(CycloneErrorsAlerts.HeadsReplaceNeededWarning);
			}
		}

		/// <summary>
		/// The warning's state follows only the existence of the file on disk.
		/// </summary>
		private void CheckGeoCalibrationFileFromGc()
		{
			if (File.Exists(_zalneVikFilePath))
			{
				RaiseErrorEvent(CycloneErrorsAlerts.IsGeoCalibFileExistError);
			}
			else
			{
				ClearAlert(CycloneErrorsAlerts.IsGeoCalibFileExistError);
			}
		}

		/// <summary>
		/// The complete warning is shown only at Step2 of the stored heads replacement step. Every
		/// other step clears it.
		/// </summary>
		private void UpdateHeadsReplacementCompleteWarning()
		{
			HRWStep hrwStep = (HRWStep)_parameterManager.GetIntegerValue(ParameterIDs.OperationHeadsReplacementCompleteStep);
			if (hrwStep == HRWStep.Step2)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.HeadsReplaceCompleteWarning);
			}
			else
			{
				ClearAlert(CycloneErrorsAlerts.HeadsReplaceCompleteWarning);
			}
		}

		/// <summary>
		/// Raises each entry whose next time is now or earlier, unless the error manager already
		/// lists that code as current. It returns the raised codes so the caller reschedules only
		/// those. Example: next time 5 s ago gives (now − next) = 5 ≥ 0, so the alert is raised;
		/// next time 5 s ahead gives −5 and nothing happens.
		/// </summary>
		private List<uint> ScheduleAlerts()
		{
			DateTime now = DateTime.Now;
			List<uint> alerts = new List<uint>();
			foreach (Tuple<uint, TimeSpan, DateTime> alert in _scheduledAlerts)
			{
				//Don't schedule if alert is already active
				if (_errorManager.GetCurrentAlerts.Any(a => a.Code == alert.Item1))
				{
				}
				// Deploy if need to deploy
				else if ((now - alert.Item3).TotalSeconds >= 0)
				{
					RaiseErrorEvent(alert.Item1);
					alerts.Add(alert.Item1);
				}
			}

			return alerts;
		}

		/// <summary>
		/// Latest maintenance record with Complete status for this alert code, or whatever the
		/// maintenance manager returns when none exists.
		/// </summary>
		private IMaintenanceData GetMaintenanceDataRecord(uint alert)
		{
			return _maintenanceDataManager.GetSequenceRecord(alert, MaintenanceDbStatus.Complete);
		}

		/// <summary>
		/// Example: a record ending at time T with a 500 h interval gives T + 500 h. With no record
		/// the count starts from now.
		/// </summary>
		private DateTime GetNextRuntime(IMaintenanceData lastRun, TimeSpan interval)
		{
			DateTime nextRuntime;
			if (lastRun != null)
			{
				nextRuntime = lastRun.EndDateTime + interval;
			}
			else
			{
				nextRuntime = DateTime.Now + interval;
			}

			return nextRuntime;
		}

		private void AddMaintenanceInfoRecord(uint alert, string sequenceName, IMaintenanceData record, DateTime nextScheduledTime)
		{
			// DateTime.MinValue and DateTime.MaxValue are refused and logged, leaving any existing
			// record in place.
			if (nextScheduledTime == DateTime.MinValue || nextScheduledTime == DateTime.MaxValue)
			{
				Logger.Log(LogLevel.Info, $"Failed to add alert {alert} to MaintenanceInfo list. " +
										  "The scheduled date is outside the allowable range.");
				return;
			}
			// The old record for the same alert is removed first, which keeps one record per code.
			ClearMaintenanceInfoRecord(alert);

			int duration = 0;
			DateTime lastRun = DateTime.Now;
			if (record != null)
			{
				// Duration is the last run's length in whole seconds: a run from 10:00:00 to
				// 10:12:30 gives 750. Without a record, the duration is 0 and the last run is
				// taken as now.
				duration = (int)(record.EndDateTime - record.StartDateTime).TotalSeconds;
				lastRun = record.StartDateTime;
			}
			_maintenanceInfoList.Add(new MaintenanceInfo(alert, sequenceName, lastRun, duration, nextScheduledTime));
		}

		/// <summary>
		/// Name of the first active sequence whose ScheduledAlert matches the code, or null when
		/// none does.
		/// </summary>
		private string GetSequenceToRun(uint alert)
		{
			IOperationSequenceConfiguration sequence = _operationFactory.ActiveSequences.FirstOrDefault(i => i.ScheduledAlert == alert);

			return sequence?.Name;
		}
		private void ClearMaintenanceInfoRecord(uint alert)
		{
			IMaintenanceInfo info = _maintenanceInfoList.FirstOrDefault(i => i.Alert == alert);
			if (info != null)
			{
				_maintenanceInfoList.Remove(info);
			}
		}

		/// <summary>
		/// Any newly added, completed scheduled maintenance clears its warning and its info record.
		/// After that, at most one branch runs. A modified record that completed or aborted re-runs
		/// the end-of-print counters on a task. An added completion for the press/vac tube, wiper,
		/// air filters or resin filter tube resets that part's usage record.
		/// </summary>
		private void OnMaintenanceDataChanged(object sender, MaintenanceDataEventArgs e)
		{
			if (e.MaintenanceData?.Action == MaintenanceDbAction.Add && e.MaintenanceData.Status == MaintenanceDbStatus.Complete &&
				e.MaintenanceData.Alert != CycloneErrorsAlerts.Unscheduled.Code)
			{
				_errorManager?.ClearWarningAlert(e.MaintenanceData.Alert);
				ClearMaintenanceInfoRecord(e.MaintenanceData.Alert);
			}

			if (e.MaintenanceData?.Action == MaintenanceDbAction.Modify && (e.MaintenanceData.Status == MaintenanceDbStatus.Complete || e.MaintenanceData.Status == MaintenanceDbStatus.Aborted))
			{
				Task.Run(() =>
				{
					UpdateEndOfPrintjobCounters();
				});
			}
			else if (e.MaintenanceData?.Action == MaintenanceDbAction.Add && e.MaintenanceData.Status == MaintenanceDbStatus.Complete &&
					 e.MaintenanceData.Alert == CycloneErrorsAlerts.ScheduledReplacePressVacPumpTube.Code)
			{
				_maintenanceDataManager.UpdatePressVacPumpTubeRecord(TimeSpan.FromHours(0));
			}
			else if (e.MaintenanceData?.Action == MaintenanceDbAction.Add && e.MaintenanceData.Status == MaintenanceDbStatus.Complete &&
					 e.MaintenanceData.Alert == CycloneErrorsAlerts.ScheduledReplaceWiper.Code)
			{
				// The wipe count is reset in the maintenance record and in the counter. The
				// counter is then written back and the wipe count requested from the printer
				// again.
				_maintenanceDataManager.UpdateNumWipesRecord(0);
				_parameterManager.SetCountersValue(CounterIDs.WiperNumOfWipes, 0);
				ICounter counter = _parameterManager.GetCounter(CounterIDs.WiperNumOfWipes);
				if (counter != null)
				{
					_parameterManager.SetCounters(new[] {counter}, false, false);
					ReadWiperData();
				}
			}
			else if (e.MaintenanceData?.Action == MaintenanceDbAction.Add && e.MaintenanceData.Status == MaintenanceDbStatus.Complete &&
					 e.MaintenanceData.Alert == CycloneErrorsAlerts.ScheduledReplaceAirFilters.Code)
			{
				_maintenanceDataManager.ResetFansOnTimeRecord();
			}
			else if (e.MaintenanceData?.Action == MaintenanceDbAction.Add && e.MaintenanceData.Status == MaintenanceDbStatus.Complete &&
					 e.MaintenanceData.Alert == CycloneErrorsAlerts.ScheduledReplaceResinFilterPumpTube.Code)
			{
				// Channel and head come from the record's JSON. Both are -1 when the record can't
				// be read as sequence data.
				GetSelectedChannelHeadFromSequence(e.MaintenanceData, out int selectedChannel, out int selectedHead);
				_maintenanceDataManager.ResetResinFilterTubeRecord(selectedChannel, _printer.PrintTime);
			}
		}

		// ========================================================================================
		private void OnPrintheadPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (sender is IChannelHeater chaannelheater)
			{
				switch (e.PropertyName)
				{
					case "CurrentTemperature":
						ProcessHeaterPropertyChange(HeaterType.Printhead, chaannelheater.CurrentTemperature, chaannelheater.Channel);
						break;
					case "AtTemperature":
						ProcessHeaterStatusChange(HeaterType.Printhead, chaannelheater.AtTemperature, chaannelheater.Channel);
						break;
				}
			}
			else if (sender is IChannelMaterialReservoirStatus)
			{
				switch (e.PropertyName)
				{
					case "Level":
						// A drop below the low-level limit raises the channel's alert; a level at
						// or above it clears the alert.
						IChannelMaterialReservoirStatus materialLevel = (IChannelMaterialReservoirStatus)sender;
						ProcessChannelMaterialPropertyChange(materialLevel.Level, materialLevel.Channel);
						break;
					// A change in the pump turn-on count resets the material manager's accumulator
					// for that channel.
					case "PumpTurnOnCounter":
						IChannelMaterialReservoirStatus materialPumpOn = (IChannelMaterialReservoirStatus)sender;
						ResetChannelMaterialAccumulator(materialPumpOn.Channel);
						break;
					case "PumpSpeedSps":
						IChannelMaterialReservoirStatus pump = (IChannelMaterialReservoirStatus)sender;
						PumpLevelSensorChanged(pump.Channel, pump);
						break;
				}
			}
			else if (sender is IMaterialReservoirStatus)
			{
				Logger.Log(LogLevel.Error, "IMaterialReservoirStatus but not IChannelMaterialReservoirStatus!");
			}
		}

		private void PrintMaterialLevel(int cartridge, int channel)
		{
			// Logs the load-cell reading and the calculated, net and IDT weights of one cartridge.
			ICartridgeInfo info = _materialManager.Materials[cartridge].CartridgeInfo;
			UnifiedLogger.Log(LogLevel.Info,
				$"Cartridge level {cartridge}: LoadCell = {info.LoadCellAtoD}, Weight (calc. from load cell) = {info.CalculatedWeightMg}, Net Weight = {info.NetWeightMg}, IDT weight = {info.WeightCounterMg}");
		}

		private void PumpLevelSensorChanged(int ch, IChannelMaterialReservoirStatus status)
		{
			// Logs only while the pump content is not "off", compared case-insensitively. The
			// active cartridge number must be 0 to 11 to log levels; any other value is only
			// reported as unreadable.
			if (status != null && status.PumpContent.ToLower() != "off")
			{
				if ((int)_materialManager.ActiveCartridge[ch] >= 0 && (int)_materialManager.ActiveCartridge[ch] <= 11)
					PrintMaterialLevel((int)_materialManager.ActiveCartridge[ch], ch);
				else
				{
					UnifiedLogger.Log($"ch {ch} cartridge {(int)_materialManager.ActiveCartridge[ch]} can't retrieve data");
				}
			}
		}


		/// <summary>
		/// Block heaters take the same two paths as printhead heaters but use the block thresholds
		/// and alert tables.
		/// </summary>
		private void OnBlockheaterPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (sender is IChannelHeater blockheater)
			{
				switch (e.PropertyName)
				{
					case "CurrentTemperature":
						ProcessHeaterPropertyChange(HeaterType.Blockheater, blockheater.CurrentTemperature, blockheater.Channel);
						break;
					case "AtTemperature":
						ProcessHeaterStatusChange(HeaterType.Blockheater, blockheater.AtTemperature, blockheater.Channel);
						break;
				}
			}
		}

		/// <summary>
		/// Hands each printer part's property change to the check for that part.
		/// </summary>
		private void OnPrinterStatusPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Type checks run in order and stop at the first match, so a sender that implements
			// several interfaces is handled only by the first matching branch. Any IHeater here is
			// treated as the preheater, with no channel.
			if (sender is IHeater heater)
			{
				if (e.PropertyName == "CurrentTemperature")
					ProcessHeaterPropertyChange(HeaterType.Preheater, heater.CurrentTemperature);
			}
			else if (sender is IEnvironment environment)
			{
				if (e.PropertyName == "CurrentTemperature")
					ProcessHeaterPropertyChange(HeaterType.Environment, environment.CurrentTemperature, environment.Id);
			}
			else if (sender is IFan)
			{
				// Any fan property change counts; ProcessFanOnTime limits how often it does work.
				ProcessFanOnTime();
			}
			else if (sender is ICartridgeLevel cartridge)
			{
				ProcessCartridgePropertyChange(cartridge);
			}
			else if (sender is IMaintenance maintenance)
			{
				if (e.PropertyName == "PumpSpeeds")
					PrintPumpSpeedChanged(maintenance);
				else
					ProcessMaintenancePropertyChange(maintenance);
			}
			else if (sender is ISafety safety)
			{
				if (e.PropertyName == "Doors")
					ProcessSafetyPropertyChange(safety);
			}
			else if (sender is IPressVac pressVac)
			{
				switch (e.PropertyName)
				{
					// Level and pump speed are only stored. A pressure change is the only reading
					// that triggers logging.
					case "CurrentLevel":
						_pressureVacuum.VacuumLevelIH2O = pressVac.CurrentLevel;
						break;
					case "CurrentPressurePsi":
						_pressureVacuum.PressurePsi = pressVac.CurrentPressurePsi;
						ProcessAirPressureChange(_pressureVacuum);
						break;
					case "PumpRps":
						_pressureVacuum.PumpSpeed = pressVac.PumpRps;
						break;
				}
			}
			else if (sender is IPrinter printer)
			{
				// The encoder error buffer goes to the encoder analysis. Every other printer
				// property goes to the generic check.
				if (e.PropertyName == "ThetaEncoderErrorBuffer")
					ProcessThetaEncoderErrorBufferPropertyChange(printer.ThetaEncoderErrorBuffer);
				else
					ProcessPrinterPropertyChange(printer, e.PropertyName);
			}
		}

		/// <summary>
		/// channel indexes the per-channel alert tables and defaults to -1 for the preheater, which
		/// uses single alerts. Thresholds are read again on every call, so parameter edits take
		/// effect at once.
		/// </summary>
		private void ProcessHeaterPropertyChange(HeaterType heater, float temperature, int channel = -1)
		{
			float lowerThreshold;
			float upperThreshold;
			Warning warning;
			switch (heater)
			{
				case HeaterType.Blockheater:
					const int NUM_OF_HEATER_REMINDERS_TO_TEST = 100;
					lowerThreshold = (float)_parameterManager.GetValue(ParameterIDs.HotMeltBlockTempLowerCutoff);
					upperThreshold = (float)_parameterManager.GetValue(ParameterIDs.HotMeltBlockTempUpperCutoff);
					warning = CompareValue(lowerThreshold, upperThreshold, temperature);
					switch (warning)
					{
						case Warning.Low:
							// Notes are raised when the shared counter mod 100 is 0 or 1. That
							// means the first two consecutive out-of-range readings, then readings
							// 100 and 101, 200 and 201, and so on.
							if (_reduceEventCallsCounter % NUM_OF_HEATER_REMINDERS_TO_TEST == 0 ||
								1 == _reduceEventCallsCounter % NUM_OF_HEATER_REMINDERS_TO_TEST)
							{
								RaiseErrorEvent(CycloneErrorsAlerts.BlockTemperatureLowNote[channel]);
							}

							_reduceEventCallsCounter++;
							break;
						case Warning.High:
							if (_reduceEventCallsCounter % NUM_OF_HEATER_REMINDERS_TO_TEST == 0 ||
								1 == _reduceEventCallsCounter % NUM_OF_HEATER_REMINDERS_TO_TEST)
							{
								RaiseErrorEvent(CycloneErrorsAlerts.BlockTemperatureHighNote[channel]);
							}

							_reduceEventCallsCounter++;
							break;
						case Warning.None:
							// Back in range clears both the low and high notes for the channel and
							// restarts the throttle.
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.BlockTemperatureLowNote[channel].Code);
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.BlockTemperatureHighNote[channel].Code);
							_reduceEventCallsCounter = 0;
							break;
					}

					break;
				case HeaterType.Preheater:
					lowerThreshold = (float)_parameterManager.GetValue(ParameterIDs.PreheaterTempLowerCutoff);
					upperThreshold = (float)_parameterManager.GetValue(ParameterIDs.PreheaterTempUpperCutoff);
					warning = CompareValue(lowerThreshold, upperThreshold, temperature);
					switch (warning)
					{
						case Warning.Low:
							// The preheater raises only on counts 0, 100, 200, and so on: one note
							// per hundred out-of-range readings.
							if (_reduceEventCallsCounter % 100 == 0)
							{
								RaiseErrorEvent(CycloneErrorsAlerts.PreheaterTemperatureLowNote);
							}

							_reduceEventCallsCounter++;
							break;
						case Warning.High:
							if (_reduceEventCallsCounter % 100 == 0)
							{
								RaiseErrorEvent(CycloneErrorsAlerts.PreheaterTemperatureHighNote);
							}
							_reduceEventCallsCounter++;
							break;
						case Warning.None:
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.PreheaterTemperatureLowNote.Code);
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.PreheaterTemperatureHighNote.Code);
							_reduceEventCallsCounter = 0;
							break;
					}

					break;
				case HeaterType.Printhead:
					lowerThreshold = (float)_parameterManager.GetValue(ParameterIDs.PhTempLowerCutoff);
					upperThreshold = (float)_parameterManager.GetValue(ParameterIDs.PhTempUpperCutoff);
					warning = CompareValue(lowerThreshold, upperThreshold, temperature);
					switch (warning)
					{
						case Warning.Low:
							// Printhead notes follow the same one-per-hundred rule, indexed by
							// channel.
							if (_reduceEventCallsCounter % 100 == 0)
							{
								RaiseErrorEvent(CycloneErrorsAlerts.PrintheadTemperatureLowNote[channel]);
							}

							_reduceEventCallsCounter++;
							break;
						case Warning.High:
							if (_reduceEventCallsCounter % 100 == 0)
							{
								RaiseErrorEvent(CycloneErrorsAlerts.PrintheadTemperatureHighNote[channel]);
							}

							_reduceEventCallsCounter++;
							break;
						case Warning.None:
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.PrintheadTemperatureLowNote[channel].Code);
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.PrintheadTemperatureHighNote[channel].Code);
							_reduceEventCallsCounter = 0;
							break;
					}

					break;
				case HeaterType.Environment:
					lowerThreshold = (float)_parameterManager.GetValue(ParameterIDs.EnvTempLowerCutoff);
					upperThreshold = (float)_parameterManager.GetValue(ParameterIDs.EnvTempUpperCutoff);
					warning = CompareValue(lowerThreshold, upperThreshold, temperature);
					switch (warning)
					{
						// Environment warnings are not throttled. Each out-of-range reading raises
						// again.
						case Warning.Low:
							RaiseErrorEvent(CycloneErrorsAlerts.EnvironmentTemperatureLowWarning);
							break;
						case Warning.High:
							RaiseErrorEvent(CycloneErrorsAlerts.EnvironmentTemperatureHighWarning);
							break;
						case Warning.None:
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.EnvironmentTemperatureLowWarning.Code);
							_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.EnvironmentTemperatureHighWarning.Code);
							break;
					}

					// Only environment sensor 1 is checked for ambient overheating. The error
					// fires when IsStateOlderThan, given the configured seconds and the Printing
					// state, returns true and the temperature is above the ambient cutoff.
					if (channel == 1)
					{
						TimeSpan maxTimeBetweenChecks = TimeSpan.FromSeconds((int)_parameterManager.GetValue(ParameterIDs.AmbientTemperatureMaxTimeBetweenChecks));
						float ambientTemperatureUpperCutoff = (float)_parameterManager.GetValue(ParameterIDs.AmbientTemperatureUpperCutoff);

						if (_stateMachine.LastUpdated.IsStateOlderThan(maxTimeBetweenChecks, ApplicationState.Printing) &&
							temperature > ambientTemperatureUpperCutoff)
						{
							RaiseErrorEvent(CycloneErrorsAlerts.AmbientTemperatureTooHighError);
						}
					}

					break;
			}
		}

		/// <summary>
		/// Reaching temperature clears the channel's out-of-range alert. Losing it raises that
		/// alert only while the printer is Printing. A call without a channel returns at once.
		/// </summary>
		private void ProcessHeaterStatusChange(HeaterType heater, bool status, int channel = -1)
		{
			if (channel == -1)
				return;

			if (status)
			{
				switch (heater)
				{
					case HeaterType.Blockheater:
						_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.BlockTemperatureOutOfRange[channel].Code);
						break;
					case HeaterType.Printhead:
						_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.PhTemperatureOutOfRange[channel].Code);
						break;
				}
			}

			// Leaves when the heater is at temperature or the printer isn't printing; only a
			// heater off temperature during printing goes on to raise.
			if (_printer.Status != PrinterStatus.Printing || status)
				return;

			switch (heater)
			{
				case HeaterType.Blockheater:
					RaiseErrorEvent(CycloneErrorsAlerts.BlockTemperatureOutOfRange[channel]);
					break;
				case HeaterType.Printhead:
					RaiseErrorEvent(CycloneErrorsAlerts.PhTemperatureOutOfRange[channel]);
					break;
			}
		}

		/// <summary>
		/// Raises when the level is strictly below the low-level parameter, which is cast to int.
		/// Example: with a limit of 20 and a level of 19.5, 20 − 19.5 = 0.5 &gt; 0, so the alert is
		/// raised; a level of exactly 20 clears it.
		/// </summary>
		private void ProcessChannelMaterialPropertyChange(float level, int channel)
		{
			int lowLevel = (int)_parameterManager.GetValue(ParameterIDs.HotMeltMaterialLowLevelAlert);

			if (lowLevel - level > 0)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.MaterialLevelLow[channel]);
			}
			else
			{
				_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.MaterialLevelLow[channel].Code);
			}
		}

		private void ResetChannelMaterialAccumulator(int channel)
		{
			Logger.Log(LogLevel.Cyclone, $"Chasing after the bug: Alert.Manager ResetChannelMaterialAccumulator({channel})");
			_materialManager.ResetChannelMaterialAccumulator(channel);
		}

		/// <summary>
		/// Feeds fragments to the analyzer in order and returns true at the first fragment that
		/// completes an error. A null or empty list returns false.
		/// </summary>
		bool ProcessThetaEncoderErrorFragmentList(List<TravelFragment> newFragments)
		{ 
			if (newFragments != null)
			{
				foreach (var fragment in newFragments)
				{
					if (_encoderEventAnalyzer.AddFragment(fragment))
					{
						Logger.Log(LogLevel.Info, "Deduced theta error from pulses " + fragment.Describe());
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Logs only when the pressure moved more than 1 psi from the last logged value. Example:
		/// with 30 logged, 30.8 is silent, while 31.2 logs and becomes the new base.
		/// </summary>
		private void ProcessAirPressureChange(VacuumPressureMeasurement currVacMeasurement)
		{
			if (Math.Abs(currVacMeasurement.PressurePsi - prevAirPressurePsi) > 1)
			{
				UnifiedLogger.Log($"Air pressure: {currVacMeasurement.PressurePsi} PSI");
				prevAirPressurePsi = currVacMeasurement.PressurePsi;
			}
		}

		/// <summary>
		/// Vacuum is logged every second only while the absolute pump speed is above 0.6 RPS.
		/// </summary>
		private void VacuumMonitor()
		{      
			if (Math.Abs(_pressureVacuum.PumpSpeed) > PumpSpeedMonitorLimit)
			{
				UnifiedLogger.Log($"Vacuum: level = {_pressureVacuum.VacuumLevelIH2O} inH2O, pumpSpeed = {_pressureVacuum.PumpSpeed:F} RPS");
			}
		}

		/// <summary>
		/// StartTravel and EndTravel wrap every call, even when the buffer is null or the printer
		/// isn't printing, so the analyzer's per-travel state always begins and ends. Each buffer
		/// word may complete fragments. Analysis stops at the first deduced error. FinishTravel
		/// flushes the parser's remaining data, which is analyzed only when no error has been found
		/// yet.
		/// </summary>
		private void ProcessThetaEncoderErrorBufferPropertyChange(ushort[] thetaEncoderErrorBuffer)
		{

			List<TravelFragment> newFragments;
			bool deducedErrorDetected = false;

			_encoderEventAnalyzer.StartTravel();
			if (thetaEncoderErrorBuffer != null && _printer.Status == PrinterStatus.Printing)
			{
				foreach (ushort val in thetaEncoderErrorBuffer)
				{
					newFragments = _encoderEventParser.AddData(val);
					if (newFragments.Count == 0)
					{
						continue;
					}

					if (deducedErrorDetected = ProcessThetaEncoderErrorFragmentList(newFragments))
					{
						break;
					}
				}

				// Finalize travel
				newFragments = _encoderEventParser.FinishTravel();
				if (!deducedErrorDetected)
					deducedErrorDetected = ProcessThetaEncoderErrorFragmentList(newFragments);

			}
			_encoderEventAnalyzer.EndTravel();
		}

		private void ProcessCartridgePropertyChange(ICartridgeLevel cartridge)
		{
		}

		private void ProcessMaintenancePropertyChange(IMaintenance maintenance)
		{
	    }

		/// <summary>
		/// The first call stores the speeds. Later calls log and update each index whose value
		/// changed, comparing over the new list's length.
		/// </summary>
		private void PrintPumpSpeedChanged(IMaintenance maintenance)
		{
			if (_prevPumpSpeeds.Count == 0)
			{
				foreach (var speed in maintenance.PumpSpeeds)
				{
					_prevPumpSpeeds.Add(speed);
				}
				UnifiedLogger.Log($"Pump speed updated first time");
			}
			else
			{
				for (int i = 0; i < maintenance.PumpSpeeds.Count; i++)
				{
					if (_prevPumpSpeeds[i] != maintenance.PumpSpeeds[i])
					{
						UnifiedLogger.Log($"Pump {i} speed change {_prevPumpSpeeds[i]} to {maintenance.PumpSpeeds[i]}");
						_prevPumpSpeeds[i] = maintenance.PumpSpeeds[i];
					}
				}
			}
		}


		/// <summary>
		/// Needs at least as many door flags as SafetyDoors has values; otherwise it logs and
		/// leaves the alerts as they are. Door 0 maps to LowerDoorOpen. Door 1 or door 2 open maps
		/// to BuildChamberDoorOpen, which clears only when both are closed.
		/// </summary>
		private void ProcessSafetyPropertyChange(ISafety safety)
		{
			if (safety?.Doors == null || Enum.GetValues(typeof(SafetyDoors)).Length > safety.Doors.Count)
			{
				Logger.Log(LogLevel.Error, "safety.Doors is NULL or number of values in SafetyDoors enum is greater than number of elements in safety.Doors array.");
				return;
			}
			if (safety.Doors[0])
			{
				RaiseErrorEvent(CycloneErrorsAlerts.LowerDoorOpen);
			}
			else
			{
				Logger.Log(LogLevel.Info, $"ClearWarningAlert for Material SafetyDoor: {CycloneErrorsAlerts.LowerDoorOpen.Code}");
				_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.LowerDoorOpen.Code);
			}

			if (safety.Doors[1] /*before IDT Front door*/|| safety.Doors[2] /*Front door side1*/)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.BuildChamberDoorOpen);
			}
			else
			{
				Logger.Log(LogLevel.Info, $"ClearWarningAlert for Front SafetyDoor: {CycloneErrorsAlerts.BuildChamberDoorOpen.Code}");
				_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.BuildChamberDoorOpen.Code);
			}
		}

		/// <summary>
		/// Does work at most once per 30 seconds. If any in-use fan has a duty cycle above 10, one
		/// period is added to the fans on-time record. With no fan in use, nothing is added.
		/// </summary>
		private void ProcessFanOnTime()
		{
			if (DateTime.Now - _lastFanUpdate > _fanUpdatePeriod)
			{
				_lastFanUpdate = DateTime.Now;

				List<IFan> fansInUse = _printer.Fans.Where(i => i.InUse).ToList();
				if (fansInUse.Any())
				{
					int maxDutyCycle = fansInUse.Max(i => i.DutyCycle);
					if (maxDutyCycle > 10)
					{
						UpdateAirFilterReplacement();
					}
				}
			}
		}

		/// <summary>
		/// Starts from the 30 seconds just added. When the returned record deserializes as
		/// FansOnTimeMaintenanceData, its total replaces that value.
		/// </summary>
		private void UpdateAirFilterReplacement()
		{
			TimeSpan airFilterUseTime = _fanUpdatePeriod;
			IMaintenanceData sequenceRecord = _maintenanceDataManager.UpdateFansOnTimeRecord(airFilterUseTime);
			if (sequenceRecord != null)
			{
				if (MaintenanceDataBase.FromJson(sequenceRecord) is FansOnTimeMaintenanceData sequenceData)
				{
					airFilterUseTime = sequenceData.FansOnTime;
				}
			}

			TestAirFilterCriteria(airFilterUseTime);
		}

		private void TestAirFilterCriteria(TimeSpan airFiltersUseTime)
		{
		}

		private void ProcessPrinterPropertyChange(IPrinterStatusMonitor printer, string propertyName)
		{
			// A power button press is reported as an alert each time the property changes; nothing
			// here clears it.
			if (propertyName == "PowerButtonPressed")
				RaiseErrorEvent(CycloneErrorsAlerts.PowerButtonPressed);
		}

		/// <summary>
		/// This callback and the other printer callbacks below aren't handled in the caller's call.
		/// Each is queued on the general queue with its handler and runs through the executer.
		/// </summary>
		public override void UpdateTravelDone(int travelId, float platterPosition)
		{
			ManagerArgsBase args = ManagerArgsBase.NoArgs;
			Action<ManagerArgsBase> callback = OnUpdateTravelDone;
			_managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, callback);
		}

		private void OnUpdateTravelDone(ManagerArgsBase args)
		{
			TestMaterialPrintedPerChannel();
		}

		/// <summary>
		/// Limits are strict by float.Epsilon, so a value equal to a limit counts as in range.
		/// Example: with limits 60 and 80, 59.5 gives Low, 80 gives None and 80.5 gives High.
		/// </summary>
		private Warning CompareValue(float lowerThreshold, float upperThreshold, float value)
		{
			if (lowerThreshold - value > float.Epsilon)
				return Warning.Low;

			if (value - upperThreshold > float.Epsilon)
				return Warning.High;

			return Warning.None;
		}

		/// <summary>
		/// Steps run in order, and ReadPrintheadData waits 10 ms per head. Both callers start this
		/// method on a thread-pool task.
		/// </summary>
		private void UpdateEndOfPrintjobCounters()
		{
			UpdateTotalPrinterTimes();
			ReadPrintheadData();
			ReadWiperData();
			UpdatePressVacCal();
			UpdatePhGeometricalCalibration();
			UpdateMaterialPrintedPerChannel();
		}

		public override void UpdateNumWipes()
		{
			ManagerArgsBase args = ManagerArgsBase.NoArgs;
			Action<ManagerArgsBase> callback = OnUpdateNumWipes;
			_managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, callback);
		}

		/// <summary>
		/// Stores the firmware wipe count, then works out print time since the last completed wiper
		/// replacement, or total print time when no readable record exists.
		/// </summary>
		private void OnUpdateNumWipes(ManagerArgsBase args)
		{
			uint numWipes = (uint)_printer.NumWipes;
			_maintenanceDataManager.UpdateNumWipesRecord(numWipes);
			TimeSpan printTime = _printer.PrintTime;
			IMaintenanceData sequenceRecord = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.ScheduledReplaceWiper.Code, MaintenanceDbStatus.Complete);
			if (sequenceRecord != null)
			{
				if (MaintenanceDataBase.FromJson(sequenceRecord) is ISequenceMaintenanceData sequenceData)
					printTime = (_printer.PrintTime - sequenceData.PrintTime);
			}

			NumWipesCriteria(printTime, numWipes);
		}

		/// <summary>
		/// Only stores the value. The press/vac checks read it later.
		/// </summary>
		public override void UpdateOnTime()
		{
			_systemOnTime = _printer.OnTime;
		}

		public override void UpdatePrinterStatus()
		{
			ManagerArgsBase args = new ManagerArgsBase();
			Action<ManagerArgsBase> callback = OnUpdatePrinterStatus;
			_managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, callback);
		}

		/// <summary>
		/// Entering FirmwareUpdate drops every notification. Each Idle notification restarts the
		/// idle timestamp. Leaving Idle logs the seconds spent idle and zeroes the idle counter; an
		/// idle start in the future keeps the previous value for the log.
		/// </summary>
		private void OnUpdatePrinterStatus(ManagerArgsBase args)
		{
			if (_printer != null && _printer.Status == PrinterStatus.FirmwareUpdate)
			{
				Logger.Log(LogLevel.Info, "Printer status is FirmwareUpdate in AlertManager");
				UnRegisterNotifications();
			}
			else if (_printer != null && _printer.Status == PrinterStatus.Idle)
			{
				_idleTimeStart = DateTime.Now;
				Logger.Log(LogLevel.Info, "Idle started.");
			}
			else
			{
				if (_lastPrinterStatus == PrinterStatus.Idle)
				{
					if (_idleTimeStart != DateTime.MinValue)
					{
						_lastIdleCounter = _idleTimeStart < DateTime.Now ? (int)(DateTime.Now - _idleTimeStart).TotalSeconds : _lastIdleCounter;
						{
							Logger.Log(LogLevel.Info, $"Idle finished. Total : {_lastIdleCounter} sec");
							_lastIdleCounter = 0;
						}
					}
				}
			}

			// Recorded after the checks above, so the next call compares against this status.
			if (_printer != null)
				_lastPrinterStatus = _printer.Status;
		}

		public override void UpdateIsMaterialsCabinetInitialized()
		{
			ManagerArgsBase args = ManagerArgsBase.NoArgs;
			Action<ManagerArgsBase> callback = OnUpdateIsMaterialsCabinetInitialized;
			_managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, callback);
		}

		/// <summary>
		/// Cartridges are subscribed only here. An exception while walking the cabinet is logged
		/// and ends the loop, leaving the cartridges already reached subscribed.
		/// </summary>
		private void OnUpdateIsMaterialsCabinetInitialized(ManagerArgsBase args)
		{
			try
			{
				foreach (ICartridgeLevel cartridge in _printer.MaterialsCabinet)
				{
					cartridge.PropertyChanged += OnPrinterStatusPropertyChanged;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LogLevel.Error, $"Exception thrown: {ex.Message})");
				Logger.Log(LogLevel.Error, $"Stack Trace: {ex.StackTrace})");
			}
		}

		private void UpdateTotalPrinterTimes()
		{
			_printer.UpdateUsage();
		}

		/// <summary>
		/// Requests info for each slot with a 10 ms pause between requests. Replies arrive as
		/// UpdatePrintHeadInfo callbacks and are handled only while the flag is set.
		/// </summary>
		private void ReadPrintheadData()
		{
			_isUpdatingPhInfo = true;
			for (int i = 0; i < _numHeads; i++)
			{
				_printer.PrintheadInfoRead(i);
				Task.Delay(10).Wait();
			}
		}

		public override void UpdatePrintHeadInfo(int slot)
		{
			ManagerArgsPrintHeadInfo args = new ManagerArgsPrintHeadInfo(slot);
			Action<ManagerArgsBase> callback = OnUpdatePrintHeadInfo;
			_managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, callback);
		}

		/// <summary>
		/// The flag is cleared when the reply for the last slot arrives, so later replies are
		/// ignored until the next ReadPrintheadData. Each slot holds an even and an odd head,
		/// numbered slot*2 and slot*2+1: slot 1 maps to heads 2 and 3.
		/// </summary>
		private void OnUpdatePrintHeadInfo(ManagerArgsBase args)
		{
			if (args is ManagerArgsPrintHeadInfo argsPrintHeadInfo)
			{
				int slot = argsPrintHeadInfo.Slot;

				if (!_isUpdatingPhInfo)
					return;

				if (slot == _numHeads - 1)
				{
					_isUpdatingPhInfo = false;
				}

				IPrintheadInfoResource printHeadInfo = _printer.GetPrintheadInfo(slot);
				if (printHeadInfo != null)
				{
					TestPrintheadRecalibrationCriteria(slot * 2, printHeadInfo.EvenHeadInfo.SecondsPrinting, printHeadInfo .EvenHeadInfo.MicrolitersPrinted);
					TestPrintheadRecalibrationCriteria(slot * 2 + 1, printHeadInfo.OddHeadInfo.SecondsPrinting, printHeadInfo.OddHeadInfo.MicrolitersPrinted);
				}
			}
			else
			{
				Logger.Log(LogLevel.Error, $"got arguments as {args.GetType()}");
			}
		}

		/// <summary>
		/// Printing seconds are converted to hours (36000 s becomes 10 h) and compared with the max
		/// use time. The volume check runs only when the time limit is not exceeded, so a head
		/// raises at most one of the two alerts per call.
		/// </summary>
		private void TestPrintheadRecalibrationCriteria(int printhead, uint secondsPrinting, uint microlitersPrinted)
		{
			int maxUseTime = (int)_parameterManager.GetValue(ParameterIDs.PrintheadMaxUseTime);
			int maxVolume = (int)_parameterManager.GetValue(ParameterIDs.PrintheadReservoirMaxContainerVolume);

			float maxUseTime_Sec = secondsPrinting / (float)3600;
			if (maxUseTime_Sec > maxUseTime)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.PrintheadExceedMaxUseTime[printhead]);
			}
			else if (microlitersPrinted > maxVolume)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.PrintheadExceedMaxVolume[printhead]);
			}
		}

		/// <summary>
		/// Asks the printer for the current wipe count.
		/// </summary>
		private void ReadWiperData()
		{
			_printer.GetCounter(CounterIDs.WiperNumOfWipes);
		}

		private void NumWipesCriteria(TimeSpan printTime, uint numWipes)
		{
		}

		/// <summary>
		/// Print time since the last completed roller replacement. Example: 1200 h total minus 700
		/// h stored in the record gives 500 h, compared with the interval parameter. Without a
		/// readable record, total print time is used.
		/// </summary>
		private void UpdateRollerBathAugerReplacement()
		{
			TimeSpan printTime = _printer.PrintTime;
			IMaintenanceData sequenceRecord = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.ScheduledReplaceRoller.Code, MaintenanceDbStatus.Complete);
			if (sequenceRecord != null)
			{
				if (MaintenanceDataBase.FromJson(sequenceRecord) is ISequenceMaintenanceData sequenceData)
					printTime = (_printer.PrintTime - sequenceData.PrintTime);
			}

			TestRollerAugerBathCriteria(printTime);
		}

		private void TestRollerAugerBathCriteria(TimeSpan printTime)
		{
			int rollerReplacementInterval = (int)_parameterManager.GetValue(ParameterIDs.ScheduledMaintenanceRollerReplacementIntervalHours);
			if (printTime.TotalHours > rollerReplacementInterval)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.ScheduledReplaceRoller);
			}
		}

		/// <summary>
		/// Same scheme as the roller, but based on stored system on-time. That stays zero until
		/// UpdateOnTime has run, which can make the difference negative.
		/// </summary>
		private void UpdatePressVacPumpTubeReplacement()
		{
			TimeSpan systemOnTime = _systemOnTime;
			IMaintenanceData sequenceRecord = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.ScheduledReplacePressVacPumpTube.Code, MaintenanceDbStatus.Complete);
			if (sequenceRecord != null)
			{
				if (MaintenanceDataBase.FromJson(sequenceRecord) is ISequenceMaintenanceData sequenceData)
					systemOnTime = _systemOnTime - sequenceData.SystemOnTime;
			}

			TestPressVacPumpTubeCriteria(systemOnTime);
		}

		private void TestPressVacPumpTubeCriteria(TimeSpan runTime)
		{
			// The interval parameter is in hours; the alert fires only when elapsed hours exceed
			// it.
			int pumpTubeReplacementInterval = (int) _parameterManager.GetValue(ParameterIDs.ScheduledMaintenancePressVacPumpTubeReplacementIntervalHours);

			if (runTime.TotalHours > pumpTubeReplacementInterval)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.ScheduledReplacePressVacPumpTube);
			}
		}

		/// <summary>
		/// On-time since the last completed press/vac calibration, compared with its interval in
		/// hours.
		/// </summary>
		private void UpdatePressVacCal()
		{
			TimeSpan systemOnTime = _systemOnTime;
			IMaintenanceData sequenceRecord = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.ScheduledCalibratePressVac.Code, MaintenanceDbStatus.Complete);
			if (sequenceRecord != null)
			{
				if (MaintenanceDataBase.FromJson(sequenceRecord) is ISequenceMaintenanceData sequenceData)
					systemOnTime = _systemOnTime - sequenceData.SystemOnTime;
			}

			TestPressVacCriteria(systemOnTime);
		}

		private void TestPressVacCriteria(TimeSpan systemTime)
		{
			int pressVacCalInterval = (int)_parameterManager.GetValue(ParameterIDs.ScheduledMaintenancePressVacCalIntervalHours);

			if (systemTime.TotalHours > pressVacCalInterval)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.ScheduledCalibratePressVac);
			}
		}

		/// <summary>
		/// Print time since the last completed printhead geometry calibration, compared with its
		/// interval in hours.
		/// </summary>
		private void UpdatePhGeometricalCalibration()
		{
			TimeSpan printTime = _printer.PrintTime;
			IMaintenanceData sequenceRecord = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.ScheduledCalibratePrintheadGeometry.Code, MaintenanceDbStatus.Complete);
			if (sequenceRecord != null)
			{
				if (MaintenanceDataBase.FromJson(sequenceRecord) is ISequenceMaintenanceData sequenceData)
					printTime = (_printer.PrintTime - sequenceData.PrintTime);
			}

			TestPhGeometricalCalCriteria(printTime);
		}
		private void TestPhGeometricalCalCriteria(TimeSpan printTime)
		{
			int phInterval = (int)_parameterManager.GetValue(ParameterIDs.ScheduledMaintenancePrintheadGeometryCalIntervalHours);

			if (printTime.TotalHours > phInterval)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.ScheduledCalibratePrintheadGeometry);
			}
		}

		/// <summary>
		/// Raises a code only when it isn't already current, and at the same moment clears the
		/// paired code.
		/// </summary>
		private void TryRaiseCartridgeError(uint raiseCode, uint clearCode)
		{
			IAlert alert = _errorManager.GetCurrentAlerts.FirstOrDefault(i => i.Code == raiseCode);
			if (alert == null)
			{
				RaiseErrorEvent(raiseCode);
				ClearAlert(clearCode);
			}
		}

		/// <summary>
		/// Per channel, the refill threshold parameter is multiplied by the channel's density
		/// before comparison. Example: 1000 × 1.1 = 1100 g, so 1100.5 g printed raises the alarm
		/// and 1100 g does not. Cyclone machines use the 4 kg alarm table.
		/// </summary>
		private void TestMaterialPrintedPerChannel()
		{
			for (int i = 0; i < _materialManager.ChannelCount; i++)
			{
				float valueWeight = _materialManager.ChannelWeightPrinted[i];
				Error error = _machineConfiguration.MachineType == MachineType.Cyclone ? CycloneErrorsAlerts.MaterialRefillAlarm4KG[i] : CycloneErrorsAlerts.MaterialRefillAlarm[i];
				float alarmThreshold = _materialManager.MaterialRefillAlarmThresholdParam[i];
				ActiveCartridgeInChannel cartridgeActiveInChannel = _materialManager.ActiveCartridge[i];
				float density = _materialManager.GetDensity(i);
				alarmThreshold *= density;
				Logger.Log(LogLevel.Info, $"[cartridgeActiveInCannel: {cartridgeActiveInChannel}, channel: {i}]: valueWeight - {valueWeight} gr, alarmThreshold - {alarmThreshold} gr, density - {density}");
				if (valueWeight - alarmThreshold > float.Epsilon)
					TryRaiseTooMuchMaterialPrintedError(error);
			}
		}
		
		/// <summary>
		/// Skips raising when the error manager is already processing the same code, which prevents
		/// a duplicate after each travel.
		/// </summary>
		private void TryRaiseTooMuchMaterialPrintedError(Error error)
		{
			Logger.Log(LogLevel.Info, "Try raising error " + error.Description);
			if (_errorManager.CurrentErrorInProcessCode() != error.Code)
			{
				Logger.Log(LogLevel.Info, "Raising error " + error.Description);
				RaiseErrorEvent(error.Code);
			}
			else
				Logger.Log(LogLevel.Info, "Skip raising error " + error.Description + " - already in process");
		}

		/// <summary>
		/// Stores the material manager's per-channel printed volumes in the maintenance record.
		/// </summary>
		private void UpdateMaterialPrintedPerChannel()
		{
			float[] channelVolumesPrinted = _materialManager.ChannelVolumesPrinted;
			_maintenanceDataManager.UpdateChannelVolumesPrintedRecord(channelVolumesPrinted);
		}

		/// <summary>
		/// Outputs stay -1 when the record is null or doesn't deserialize as sequence data.
		/// </summary>
		private void GetSelectedChannelHeadFromSequence(IMaintenanceData sequenceRecord, out int selectedChannel, out int selectedHead)
		{
			selectedChannel = -1;
			selectedHead = -1;
			if (sequenceRecord != null)
			{
				if (MaintenanceDataBase.FromJson(sequenceRecord) is ISequenceMaintenanceData sequenceData)
				{
					selectedChannel = sequenceData.SelectedChannel;
					selectedHead = sequenceData.SelectedHead;
				}
			}
		}

		/// <summary>
		/// InitCompleted enables the counter timer's work and stores whether this unit holds the
		/// master serial number.
		/// </summary>
		private void OnHaspPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Logger.Log(LogLevel.Cyclone, $"PropertyChanged; PropertyName = {e.PropertyName}");
			switch (e.PropertyName)
			{
				case nameof(IHaspDataStorageHelper.InitCompleted):
					Logger.Log(LogLevel.Cyclone, $"PropertyChanged; Hasp - InitCompleted;");
					_isHaspFileInitialized = true;
					Logger.Log(LogLevel.Info, $"Update IsSerialNumberMaster = {_haspDataStorageApi.IsSerialMaster} to DB.");
					_parameterManager.SetValue(ParameterIDs.IsSerialNumberMaster, _haspDataStorageApi.IsSerialMaster, true, false);
					break;
			}
		}

		/// <summary>
		/// Logs the error and raises it by code. Callers that pass a bare code go straight to the
		/// base method.
		/// </summary>
		private void RaiseErrorEvent(Error error)
		{
			Logger.Log(LogLevel.Error, $"Raising error: {error}");
			base.RaiseErrorEvent(error.Code);
		}
		/// <summary>
		/// SetDowntime runs first to stamp the shutdown time that the next instance's first counter
		/// pass reads. Timers are stopped and disposed before the notifications are removed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SetDowntime();
				_maintenanceDataManager.MaintenanceDataUpdate -= OnMaintenanceDataChanged;
				_printer.RemoveFromPrinterClients(this);
				_scheduledCountersTimer.Stop();
				_scheduledCountersTimer.Dispose();
				_oneSecondTimer.Stop();
				_oneSecondTimer.Dispose();
				_oneMinuteTimer.Stop();
				_oneMinuteTimer.Dispose();
				_haspDataStorageApi.PropertyChanged -= OnHaspPropertyChanged;
				UnRegisterNotifications();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both overloads clear through the error manager and do nothing when it is null.
		/// </summary>
		private void ClearAlert(Error alert)
		{
			_errorManager?.ClearWarningAlert(alert.Code);
		}

		private void ClearAlert(uint alertCode)
		{
			_errorManager?.ClearWarningAlert(alertCode);
		}

		public ManualResetEvent IsHeadsReadyEvent()
		{
			return _printer.IsHeadsReadyEvent();
		}

		/// <summary>
		/// Returns until Hasp reports InitCompleted. The whole pass holds the shared Hasp lock.
		/// Downtime and the restart counter reset repeat each pass until UpdateDowntime succeeds;
		/// after that they stop.
		/// </summary>
		private void ScheduledCountersTimerElapsed(object sender, ElapsedEventArgs e)
		{
			if (!_isHaspFileInitialized)
			{
				Logger.Log(LogLevel.Warn, "Hasp file is not initialized - skip update counters");
				return;
			}
			lock (_haspLock)
			{
				Logger.Log(LogLevel.Cyclone, "====> Start update counters");

				if (_isUpdateDownTimeCounter)
				{
					UpdateDowntime();
					ResetPrinterRestartCounter();
				}

				UpdateSystemCounters();			

				UpdateWiperCounters();

				UpdateCommonFunctionalityCounters();

				UpdateTermistorsCalibration();

				UpdateUvCounters();

				UpdateSingleCounters();

				UpdateMaterialFilterCounters();

				UpdateLoadCellCalibrationWizardOnTimeCounter();

				UpdateMaterialPumpCounters();

				UpdatePrintingHeadCounters();
			   
				UpdateWastePumpsCounters();

				Logger.Log(LogLevel.Cyclone, "====> End update counters");
			}
		}

		/// <summary>
		/// Stamps the Downtime counter with the current time and writes it back. The next
		/// UpdateDowntime measures from this time.
		/// </summary>
		private void SetDowntime()
		{
			ICounter counter = _parameterManager.GetCounter(CounterIDs.Downtime);
			counter.LastUpdatedTime = DateTime.Now;
			List<ICounter> counters = new List<ICounter> { counter };
			Logger.Log(LogLevel.Info, $"SetDowntime.");
			_parameterManager.SetCounters(counters.ToArray(), false, false);
		}

		/// <summary>
		/// Downtime seconds are the construction time minus the counter's LastUpdatedTime. Example:
		/// stamped at shutdown and restarted 2 h later gives 7200. Any exception, including a
		/// missing LastUpdatedTime, is swallowed and the flag stays set, so the next tick tries
		/// again.
		/// </summary>
		private void UpdateDowntime()
		{
			try
			{
				ICounter counter = _parameterManager.GetCounter(CounterIDs.Downtime);
				int downtime = (int)(_lastDowntime - counter.LastUpdatedTime).Value.TotalSeconds;
				Logger.Log(LogLevel.Cyclone, $"Counters: Downtime {downtime} sec.");
				_parameterManager.SetCountersValue(CounterIDs.Downtime, downtime);
				_isUpdateDownTimeCounter = false;
			}
			catch
			{
			}
		}
		/// <summary>
		/// While Idle, the idle counter becomes the seconds since the idle start; otherwise the
		/// last value is written unchanged. The restart and UV lamp on-time counters each gain 180
		/// per tick: three ticks add 540.
		/// </summary>
		private void UpdateSingleCounters()
		{
			//IdleTime
			if (_printer.Status == PrinterStatus.Idle)
			{
				ICounter counter = _parameterManager.GetCounter(CounterIDs.IdleTime);
				_lastIdleCounter = (int)(DateTime.Now - _idleTimeStart).TotalSeconds;
				if (counter.Threshold > 0 && _lastIdleCounter > counter.Threshold)
				{
					RaiseErrorEvent(CycloneErrorsAlerts.IdleTimeOverdueWarning);
				}
			}
			_parameterManager.SetCountersValue(CounterIDs.IdleTime, _lastIdleCounter);
			Logger.Log(LogLevel.Cyclone, $"Counters: IdleTime {_lastIdleCounter} sec.");

			//Printer Restart.
			ICounter printerRestart = _parameterManager.GetCounter(CounterIDs.RestartPrinter);
			int printerRestartValue = printerRestart.Value + _SCHEDULED_COUNTER_INTERVAL_SEC;
			if (printerRestart.Threshold > 0 && printerRestartValue > printerRestart.Threshold)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.RestartPrinterOverdueWarning);
			}			
			_parameterManager.SetCountersValue(CounterIDs.RestartPrinter, printerRestartValue);
			Logger.Log(LogLevel.Cyclone, $"Counters: Printer Restart {printerRestartValue} sec");

			//uvLampOnTime
			ICounter lampOnTime = _parameterManager.GetCounter(CounterIDs.UvLampOnTime);
			int uvLampOnTimePrintTimeValue = lampOnTime.Value + _SCHEDULED_COUNTER_INTERVAL_SEC;
			_parameterManager.SetCountersValue(CounterIDs.UvLampOnTime, uvLampOnTimePrintTimeValue);
			Logger.Log(LogLevel.Cyclone, $"Counters: UvLampOnTime {uvLampOnTimePrintTimeValue}");
		}

		/// <summary>
		/// Deltas are firmware milliseconds, and whole seconds go to the counter while the
		/// remainder carries. Example: last 5000, now 7300, carried 400 gives a delta of 2300 and
		/// 2700 in total, so 2 s are added and 700 carried. With no last reading, the whole
		/// firmware value counts as the delta.
		/// </summary>
		private void UpdateUvCounters()
		{
			//UvLampWorkTime
			//UvLampDose
			ICounter uvLampWorkTimeCounter = _parameterManager.GetCounter(CounterIDs.UvLampWorkTime);
			ICounter uvLampDoseCounter = _parameterManager.GetCounter(CounterIDs.UvLampDose);
			int threshold = uvLampWorkTimeCounter.Threshold;

			// A negative stored counter resets the baseline and the remainder, so the next delta
			// is the full firmware value.
			if (uvLampWorkTimeCounter.Value < 0)
			{
				_uvWorkTimeLastMsec = 0;
				Logger.Log(LogLevel.Cyclone, $"CountersUv: UvWorkTime in DB is 0");
				_uvWorkTimeReminderMsec = 0;
			}
			if (uvLampDoseCounter.Value < 0)
			{
				_uvDoseLastMsec = 0; Logger.Log(LogLevel.Cyclone, $"CounterUvs: UvDose in DB is 0");
				_uvDoseReminderMsec = 0;
			}
			Logger.Log(LogLevel.Cyclone, $"CountersUv: Start update uvCounters _uvDoseFWPrev {_uvDoseLastMsec} _uvWorkTimeLastMsec {_uvWorkTimeLastMsec} ");
			int workTimeNewDeltaSec = _uvWorkTimeLastMsec > 0 ? (int)_printer.MainUvStatus.UvWorkTime.TotalMilliseconds - _uvWorkTimeLastMsec : (int)_printer.MainUvStatus.UvWorkTime.TotalMilliseconds;
			_uvWorkTimeLastMsec = (int)_printer.MainUvStatus.UvWorkTime.TotalMilliseconds;
			int uvWorkTimeNewDB = (uvLampWorkTimeCounter.Value + (workTimeNewDeltaSec + _uvWorkTimeReminderMsec) / 1000);
			_uvWorkTimeReminderMsec = (workTimeNewDeltaSec + _uvWorkTimeReminderMsec) % 1000;

			int uvDoseNewDelta = _uvDoseLastMsec > 0 ? (int)_printer.MainUvStatus.UvDose.TotalMilliseconds - _uvDoseLastMsec : (int)_printer.MainUvStatus.UvDose.TotalMilliseconds;
			_uvDoseLastMsec = (int)_printer.MainUvStatus.UvDose.TotalMilliseconds;
			int uvDoseNewDB = (uvLampDoseCounter.Value + (uvDoseNewDelta + _uvDoseReminderMsec) / 1000);
			_uvDoseReminderMsec = (uvDoseNewDelta + _uvDoseReminderMsec) % 1000;

			Logger.Log(LogLevel.Cyclone, $"CountersUv:  _uvWorkTimeFWCurr {_uvWorkTimeLastMsec}, workTimeNewDeltaSec {workTimeNewDeltaSec}, % {_uvWorkTimeReminderMsec}");
			Logger.Log(LogLevel.Cyclone, $"CountersUv: UvDose _uvDoseFWCurr {_uvDoseLastMsec}, uvDoseNewDelta {uvDoseNewDelta}, % {_uvDoseReminderMsec}");

			if (threshold > 0 && threshold < uvWorkTimeNewDB)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.UvLampOverdueWarning);
			}

			_parameterManager.SetCountersValue(CounterIDs.UvLampWorkTime, uvWorkTimeNewDB);
			_parameterManager.SetCountersValue(CounterIDs.UvLampDose, uvDoseNewDB);
			Logger.Log(LogLevel.Cyclone, $"Counters: UvLampDose {TimeSpan.FromSeconds(uvDoseNewDB)} ({uvDoseNewDB}), UvLampWorkTime {uvWorkTimeNewDB}");
		}

		/// <summary>
		/// The value is current print time minus the counter's LastPrintTime. Example: 90000 −
		/// 60000 = 30000 s, which raises when the threshold is 25000. A threshold of 0 or less
		/// disables the alert.
		/// </summary>
		private void UpdateTermistorsCalibration()
		{
			//TermistorsPrintTime
			ICounter counter = _parameterManager.GetCounter(CounterIDs.TermistorsPrintTime);
			int threshold = counter.Threshold;
			int lastPrintTime = counter.LastPrintTime;
			int printTime = (int) _printer.PrintTime.TotalSeconds;
			int termistorsPrintTimeValue = printTime - lastPrintTime;

			if (threshold > 0 && termistorsPrintTimeValue > threshold)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.TermistorsReplacementPrintTimeOverdueWarning.Code);
			}

			_parameterManager.SetCountersValue(CounterIDs.TermistorsPrintTime, termistorsPrintTimeValue);
			Logger.Log(LogLevel.Cyclone, $"Counters: TermistorsPrintTime {termistorsPrintTimeValue} sec. (_printTime {_printer.PrintTime.TotalSeconds})");
		}

		/// <summary>
		/// Copies the printer's total print time and on-time, in whole seconds, into the counters;
		/// nothing is accumulated here.
		/// </summary>
		private void UpdateSystemCounters()
		{
			//SystemPrintTime SystemOnTime
			ICounter counter = _parameterManager.GetCounter(CounterIDs.SystemPrintTime);
			int systemPrintTimeValue = (int)_printer.PrintTime.TotalSeconds;
			int systemOnTimeValue = (int)_printer.OnTime.TotalSeconds;
			_parameterManager.SetCountersValue(CounterIDs.SystemPrintTime, systemPrintTimeValue);
			_parameterManager.SetCountersValue(CounterIDs.SystemOnTime, systemOnTimeValue);
			Logger.Log(LogLevel.Cyclone, $"Counters: SystemPrintTime {systemPrintTimeValue} sec," +
									 $"SystemOnTime {systemOnTimeValue} sec," );
		}

		 /// <summary>
		 /// Zeroes the restart counter. UpdateSingleCounters adds the interval to it on each pass
		 /// after that.
		 /// </summary>
		 private void ResetPrinterRestartCounter()
		{
			_parameterManager.SetCountersValue(CounterIDs.RestartPrinter, 0);
			Logger.Log(LogLevel.Cyclone, $"Counters: Reset restart counter.");
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so two checks are made independently: on-time against
		/// its threshold, and the firmware wipe count against its threshold. Either one raises the
		/// warning.
		/// </summary>
		private void UpdateWiperCounters()
		{
			int numberOfWipes = (int)_printer.NumWipes;
			ICounter printTime = _parameterManager.GetCounter(CounterIDs.WiperOnTimePrintTime);
			ICounter wipes = _parameterManager.GetCounter(CounterIDs.WiperNumOfWipes);
			int printTimeThreshold = printTime.Threshold;
			int wipesThreshold = wipes.Threshold;
			int wiperOnTimePrintTimeValue = printTime.Value + _SCHEDULED_COUNTER_INTERVAL_SEC;
			if (printTimeThreshold > 0 && wiperOnTimePrintTimeValue > printTimeThreshold || 
				wipesThreshold > 0 && numberOfWipes > wipesThreshold)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.WiperReplacementOverdueWarning.Code);
			}

			_parameterManager.SetCountersValue(CounterIDs.WiperNumOfWipes, (int)_printer.NumWipes);
			_parameterManager.SetCountersValue(CounterIDs.WiperOnTimePrintTime, wiperOnTimePrintTimeValue);
			Logger.Log(LogLevel.Cyclone, $"Counters: WiperWipes {(int)_printer.NumWipes}," +
									 $"WiperOnTime {wiperOnTimePrintTimeValue} sec");
		}

		/// <summary>
		/// Gains 180 per tick. The calibration warning is raised once the counter passes a positive
		/// threshold.
		/// </summary>
		private void UpdateLoadCellCalibrationWizardOnTimeCounter()
		{
			ICounter printTime = _parameterManager.GetCounter(CounterIDs.LoadCellCalibrationWizardOnTimePrintTime);
			int threshold = printTime.Threshold;
			int printTimeValue = printTime.Value + _SCHEDULED_COUNTER_INTERVAL_SEC;

			if (threshold > 0 && printTimeValue > threshold)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.LoadCellCalibrationIsNeededWarning.Code);
			}

			_parameterManager.SetCountersValue(CounterIDs.LoadCellCalibrationWizardOnTimePrintTime, printTimeValue);
			Logger.Log(LogLevel.Cyclone, $"Counters: LoadCellCalibrationWizardOnTime {printTimeValue} sec");
		}

		/// <summary>
		/// Drains material usage first, then updates each wizard and part pair. Only the cleaning
		/// wizard result goes back to the printer. The air filter pairs are updated only when a
		/// BOFA unit is installed.
		/// </summary>
		private void UpdateCommonFunctionalityCounters()
		{
			UpdateMaterialUsageCounters();
			bool isCleaningWizardOverdue = UpdateSystemPrintOnTimeWithCountersId(CounterIDs.CleaningWizardOnTimePrintTime,
				CounterIDs.CleaningWizardOnTimeSystemPrintTime, CycloneErrorsAlerts.CleaningWizardOverdueWarning.Code);
			UpdateCleaningWizardOverdue(isCleaningWizardOverdue);
			UpdateSystemPrintOnTimeWithCountersId(CounterIDs.PatternTestWizardOnTimePrintTime,
				CounterIDs.PatternTestWizardOnTimeSystemPrintTime, CycloneErrorsAlerts.PatternTestOverdueWarning.Code);

			if (_printer.BofaIsInstalled)
			{
				UpdateSystemPrintOnTimeWithCountersId(CounterIDs.AirFiltersOnTimePrintTime, CounterIDs.AirFiltersOnTimeSystemPrintTime,
					CycloneErrorsAlerts.AirFilterReplacementOverdueWarning.Code);
				UpdateSystemPrintOnTimeWithCountersId(CounterIDs.ExternalAirFiltersOnTimePrintTime, CounterIDs.ExternalAirFiltersOnTimeSystemPrintTime,
					CycloneErrorsAlerts.ExternalAirFilterReplacementOverdueWarning.Code);
			}
			UpdateSystemPrintOnTimeWithCountersId(CounterIDs.RollerWasteOnTimePrintTime, CounterIDs.RollerWasteOnTimeSystemPrintTime,
				CycloneErrorsAlerts.RollerWasteReplacementOverdueWarning.Code);
			UpdateSystemPrintOnTimeWithCountersId(CounterIDs.PreventiveMaintenanceOverdueOnTimePrintTime, CounterIDs.PreventiveMaintenanceOverdueSystemPrintTime,
				CycloneErrorsAlerts.PreventiveMaintenanceOverdueWarning.Code);
			UpdateSystemPrintOnTimeWithCountersId(CounterIDs.HowOverdueOnTimePrintTime, CounterIDs.HowOverdueSystemPrintTime,
			   CycloneErrorsAlerts.HowOverdueWarning.Code);
		}

		/// <summary>
		/// The on-time counter gains 180 per tick, and the print counter becomes current print time
		/// minus its LastPrintTime. Example: on-time 3500 becomes 3680, which is overdue against
		/// 3600. An errorCode of 0 never raises, which is how the head counters use it. phId
		/// selects head logging.
		/// </summary>
		private bool UpdateSystemPrintOnTimeWithCountersId(CounterIDs counterIdOnTime,
			CounterIDs counterIdPrintTime, uint errorCode, int phId = -1)
		{
			bool isOverdue = false;
			ICounter timeCounter = _parameterManager.GetCounter(counterIdOnTime);
			ICounter printCounter = _parameterManager.GetCounter(counterIdPrintTime);
			int onTimeThreshold = timeCounter.Threshold;
			int printTimeThreshold = printCounter.Threshold;
			int printTimeLast = printCounter.LastPrintTime;
			int printTime = (int)_printer.PrintTime.TotalSeconds;
			int onTimeOfCounterValue = timeCounter.Value + _SCHEDULED_COUNTER_INTERVAL_SEC;
			int printTimeOfCounterValue = printTime - printTimeLast;
			if (phId > -1)
				PrintPHCounterPrintingTime(printTime, printTimeOfCounterValue, phId);

			if (errorCode != 0 && (onTimeThreshold > 0 && onTimeOfCounterValue > onTimeThreshold ||
								printTimeThreshold > 0 && printTimeOfCounterValue > printTimeThreshold))
				{
					RaiseErrorEvent(errorCode);
					isOverdue = true;

				}

			_parameterManager.SetCountersValue(counterIdOnTime, onTimeOfCounterValue);
			_parameterManager.SetCountersValue(counterIdPrintTime, printTimeOfCounterValue);
			Logger.Log(LogLevel.Cyclone,
				$"Counters: {counterIdOnTime} {onTimeOfCounterValue} sec,{counterIdPrintTime} {printTimeOfCounterValue} sec");
			return isOverdue;
		}

		/// <summary>
		/// Logs only when the print time differs from the last value logged for this head.
		/// </summary>
		private void PrintPHCounterPrintingTime(int currPrintTimeValue, int newCounterPrintTime, int headId)
		{
			if (currPrintTimeValue != _printTimePhLastSec[headId])
			{
				UnifiedLogger.Log($"Print time changed from {_printTimePhLastSec[headId]} " +
								 $"to {currPrintTimeValue}");
				UnifiedLogger.Log($"Ph {headId} total time for current print: " +
								 $"{newCounterPrintTime}");
				_printTimePhLastSec[headId] = currPrintTimeValue;
			}
		}

		/// <summary>
		/// Writes to the printer only when the overdue state changed.
		/// </summary>
		private void UpdateCleaningWizardOverdue(bool isOverdue)
		{
			if (_printer.CleaningWizardOverdue == isOverdue)
				return;
			Logger.Log(LogLevel.Info, "Set CleaningWizardOverdue");
			_printer.SetCleaningWizardOverdue(isOverdue);
		}

		private void OnWeightChanged(object sender, MaterialConsumptionEventArgs e)
		{
			Logger.Log(LogLevel.Info, $"Raised MaterialWeightChanged event.");
			UpdateMaterialUsage(e.Channel, e.VolumeMg, e.FilterFactor);
		}

		/// <summary>
		/// Each event adds volume divided by the filter factor. With a factor of 0, float division
		/// gives Infinity or NaN in the accumulator.
		/// </summary>
		private void UpdateMaterialUsage(int channel, float volumeMg, float filterFactor)
		{
			lock (_parameterManager.MaterialConsumptionLock)
			{
				Logger.Log(LogLevel.Info, $"Channel {channel} with weight {volumeMg} mg and factor {filterFactor}");
				_usedMaterialList[channel] += volumeMg / filterFactor;
			}
		}

		/// <summary>
		/// Each accumulator is rounded once and added to three counters, then zeroed; the fraction
		/// is not carried. Example: 1234.6 adds 1235. A positive filter threshold that is exceeded
		/// is only logged.
		/// </summary>
		private void UpdateMaterialUsageCounters()
		{
			lock (_parameterManager.MaterialConsumptionLock)
			{
				Logger.Log(LogLevel.Info, "Start update material usage counters.");
				for (int i = 0; i < _usedMaterialList.Length; i++)
				{
					// The value in channel is the active cartridge number cast to int, and it
					// selects the filter weight counter. The printed-weight and PH weight counters
					// are selected by channel index i.
					int channel = (int)_materialManager.ActiveCartridge[i];
					// Channels without a real cartridge are skipped and keep their accumulated
					// amount for a later tick.
					if (_materialManager.ActiveCartridge[i] == ActiveCartridgeInChannel.NoInformation ||
						_materialManager.ActiveCartridge[i] == ActiveCartridgeInChannel.Emulator)
						continue;
					{
						float consumption = _usedMaterialList[i];
						Logger.Log(LogLevel.Cyclone, $"Update consumption for channel {i} is {consumption} and into DB {Math.Round(consumption)}");
						_usedMaterialList[i] = 0;
						ICounter weightPrintedChannelsCounters = _parameterManager.GetCounter(_weightPrintedChannelsCounters[i]);
						int weightPrintedValue = weightPrintedChannelsCounters.Value + (int) Math.Round(consumption);
						_parameterManager.SetCountersValue(_weightPrintedChannelsCounters[i], weightPrintedValue);

						CounterIDs filterWeightCounters = _materialFilterWeightCounters[channel];
						ICounter materialFilterWeightCounters = _parameterManager.GetCounter(filterWeightCounters);
						int filterchangeWeightValue = materialFilterWeightCounters.Value + (int) Math.Round(consumption);
						if (materialFilterWeightCounters.Threshold > 0 && filterchangeWeightValue > materialFilterWeightCounters.Threshold)
						{
							Logger.Log(LogLevel.Warn, $"PreventiveMaintenance required: {filterWeightCounters} > {materialFilterWeightCounters.Threshold}");
						}
						_parameterManager.SetCountersValue(filterWeightCounters, filterchangeWeightValue);

						ICounter materialPhWeightChannelsCounters = _parameterManager.GetCounter(_materialPhWeightChannelsCounters[i]);
						int weightPhValue = materialPhWeightChannelsCounters.Value + (int)Math.Round(consumption);
						_parameterManager.SetCountersValue(_materialPhWeightChannelsCounters[i], weightPhValue);

						Logger.Log(LogLevel.Cyclone, $"Counters: {_weightPrintedChannelsCounters[i]} {weightPrintedValue}," +
												 $"{filterWeightCounters} {filterchangeWeightValue}, {_materialPhWeightChannelsCounters[i]} {weightPhValue}");

					}
				}
			}
		}

		/// <summary>
		/// Adds 180 to the on-time of each filter whose cartridge is active in some channel. The
		/// HashSet counts a cartridge used by two channels only once per tick. A positive threshold
		/// that is exceeded is only logged.
		/// </summary>
		private void UpdateMaterialFilterCounters()
		{
			if (_machineConfiguration.MaterialFiltersOnTimeCounters.Length < _machineConfiguration.CartridgeList.Length)
			{
				Logger.Log(LogLevel.Error, $"Number of Material Filter On Time Counters ({_machineConfiguration.MaterialFiltersOnTimeCounters.Length}) is less then number of cartridges ({_machineConfiguration.CartridgeList.Length}).");
				return;
			}
			HashSet<int> activeFilters = new HashSet<int>();
			for (int i = 0; i < _materialManager.ChannelCount; i++)
			{
				if (_materialManager.ActiveCartridge[i] == ActiveCartridgeInChannel.NoInformation ||
					_materialManager.ActiveCartridge[i] == ActiveCartridgeInChannel.Emulator)
					continue;
				activeFilters.Add((int)_materialManager.ActiveCartridge[i]);
			}

			foreach (int filter in activeFilters)
			{
				CounterIDs filterOnTimeCounters = _materialFiltersOnTimeCounters[filter];
				ICounter materialFilterOnTimeCounters = _parameterManager.GetCounter(filterOnTimeCounters);
				int filterOnTime = materialFilterOnTimeCounters.Value + _SCHEDULED_COUNTER_INTERVAL_SEC;
				if (materialFilterOnTimeCounters.Threshold > 0 && filterOnTime > materialFilterOnTimeCounters.Threshold)
				{
					Logger.Log(LogLevel.Warn, $"PreventiveMaintenance required: {filterOnTimeCounters} > {materialFilterOnTimeCounters.Threshold}");
				}
				_parameterManager.SetCountersValue(filterOnTimeCounters, filterOnTime);
				Logger.Log(LogLevel.Cyclone, $"FilterOnTime Counters: {filterOnTimeCounters} {filterOnTime} sec");
			}
		}

		/// <summary>
		/// Raises or clears the wiper calibration warning from the stored calibration flag on every
		/// minute-gated pass.
		/// </summary>
		private void UpdateWiperCalibrationWarning()
		{
			bool isWiperCalibrated = (bool)_parameterManager.GetValue(ParameterIDs.WiperCalibrationDone);
			if (isWiperCalibrated)
			{
				_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.WiperCalibrationIsNeeded.Code);
			}
			else
			{
				RaiseErrorEvent(CycloneErrorsAlerts.WiperCalibrationIsNeeded.Code);
			}
		}

		/// <summary>
		/// FactoryCal clears the complete warning and raises optimization only under all three
		/// material conditions. OptimizationCompleted and HowInaccurateClean raise the complete
		/// warning and clear optimization. Any other status leaves both alerts unchanged.
		/// </summary>
		private void UpdateHowCompleteWarning()
		{
			int howCalibrationStatus = _parameterManager.GetIntegerValue(ParameterIDs.HowWetCalibrationStatus);
			switch ((WetHOWCalibrationStatus)howCalibrationStatus)
			{
				case WetHOWCalibrationStatus.FactoryCal:
					_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.HowCompleteWarning.Code);

					if (_materialManager.IsHowWarningNeeded
						&& !_materialManager.AllExpectedCleansers
						&& !_materialManager.IsInMrw)
						RaiseErrorEvent(CycloneErrorsAlerts.HeadOptimizationRequieredWarning.Code);

					break;
				case WetHOWCalibrationStatus.OptimizationCompleted:
				case WetHOWCalibrationStatus.HowInaccurateClean:
					RaiseErrorEvent(CycloneErrorsAlerts.HowCompleteWarning.Code);
					_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.HeadOptimizationRequieredWarning.Code);
					break;
			}
		}

		/// <summary>
		/// Mirrors the stored flag; it runs only from the constructor.
		/// </summary>
		private void UpdatePreheaterFlushingIsRequiredWarning()
		{
			bool isPreheaterFlushingRequired = _parameterManager.GetBooleanValue(ParameterIDs.IsPreheaterFlushingRequired);
			if (isPreheaterFlushingRequired)
				RaiseErrorEvent(CycloneErrorsAlerts.PreheaterFlushingIsRequiredWarning.Code);
			else
				_errorManager?.ClearWarningAlert(CycloneErrorsAlerts.PreheaterFlushingIsRequiredWarning.Code);
		}

		/// <summary>
		/// When the firmware value is smaller than the baseline, the counter is taken to have
		/// wrapped. Example: prev 4294967000 and now 500 give 4294967295 − 4294967000 + 500 = 795
		/// ms. The sum with the remainder is formed as Int64 to avoid uint overflow.
		/// </summary>
		private void UpdateMaterialPumpCounters()
		{
			if (_printer.CountersPumpsBuffer == null || _printer.CountersPumpsBuffer.Length == 0)
				return;
			if (_pumpsCountersPrevFWValue == null || _pumpsCountersReminderMsec == null)
			{
				_pumpsCountersPrevFWValue = new uint[_printer.CountersPumpsBuffer.Length];
				_pumpsCountersReminderMsec = new int[_printer.CountersPumpsBuffer.Length];
			}
			StringBuilder arrayState = new StringBuilder("CounterArray: ");
			for (int i = 0; i < _printer.CountersPumpsBuffer.Length; i++)
			{
				if (i > 0)
					arrayState.Append(", ");
				arrayState.Append(_printer.CountersPumpsBuffer[i]);
			}

			Logger.Log(LogLevel.Cyclone, $"{arrayState}");

			for (int i = 0; i < _numOfMaterialPumps; i++)
			{
				CounterIDs materialPumpOnTimeCounters = _materialPumpWorkTimeCounters[i];
				ICounter materialPumpOnTimeCounterValue = _parameterManager.GetCounter(materialPumpOnTimeCounters);
				if (materialPumpOnTimeCounterValue.Value < 0)
				{
					_pumpsCountersPrevFWValue[i] = 0;
					_pumpsCountersReminderMsec[i] = 0;
				}
				UInt32 workTimePumpNewDeltaMsec;
				if (_pumpsCountersPrevFWValue[i] > _printer.CountersPumpsBuffer[i])
				{
					Logger.Log(LogLevel.Cyclone, $"Counters MaterialPumpOnTime: FW value < prev ch {i}. FW value - {_printer.CountersPumpsBuffer[i]}," +
											 $"prev {_pumpsCountersPrevFWValue[i]}");
					workTimePumpNewDeltaMsec = UInt32.MaxValue - _pumpsCountersPrevFWValue[i] + _printer.CountersPumpsBuffer[i];
				}
				else
				{
					workTimePumpNewDeltaMsec = _pumpsCountersPrevFWValue[i] > 0 ? _printer.CountersPumpsBuffer[i] - _pumpsCountersPrevFWValue[i] : _printer.CountersPumpsBuffer[i];
				}
				_pumpsCountersPrevFWValue[i] = _printer.CountersPumpsBuffer[i];
				int workTimePumpNewDB = materialPumpOnTimeCounterValue.Value + Convert.ToInt32(((Int64)workTimePumpNewDeltaMsec + _pumpsCountersReminderMsec[i]) / 1000);
				_pumpsCountersReminderMsec[i] = Convert.ToInt32(((Int64)workTimePumpNewDeltaMsec + _pumpsCountersReminderMsec[i]) % 1000);

				if (materialPumpOnTimeCounterValue.Threshold > 0 && workTimePumpNewDB > materialPumpOnTimeCounterValue.Threshold)
				{
					Logger.Log(LogLevel.Warn, $"PreventiveMaintenance required: {materialPumpOnTimeCounters} > {materialPumpOnTimeCounterValue.Threshold}");
				}
				Logger.Log(LogLevel.Cyclone, $"Counters: {materialPumpOnTimeCounters} DB {materialPumpOnTimeCounterValue.Value}, prev {_pumpsCountersPrevFWValue[i]} mSec, newDB {workTimePumpNewDB} sec, delta {workTimePumpNewDeltaMsec} mSec, % {_pumpsCountersReminderMsec[i]}");
				_parameterManager.SetCountersValue(materialPumpOnTimeCounters, workTimePumpNewDB);
			}
		}

		/// <summary>
		/// Holds the head counters lock while each head's pair is updated with error code 0, so no
		/// alert is raised here.
		/// </summary>
		private void UpdatePrintingHeadCounters()
		{
			lock (_parameterManager.PrintHeadCountersLock)
			{
				Logger.Log(LogLevel.Cyclone, $"UpdatePrintingHeadCounters: for _numHeads = {_numHeads}");
				for (int i = 0; i < _numHeads; i++)
				{
					Logger.Log(LogLevel.Cyclone, $"UpdatePrintingHeadCounters: goTo update");
					UpdateSystemPrintOnTimeWithCountersId(_printingHeadOnTimeCounters[i], _printingHeadPrintTimeCounters[i], 0, i);
				}
			}
		}
	
		/// <summary>
		/// Uses the same buffer, baseline and remainder arrays as the material pumps, at the
		/// printer's index for each waste pump. A reading below the baseline counts as a wrap. The
		/// roller threshold is only logged; the service station threshold raises a warning.
		/// </summary>
		private void UpdateWastePumpsCounters()
		{
			if (_printer.CountersPumpsBuffer == null || _printer.CountersPumpsBuffer.Length == 0)
				return;
			if (_pumpsCountersPrevFWValue == null || _pumpsCountersReminderMsec == null)
			{
				_pumpsCountersPrevFWValue = new uint[_printer.CountersPumpsBuffer.Length];
				_pumpsCountersReminderMsec = new int[_printer.CountersPumpsBuffer.Length];
			}
			//Roller Tank
			ICounter rollerWastePumpWorkTime = _parameterManager.GetCounter(CounterIDs.RollerWastePumpWorkTime);

			uint index = _printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.Roller);

			int rollerWastePumpWorkTimeValue = rollerWastePumpWorkTime.Value;

			if (rollerWastePumpWorkTimeValue < 0)
			{
				_pumpsCountersPrevFWValue[index] = 0;
				_pumpsCountersReminderMsec[index] = 0;
			}
			UInt32 workTimeNewDeltaMsec;
			if (_pumpsCountersPrevFWValue[index] > _printer.CountersPumpsBuffer[index])
			{
				Logger.Log(LogLevel.Cyclone, $"Counters WetWastePumpId: FW value < prev ch {index}. FW value - {_printer.CountersPumpsBuffer[index]}," +
										 $"prev {_pumpsCountersPrevFWValue[index]}");
				workTimeNewDeltaMsec = 2147483647u - _pumpsCountersPrevFWValue[index] + _printer.CountersPumpsBuffer[index];
			}
			else
			{
				workTimeNewDeltaMsec = _pumpsCountersPrevFWValue[index] > 0 ? _printer.CountersPumpsBuffer[index] - _pumpsCountersPrevFWValue[index] : _printer.CountersPumpsBuffer[index];
			}

			_pumpsCountersPrevFWValue[index] = _printer.CountersPumpsBuffer[index];
			int workTimeNewDB = rollerWastePumpWorkTimeValue + (Convert.ToInt32(workTimeNewDeltaMsec) + _pumpsCountersReminderMsec[index]) / 1000;
			_pumpsCountersReminderMsec[index] = Convert.ToInt32(((Int64)workTimeNewDeltaMsec + _pumpsCountersReminderMsec[index]) % 1000);

			Logger.Log(LogLevel.Cyclone, $"Counters: RollerWastePumpWorkTime DB {rollerWastePumpWorkTimeValue} sec, prev {_pumpsCountersPrevFWValue[index]} mSec, delta {workTimeNewDeltaMsec} mSec, % {_pumpsCountersReminderMsec[index]}");
			int threshold = rollerWastePumpWorkTime.Threshold;

			if (threshold > 0 && workTimeNewDB > threshold)
			{
				Logger.Log(LogLevel.Warn, $"PreventiveMaintenance required: {rollerWastePumpWorkTime} > {threshold}");
			}
			_parameterManager.SetCountersValue(CounterIDs.RollerWastePumpWorkTime, workTimeNewDB);
			Logger.Log(LogLevel.Cyclone, $"Counters: RollerWastePumpWorkTime newDB {workTimeNewDB} sec.");

			//ServiceStation Waste Pump
			ICounter serviceStationWastePumpWorkTime = _parameterManager.GetCounter(CounterIDs.ServiceStationWastePumpWorkTime);
			threshold = serviceStationWastePumpWorkTime.Threshold;
			index = _printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.ServiceStation);
			int serviceStationWastePumpWorkTimeValue = serviceStationWastePumpWorkTime.Value;

			if (serviceStationWastePumpWorkTimeValue < 0)
			{
				_pumpsCountersPrevFWValue[index] = 0;
				_pumpsCountersReminderMsec[index] = 0;
			}

			if (_pumpsCountersPrevFWValue[index] > _printer.CountersPumpsBuffer[index])
			{
				Logger.Log(LogLevel.Cyclone, $"Counters Service Station Waste Pump: FW value < prev ch {index}. FW value - {_printer.CountersPumpsBuffer[index]}," +
										 $"prev {_pumpsCountersPrevFWValue[index]}");
				workTimeNewDeltaMsec = 2147483647u - _pumpsCountersPrevFWValue[index] + _printer.CountersPumpsBuffer[index];
			}
			else
			{
				workTimeNewDeltaMsec = _pumpsCountersPrevFWValue[index] > 0 ? _printer.CountersPumpsBuffer[index] - _pumpsCountersPrevFWValue[index] : _printer.CountersPumpsBuffer[index];
			}

			_pumpsCountersPrevFWValue[index] = _printer.CountersPumpsBuffer[index];
			workTimeNewDB = serviceStationWastePumpWorkTimeValue + (Convert.ToInt32(workTimeNewDeltaMsec) + _pumpsCountersReminderMsec[index]) / 1000;
			_pumpsCountersReminderMsec[index] = Convert.ToInt32(((Int64)workTimeNewDeltaMsec + _pumpsCountersReminderMsec[index]) % 1000);
			Logger.Log(LogLevel.Cyclone, $"Counters: ServiceStationWastePumpWorkTime DB {serviceStationWastePumpWorkTimeValue} sec, prev {_pumpsCountersPrevFWValue[index]} mSec, delta {workTimeNewDeltaMsec} mSec, % {_pumpsCountersReminderMsec[index]} ");

			if (threshold > 0 && workTimeNewDB > threshold)
			{
				RaiseErrorEvent(CycloneErrorsAlerts.ServiceStationWastePumpWorkTimeOverdueWarning);
			}
			_parameterManager.SetCountersValue(CounterIDs.ServiceStationWastePumpWorkTime, workTimeNewDB);
			Logger.Log(LogLevel.Cyclone, $"Counters: ServiceStationWastePumpWorkTime newDB {workTimeNewDB} sec.");
		}

		/// <summary>
		/// Logs the startup banner and a key-to-name table of LogRecordCategory, one line per
		/// value.
		/// </summary>
		private void PrintUnifiedLoggingCategories()
		{
			string unifiedLoggingCategories = string.Empty;
			UnifiedLogger.Log(LogLevel.Info, "Brisavia_J55_Series is up");
			unifiedLoggingCategories += "Category dictionary \n";
			foreach (int key in Enum.GetValues(typeof(LogRecordCategory)))
			{
				unifiedLoggingCategories += $"<{key}> - {Enum.GetName(typeof(LogRecordCategory), key)}\n";
			}
			UnifiedLogger.Log(LogLevel.Info, unifiedLoggingCategories);
		}

		/// <summary>
		/// Logs every counter id with its value and units.
		/// </summary>
		private void PrintAllCounters()
		{
			IList<ICounter> counterList = _parameterManager.GetCounters();
			StringBuilder counters = new StringBuilder("Counters values\n", 200);
			foreach (ICounter counter in counterList)
			{
				counters.Append($"\t{counter.CounterIDs}\t({counter.Value}){counter.Units}\n");
			}
			UnifiedLogger.Log(counters.ToString());
		}

		/// <summary>
		/// Logs each Hasp-backup parameter's name, current value and units.
		/// </summary>
		private void PrintParameters()
		{
			IParameter[] parametersList = _parameterManager.GetParametersBackupToHasp();
			StringBuilder parameters = new StringBuilder("Parameters values\n", 1000);
			foreach (IParameter parameter in parametersList)
			{
				parameters.Append($"\t{parameter.Name}\t\t({_parameterManager.GetValue(parameter)}){parameter.Units}\n");
			}
			UnifiedLogger.Log(parameters.ToString());
		}

		/// <summary>
		/// Clearing alerts may drop door alerts while doors are open, so the doors are checked
		/// again right away.
		/// </summary>
		private void OnClearAlertsDone()
		{
			ProcessSafetyPropertyChange(_printer.Safety);
		}

		/// <summary>
		/// Raised only when the printer's environment settings enable the initial setup wizard;
		/// nothing here clears it.
		/// </summary>
		private void SetInitialPrinterSetupWizardNeededWarningIfNeeded()
		{
			if (_printer.EnvironmentSettingsInfo.IsInitialPrinterSetupWizardEnable)
				RaiseErrorEvent(CycloneErrorsAlerts.InitialPrinterSetupWizardNeededWarning);
		}
	}
}
