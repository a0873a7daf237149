/*
 * Drives firmware upgrades of the printer's boards and tracks installer packages for the host
 * software. Update and UpdateRaw first validate package buffers through the packager.
 * PrepareUpgrade then compares package and printer versions and stages byte images in private
 * properties, and UpdatePackages starts one staged image at a time once the print manager reaches
 * Initialized. Completion, cancel and progress events from the print manager clear the staged
 * images and report through FirmwareUpdateManagerEventHandler. A single one-shot watchdog timer
 * and one shared cancellation token source cover whichever image is programming. Upgrade codes,
 * stages and versions are written through UpgradeRegistryHelper so ValidateInstallation can
 * compare them later, while timers and a file watcher keep the installer readiness flags current.
 */
using System;
using System.IO;
using System.ComponentModel;

using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using System.ServiceModel;
using Common.Business.Helpers;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;

using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Messages;
using Common.Hardware.Resources;
using Common.Services;
using Common.Utilities;
using Common.Business.ManagersArgs;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using 
IMachineConfiguration = Common.Services.IMachineConfiguration;
using Common.Services.Interfaces;
using Common.Services.Errors;

using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Resources;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Managers
{
    /// <summary>
    /// The class is registered as a printer status client and as the IFirmwareUpdateManager
    /// implementation. Its state is shared between caller threads, timer callbacks, file watcher
    /// callbacks and print manager events, so the per-image locks only guard the check-and-start
    /// step of each Execute method.
    /// </summary>
    public class FirmwareUpdateManager : ManagerBase, IFirmwareUpdateManager, IPrinterStatusClient
    {
        /// <summary>
        /// The watchdog intervals loaded into _timer when an image starts. The mainboard value also
        /// covers the mainboard-plus-FPGA and bootloader images.
        /// </summary>
        private readonly TimeSpan _mainboardFpgaUpdateTimeout;
        private readonly TimeSpan _headboardFpgaUpdateTimeout;
        /// <summary>
        /// Derived in the constructor as the headboard timeout plus ten minutes, so it is always
        /// the longest of the three.
        /// </summary>
        private readonly TimeSpan _secondaryboardFpgaUpdateTimeout;

        private IPrintManager _printManager;
        private IParameterRepository _paramterRepository;
        private IErrorManager _errorManager;
        private readonly IMessageRouter _messageRouter;
        private readonly IFirmwarePackager _firmwarePackager;
        private readonly 
            IStartupSequence _startupSequence;
        
        /// <summary>
        /// One watchdog timer shared by every image. It is never running while CanUpdate is true,
        /// because CanUpdate requires !_timer.Enabled.
        /// </summary>
        private ITimer _timer;
        /// <summary>
        /// Staged images waiting to be programmed. A non-null value means "pending", and every one
        /// except the headboard image also blocks CanUpdate.
        /// </summary>
        private byte[] _mainboardPlusFpgaBytes;
        private byte[] _mainboardFpgaBytes;
        private byte[] _headboardFpgaBytes;
        private byte[] _bootloaderBytes;
        private byte[] _secondaryboardFpgaBytes;
        /// <summary>
        /// One lock per image kind, held only while an Execute method checks its flag and starts
        /// programming. The mainboard-plus-FPGA and mainboard FPGA paths share
        /// _mainboardFpgaUpdateLock.
        /// </summary>
        private readonly object _secondaryboardUpdateLock;
        private readonly object _headboardUpdateLock;
        private readonly object _mainboardFpgaUpdateLock;
        private readonly object _bootloaderUpdateLock;
        /// <summary>
        /// Replaced with a fresh source each time an image starts. CancelUpdate, UpdateTimeout and
        /// Dispose all cancel whichever source is current.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Bitmask of images that completed successfully. It uses the same bit values as the
        /// upgrade codes below.
        /// </summary>
        private uint _completedPackages;
        private bool _isUpdatingSecondaryboardFpga;
        /// <summary>
        /// Bit flags from the latest Update or UpdateRaw call. PrepareUpgrade reads this field
        /// rather than taking it as a parameter, so the two must run in that order.
        /// </summary>
        private uint _upgradeCode;
        /// <summary>
        /// Set only by Update when a secondary board image validates. It forces PrepareUpgrade to
        /// stage that image even when the versions match, and it changes how a successful secondary
        /// board event finishes.
        /// </summary>
        private bool _isManualSecondaryBoardLoad;
        private BootloaderUpgradeType _bootloaderUpgradeType;
        /// <summary>
        /// Recomputed on each PrepareUpgrade call. A staged headboard or secondary board image sets
        /// it, and that forces the mainboard-plus-FPGA image to be flashed too.
        /// </summary>
        private bool _isMainboardFlashMandatory;
        /// <summary>
        /// Word values passed to IFirmwarePackager.Validate to select the package kind being
        /// checked.
        /// </summary>
        private const uint MainboardFwPlusFpgaWord = 0x6D626677;
        private const uint HeadboardFpgaWord = 0x68646266;
        /// <summary>
        /// Each upgrade code is a distinct bit, so several can be combined. For example, 1 | 16 =
        /// 17 asks for both a headboard FPGA and a mainboard-plus-FPGA upgrade.
        /// </summary>
        private const uint UpgradeCodeHeadboardFpga = 1;
        private const uint UpgradeCodeHeadboardPsoc = 2;
        private const uint UpgradeCodeMainboardFpga = 8;
        private const uint UpgradeCodeMainboardFwPlusFpga = 16;
        private const uint UpgradeCodeSecondaryboardFpga = 32;
        private const uint UpgradeCodeBootloader = 64;
        private readonly string _registeredClassName;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IPeripheralsManager _peripheralsManager;
        /// <summary>
        /// Number of leading bytes stripped from mainboard and bootloader packages before they are
        /// sent to the printer.
        /// </summary>
        private const int MainboardImageOffset = 36;

        private ITimer _installerCheckTimer;
        private readonly FileSystemWatcher _fileSystemWatcher;
        private readonly ITimer _bundleInstallerMonitoringTimer;

        /// <summary>
        /// Executes queued manager work. Here it is used only so that OnUpdateGotVersion runs on
        /// its general queue.
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;

        // Define queues for the FirmwareUpdateManager
        private enum ManagerQueues
        {
            GeneralMessageQueue = 0,

            // Add No more
            NumOfQueues
        }

        /// <summary>
        /// Every dependency except errorHandler, which goes to the base class, is null-checked
        /// here. Construction also starts background installer checks and subscribes to router and
        /// print manager events, so the object is live as soon as this returns.
        /// </summary>
        public FirmwareUpdateManager(
            TimeSpan mainboardFirmwareUpdateTimeout,
            TimeSpan headboardFpgaUpdateTimeout,
            IPrintManager printManager,
            IMessageRouter messageRouter,
            IFirmwarePackager firmwarePackager,
            ITimer timer,
            IStartupSequence startupSequence,
            IErrorHandler errorHandler,
            IParameterRepository paramterRepository,
            IMachineConfiguration machineConfiguration,
            IPeripheralsManager peripheralsManager)
            : base(errorHandler)
        {
            if (printManager == null) throw new ArgumentNullException("printManager");
            if (messageRouter == null) throw new ArgumentNullException("messageRouter");
            if (firmwarePackager == null) throw new ArgumentNullException("firmwarePackager");
            if (timer == null) throw new ArgumentNullException("timer");
            if (startupSequence == null) throw new ArgumentNullException("startupSequence");
            if (paramterRepository == null) throw new ArgumentNullException("paramterRepository");
            if (machineConfiguration == null) throw new ArgumentNullException("machineConfiguration");
            if (peripheralsManager == null) throw new ArgumentNullException("peripheralsManager");

            _mainboardFpgaUpdateTimeout = mainboardFirmwareUpdateTimeout;
            _headboardFpgaUpdateTimeout = headboardFpgaUpdateTimeout;
            // For example, a 5-minute headboard timeout gives the secondary board a 15-minute
            // watchdog.
            _secondaryboardFpgaUpdateTimeout = headboardFpgaUpdateTimeout.Add(TimeSpan.FromMinutes(10));
            _printManager = printManager;
            _paramterRepository = paramterRepository;
            _messageRouter = messageRouter;
            _firmwarePackager = firmwarePackager;
            _timer = timer;
            _startupSequence = startupSequence;
             _machineConfiguration = machineConfiguration;
            _peripheralsManager = peripheralsManager;

            _headboardUpdateLock = new object();
            _secondaryboardUpdateLock = new object();
            _mainboardFpgaUpdateLock = new object();
            _bootloaderUpdateLock = new object();

            // One-shot, so each start covers exactly one image. Elapse calls UpdateTimeout, which
            // cancels the current work and raises a restart error.
            timer.AutoReset = false;
            timer.Elapsed += (sender, args) => UpdateTimeout();
            // Stays null until OnUpdateGotVersion runs. CallVersion polls on this value, and every
            // printer version getter depends on it.
            FirmwareVersion = null;

            // Makes sure the history folder exists before CreateVersionFolder writes into it.
            CheckHistoryVersionFolder();

            // One-shot 30-second timer. Its handler does not restart it, so it triggers a single
            // installer check after construction; later checks come from the file watcher or
            // RefreshInstalledVersions.
            _installerCheckTimer = new SaferTimer(autoReset: false) { Interval = 30000 };
            _installerCheckTimer.Elapsed += InstallerCheckTimerElapsed;
            _installerCheckTimer.Start();

            // Created but not started here. LaunchInstaller starts it to watch for the end of a
            // bundle installation.
            _bundleInstallerMonitoringTimer  = new SaferTimer(autoReset: false) { Interval = 30000 };
            _bundleInstallerMonitoringTimer.Elapsed += BundleInstallerMonitoringTimerElapsed;

            // Watches the new-versions directory for created, deleted or renamed files. Content
            // changes alone raise no event, because Changed is not subscribed.
            _fileSystemWatcher = new FileSystemWatcher { Path = InstallerMethods.NewVersionsDirectoryPath};
            _fileSystemWatcher.Created += FileSystemWatcherUpdated;
            _fileSystemWatcher.Deleted += FileSystemWatcherUpdated;
            _fileSystemWatcher.Renamed += FileSystemWatcherUpdated;
            _fileSystemWatcher.EnableRaisingEvents = true;

             // Full type name of this class. It serves as PrinterStatusClientName and names the
             // executer.
             _registeredClassName = MethodInfo.GetCurrentMethod().DeclaringType.FullName; 
               // Instantiate the ManagerExecuter and define the queues
          _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);

            // The router feed stops the watchdog when a firmware update resource arrives. The
            // print manager feeds drive package sequencing and completion handling.
            messageRouter.ResourceReceived += OnMessageRouterResourceReceived;
            _printManager.PropertyChanged += OnPrintManagerPropertyChanged;
            _printManager.FirmwareUpdateEventHandler += OnFirmwareUpdateEvent;

            _isManualSecondaryBoardLoad = false;
            _bootloaderUpgradeType = BootloaderUpgradeType.NoUpgrade;
            _isMainboardFlashMandatory = false;

            // Publishes this instance so other components can resolve IFirmwareUpdateManager.
            InterfaceRepository.Add(typeof(IFirmwareUpdateManager), this);
        }

        /// <summary>
        /// Identifies this client to the printer's status-client registry. Its value is the full
        /// type name captured in the constructor.
        /// </summary>
        public string PrinterStatusClientName
        {
            get { return _registeredClassName; }
        }

        /// <summary>
        /// Carries the new value alongside the property name. Every place that notifies "CanUpdate"
        /// raises it as well.
        /// </summary>
        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        public event EventHandler<FirmwareUpdateManagerEventArgs> FirmwareUpdateManagerEventHandler;

        public IVersionResource FirmwareVersion { get; private set; }

        /// <summary>
        /// Only ever set to true in this class. SetPendingFirmwareUpdate is the sole writer.
        /// </summary>
        public bool FirmwareUpdatePending { get; private set;}

        public bool IsUpdatingHeadboardFpga { get; private set; }
        /// <summary>
        /// Raises WithValuePropertyChanged only on an actual change, so repeated false assignments
        /// from the completion paths stay silent.
        /// </summary>
        public bool IsUpdatingSecondaryboardFpga
        {
            get { return _isUpdatingSecondaryboardFpga; }
            private set
            {
                if (value == _isUpdatingSecondaryboardFpga) return;

                _isUpdatingSecondaryboardFpga = value;
                WithValuePropertyChanged?.RaiseEvent(this,new PropertyChangedWithValueEventArgs("IsUpdatingSecondaryboardFpga", value));
            }
        }
        public bool IsUpdatingMainboardFpga { get; private set; }
        public bool IsUpdatingMainboardPlusFpga { get; private set; }
        public bool IsUpdatingBootloader { get; private set; }
        public bool IsInstallerReadyToLaunch { get; private set; }
        public bool IsUsbInstallerReadyToLaunch { get; private set; }
        public uint FirmwareUpdateProgressIndex { get; private set; }

        /// <summary>
        /// Setting it to the same value raises nothing. Each completion ORs in its bit, so after
        /// headboard (1) and mainboard-plus-FPGA (16) succeed the value is 17.
        /// </summary>
        public uint CompletedPackages
        {
            get { return _completedPackages; }
            private set
            {
                if (value == _completedPackages) return;

                _completedPackages = value;
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CompletedPackages", value));
            }
        }

        public IFirmwarePackager FirmwarePackager
        {
            get { return _firmwarePackager; }
        }

        /// <summary>
        /// May stay null. CheckInstallerUpdates uses it with a null-conditional call to clear
        /// installer alerts.
        /// </summary>
        public IErrorManager ErrorManagerReference
        {
            get { return _errorManager; }
            set
            {
                if (value == _errorManager) return;

                _errorManager = value;
            }
        }

        /// <summary>
        /// Requires _printManager.Printer to be available. The registration uses the name from
        /// PrinterStatusClientName.
        /// </summary>
        public void RegisterToPrinter()
        {
            _printManager.Printer.RegisterToPrinterStatusClients(this);
        }

        /// <summary>
        /// Handles a single buffer for a single image. The else-if chain checks bits in the order
        /// 16, 8, 1, 32, 64, so with upgradeCode 17 the buffer is treated as a mainboard-plus-FPGA
        /// package only. A failed validation returns the matching Invalid flag without staging
        /// anything. A code that matches none of the bits leaves status 0 and still calls
        /// PrepareUpgrade with all-null buffers.
        /// </summary>
        public FirmwarePackageState Update(uint upgradeCode, byte[] bytesBuffer) 
        {
            // Throws instead of returning a state, so callers should check CanUpdate first.
            if (!CanUpdate) throw new InvalidOperationException("Device not in an updatable state.");

            _upgradeCode = upgradeCode;
            var status = 0;
            byte[] mainboardFwPlusFpgaBytes = null;
            byte[] mainboardFpgaBytes = null;
            byte[] headboardFpgaBytes = null;
            byte[] bootloaderBytes = null;
            byte[] secondaryFpgaBytes = null;
            var isBootloaderUpgrade = false;

            if ((_upgradeCode & UpgradeCodeMainboardFwPlusFpga) != 0)
            {
                mainboardFwPlusFpgaBytes = bytesBuffer;

                var isValid = _firmwarePackager.Validate(MainboardFwPlusFpgaWord, new MemoryStream(mainboardFwPlusFpgaBytes));

                if (!isValid)
                { 
                    status |= (int) FirmwarePackageState.MainboardFwPlusFpgaInvalid;
                    mainboardFwPlusFpgaBytes = null;
                }
            }
            else if ((_upgradeCode & UpgradeCodeMainboardFpga) != 0)
            {
                mainboardFpgaBytes = bytesBuffer;

                var isValid = _firmwarePackager.Validate(0, new MemoryStream(mainboardFpgaBytes));

                if (!isValid)
                {
                    status |= (int)FirmwarePackageState.MainboardFpgaInvalid;
                    mainboardFpgaBytes = null;
                }
            }
            else if ((_upgradeCode & UpgradeCodeHeadboardFpga) != 0)
            {
                headboardFpgaBytes = bytesBuffer;

                var isValid = _firmwarePackager.Validate(HeadboardFpgaWord, new MemoryStream(headboardFpgaBytes));

                if (!isValid)
                {
                    status |= (int)FirmwarePackageState.HeadboardFpgaInvalid;
                    headboardFpgaBytes = null;
                }
            }
            else if ((_upgradeCode & UpgradeCodeSecondaryboardFpga) != 0)
            {
                secondaryFpgaBytes = bytesBuffer;

                var isValid = _firmwarePackager.Validate(HeadboardFpgaWord, new MemoryStream(secondaryFpgaBytes));

                if (!isValid)
                {
                    status |= (int)FirmwarePackageState.SecondaryFpgaInvalid;
                    secondaryFpgaBytes = null;
                }
                else
                {
                    // Marks the board as loading as soon as the package validates, before any
                    // version comparison, and records that this load was requested by hand.
                    _printManager.IsSecondaryBoardLoading = true;
                    _isManualSecondaryBoardLoad = true;
                }
                    
            }
            else if ((_upgradeCode & UpgradeCodeBootloader) != 0)
            {
                bootloaderBytes = bytesBuffer;

                var isValid = _firmwarePackager.Validate(MainboardFwPlusFpgaWord, new MemoryStream(bootloaderBytes));

                if (!isValid)
                {
                    status |= (int)FirmwarePackageState.BootloaderInvalid;
                    bootloaderBytes = null;
                }
                else
                {
                    // This reason value is not UpgradeOnlyMandatoryForBootloaderProblem, so the
                    // PowerOn handler finishes the bootloader path with a Completed event instead
                    // of re-entering firmware update mode.
                    _bootloaderUpgradeType = BootloaderUpgradeType.BootloaderIsTheReason;
                    isBootloaderUpgrade = true;

                }
            }

            if (status == 0)
            {
                // A pure bootloader code (exactly 64) is not written to the registry upgrade-code
                // key. Combined codes are written.
                if (_upgradeCode != UpgradeCodeBootloader)
                    SetFirmwareUpgradeCode(_upgradeCode);

                PrepareUpgrade(mainboardFwPlusFpgaBytes, mainboardFpgaBytes, bootloaderBytes, headboardFpgaBytes, secondaryFpgaBytes, false, isBootloaderUpgrade);

                // The event reports status 0 here, which the caller reads as "accepted".
                FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs((FirmwarePackageState)status));
            }

            return (FirmwarePackageState)status;
        }

        /// <summary>
        /// Validates every supplied buffer independently and ORs each failure into the result. Each
        /// failure is also logged and raised as a FirmwareUpgradeError. Staging happens only if all
        /// supplied buffers are valid. isGoldenOrOld forces PrepareUpgrade to stage images even
        /// when versions match. Unlike Update, this method neither checks CanUpdate nor writes the
        /// upgrade code to the registry.
        /// </summary>
        public FirmwarePackageState UpdateRaw(uint upgradeCode, bool isGoldenOrOld, byte[] mainboardPlusFpgaBytes = null, byte[] mainboardFpgaBytes = null,
            byte[] headboardFwBytes = null, byte[] headboardFpgaBytes = null, byte[] secondaryFpgaBytes = null, byte[] bootloaderBytes = null)
        {
            var isBootloaderUpgrade = false;
            _upgradeCode = upgradeCode;
            var status = 0;
            
            if (mainboardPlusFpgaBytes != null)
            {
                var isValid = _firmwarePackager.Validate(MainboardFwPlusFpgaWord, new MemoryStream(mainboardPlusFpgaBytes));

                if (!isValid)
                {
                    status |= (int)FirmwarePackageState.MainboardFwPlusFpgaInvalid;
                    mainboardPlusFpgaBytes = null;
                    Logger.Log(LogLevel.Error, "Mainboard FW upgrade package invalid");
                    RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                }
            }
                if (bootloaderBytes != null)
                {
                    var isValid = _firmwarePackager.Validate(MainboardFwPlusFpgaWord, new MemoryStream(bootloaderBytes));

                    if (!isValid)
                    {
                        status |= (int)FirmwarePackageState.BootloaderInvalid;
                        bootloaderBytes = null;
                        Logger.Log(LogLevel.Error, "Bootloader package invalid");
                        RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                    }
                    else
                    {
                        isBootloaderUpgrade = true;
                        // Tags the bootloader flash as mandatory. After it completes at PowerOn,
                        // the manager asks the print manager to re-enter firmware update mode
                        // instead of finishing.
                        _bootloaderUpgradeType = BootloaderUpgradeType.UpgradeOnlyMandatoryForBootloaderProblem;
                    }
                }

                if (mainboardFpgaBytes != null)
                {
                    var isValid = _firmwarePackager.Validate(1, new MemoryStream(mainboardFpgaBytes));

                    if (!isValid)
                    {
                        status |= (int)FirmwarePackageState.MainboardFpgaInvalid;
                        mainboardFpgaBytes = null;

                        Logger.Log(LogLevel.Error, "Mainboard FPGA FW upgrade package invalid");
                        RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                    }
                }

                if (headboardFwBytes != null)
                {
                    var isValid = _firmwarePackager.Validate(1, new MemoryStream(headboardFwBytes));

                    if (!isValid)
                    {
                        status |= (int)FirmwarePackageState.HeadboardFwInvalid;
                        headboardFwBytes = null;

                        Logger.Log(LogLevel.Error, "Headboard FW upgrade package invalid");
                        RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                    }
                }

                if (headboardFpgaBytes != null)
                {
                    var isValid = _firmwarePackager.Validate(HeadboardFpgaWord, new MemoryStream(headboardFpgaBytes));

                    if (!isValid)
                    {
                        status |= (int)FirmwarePackageState.HeadboardFpgaInvalid;
                        headboardFpgaBytes = null;

                        Logger.Log(LogLevel.Error, "Headboard FPGA FW upgrade package invalid");
                        RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                    }
                }

                if (secondaryFpgaBytes != null)
                {
                    var isValid = _firmwarePackager.Validate(HeadboardFpgaWord, new MemoryStream(secondaryFpgaBytes));

                    if (!isValid)
                    {
                        status |= (int)FirmwarePackageState.SecondaryFpgaInvalid;
                        secondaryFpgaBytes = null;

                        Logger.Log(LogLevel.Error, "Secondary FPGA FW upgrade package invalid");
                        RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                    }
                }

                // With status 0 every non-null buffer passed validation. Invalid buffers were
                // nulled above, but none of them reach PrepareUpgrade in that case.
                if (status == 0)
                {
                    PrepareUpgrade(mainboardPlusFpgaBytes, mainboardFpgaBytes, bootloaderBytes, headboardFpgaBytes, secondaryFpgaBytes, isGoldenOrOld, isBootloaderUpgrade);

                    FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs((FirmwarePackageState)status));
                }
                else
                {
                    Logger.Log(LogLevel.Info, "No valid firmware upgrade packages found!");
                }

                return (FirmwarePackageState)status; 
        }

        /// <summary>
        /// True only when the manager is enabled, no mainboard, bootloader or secondary image is
        /// staged, the watchdog is idle, and the print manager is in CoolDown, Initialized,
        /// PrintStartedPackageUploaded, PrintPaused or PrintFailed. A staged headboard image does
        /// not block it.
        /// </summary>
        public bool CanUpdate
        {
            get
            {
                return 
                    IsEnabled && MainboardPlusFpgaBytes == null && MainboardFpgaBytes == null && BootloaderBytes == null &&
                    SecondaryboardFpgaBytes == null && !_timer.Enabled && 
                    (_printManager.Status == PrintManagerStatus.CoolDown || 
                    _printManager.Status == PrintManagerStatus.Initialized || 
                    _printManager.Status == PrintManagerStatus.PrintStartedPackageUploaded ||
                    _printManager.Status == PrintManagerStatus.PrintPaused ||
                    _printManager.Status == PrintManagerStatus.PrintFailed);
            }
        }

        /// <summary>
        /// Skips redundant calls. When the value does change it re-notifies CanUpdate, since
        /// IsEnabled is one of its terms.
        /// </summary>
        public override void SetEnabled(bool enabled)
        {
            if(IsEnabled == enabled) return;
            
            base.SetEnabled(enabled);

            NotifyPropertyChanged("CanUpdate");
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
        }

        public void CancelUpdate()
        {
            // Does nothing when no image has started or after the source was disposed and nulled
            // in the cancel path.
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Compares the versions PrepareUpgrade stored in the registry with what the printer now
        /// reports, for each bit in code. It returns the first mismatch's error code. The finally
        /// block always deletes the upgrade registry keys and archives the installer and database,
        /// even on an early failure return or an exception.
        /// </summary>
        public Tuple<bool, uint> ValidateInstallation(uint code)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"Start ValidateInstallation: code - {code}");
                // Blocks for up to about 15 seconds until the printer version has been received.
                // Without it the printer-side values below could be empty.
                CallVersion();
                if ((code & UpgradeCodeHeadboardFpga) != 0)
                {
                    var packageFirmwareVersion = GetFirmwareVersionString(FirmwareImageType.HeadboardFpga);
                    Logger.Log(LogLevel.Info, $"HeadboardFpga version from package file: {packageFirmwareVersion}");
                    Logger.Log(LogLevel.Info, $"Set to DB HeadboardFpga version - {packageFirmwareVersion} from package.");
                    // Records the package version in the parameter repository before the
                    // comparison, so the value is stored even when validation then fails.
                    _paramterRepository.SetStringValue(ParameterIDs.HeadboardFpgaPartNumber, packageFirmwareVersion);
                    var printerFirmwareVersion = GetPrinterFirmwareVersion(FirmwareImageType.HeadboardFpga);
                    Logger.Log(LogLevel.Info, $"HeadboardFpga version from printer: {printerFirmwareVersion}");
                    if (packageFirmwareVersion != printerFirmwareVersion)
                    {
                        Logger.Log(LogLevel.Info, $"FW upgrade validation failed. Failed to upgrade Headboard.");
                        return new Tuple<bool, uint>(false, CycloneErrorsAlerts.FailedUpgradeHeadboard.Code);
                    }
                }
                if ((code & UpgradeCodeMainboardFpga) != 0)
                {
                    var packageFirmwareVersion = GetFirmwareVersionString(FirmwareImageType.MainboardFpga);
                    Logger.Log(LogLevel.Info, $"MainboardFpga version from package file: {packageFirmwareVersion}");
                    var printerFirmwareVersion = GetPrinterFirmwareVersion(FirmwareImageType.MainboardFpga);
                    Logger.Log(LogLevel.Info, $"MainboardFpga version from printer: {printerFirmwareVersion}");
                    if (packageFirmwareVersion != printerFirmwareVersion)
                    {
                        Logger.Log(LogLevel.Info, $"FW upgrade validation failed. Failed to upgrade Mainboard.");
                        return new Tuple<bool, uint>(false, CycloneErrorsAlerts.FailedUpgradeMainboard.Code);
                    }
                }
                if ((code & UpgradeCodeMainboardFwPlusFpga) != 0)
                {
                    var packageFirmwareVersion = GetFirmwareVersionString(FirmwareImageType.FirmwarePlusFpga);
                    Logger.Log(LogLevel.Info, $"MainboardFwPlusFpga version from package file: {packageFirmwareVersion}");
                    Logger.Log(LogLevel.Info, $"Set to DB MainboardFwPlusFpga version - {packageFirmwareVersion} from package.");
                    _paramterRepository.SetStringValue(ParameterIDs.FirmwarePlusFpgaPartNumber, packageFirmwareVersion);
                    var printerFirmwareVersion = GetPrinterFirmwareVersion(FirmwareImageType.FirmwarePlusFpga);
                    Logger.Log(LogLevel.Info, $"MainboardFwPlusFpga version from printer: {printerFirmwareVersion}");
                    if (packageFirmwareVersion != printerFirmwareVersion)
                    {
                        Logger.Log(LogLevel.Info, $"FW upgrade validation failed. Failed to upgrade Mainboard.");
                        return new Tuple<bool, uint>(false, CycloneErrorsAlerts.FailedUpgradeMainboard.Code);
                    }
                }

                if ((code & UpgradeCodeSecondaryboardFpga) != 0)
                {
                    var packageFirmwareVersion = GetFirmwareVersionString(FirmwareImageType.SecondaryboardFpga);
                    Logger.Log(LogLevel.Info, $"MaterialFwFpga version from package file: {packageFirmwareVersion}");
                    Logger.Log(LogLevel.Info, $"Set to DB MaterialBoard version - {packageFirmwareVersion} from package.");
                    _paramterRepository.SetStringValue(ParameterIDs.MaterialBoardPartNumber, packageFirmwareVersion);
                    var printerFirmwareVersion = GetPrinterFirmwareVersion(FirmwareImageType.SecondaryboardFpga);
                    Logger.Log(LogLevel.Info, $"MaterialFwFpga version from printer: {printerFirmwareVersion}");
                    // Fails only when the versions differ and the printer reports something other
                    // than "0". For example, "1.2" against "0" passes.
                    if (CheckSecondaryBoardVersion(packageFirmwareVersion, printerFirmwareVersion))
                    {
                        Logger.Log(LogLevel.Info, $"FW upgrade validation failed. Failed to upgrade Materialboard.");
                        return new Tuple<bool, uint>(false, CycloneErrorsAlerts.FailedUpgradeMaterialboard.Code);
                    }
                }

                Logger.Log(LogLevel.Info, $"Set to DB InstalledMachineType - {_machineConfiguration.MachineType} .");
                // Reached only when all requested checks passed. It records the configured machine
                // type as installed.
                _paramterRepository.SetStringValue(ParameterIDs.InstalledMachineType, _machineConfiguration.MachineType.ToString());
            }
            finally
            {
                DeleteRegistryKeys(code);
                Logger.Log(LogLevel.Info , "Create DB backup and move the installer");
                CreateVersionFolder();
            }
            return new Tuple<bool, uint>(true, CycloneErrorsAlerts.None.Code);
        }

        public void SetPendingFirmwareUpdate()
        {
            FirmwareUpdatePending = true;
        }

        /// <summary>
        /// Starts the configured startup sequence in maintenance mode at its first operation. It
        /// does nothing when no sequence is defined.
        /// </summary>
        public void RunStartupSequence()
        {
            Console.WriteLine(@"Running startup sequence");
            if (_startupSequence.StartupSequence != null)
            {
                _printManager.StartInMaintenance(_startupSequence.StartupSequence.UniqueName, _startupSequence.StartupSequence.FirstOperationIndex);
            }
        }

        /// <summary>
        /// Maps an image type to the matching getter. Types without a case, and any exception,
        /// yield an empty string, which will not match a non-empty package version.
        /// </summary>
        private string GetPrinterFirmwareVersion(FirmwareImageType code)
        {
            try
            {
                var value = string.Empty;
                switch (code)
                {
                    case FirmwareImageType.HeadboardFpga:
                        value = GetHeadboardFpgaVersion();
                        Logger.Log(LogLevel.Info, $@"FW version from printer: {value}");
                        break;
                    case FirmwareImageType.SecondaryboardFpga:
                        value = GetSecondaryboardFpgaVersion();
                        Logger.Log(LogLevel.Info, $@"Secondary Board version from printer: {value}");
                        break;
                    case FirmwareImageType.FirmwarePlusFpga:
                        value = GetFirmwareVersion();
                        Logger.Log(LogLevel.Info, $@"FW version from printer: {value}");
                        break;
                    case FirmwareImageType.MainboardFpga:
                        value = GetFirmwareFpgaVersion();
                        Logger.Log(LogLevel.Info, $@"FW FPGA version from printer: {value}");
                        break;
                    case FirmwareImageType.ExpansionBoard:
                        value = GetExpansionBoardVersion();
                        Logger.Log(LogLevel.Info, $@"Expansion Board version from printer: {value}");
                        break;
                }

                return value;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $@"Exception {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Polls once per second and checks the deadline after each wait, so it gives up after
        /// roughly 15 polls. It blocks the calling thread and returns normally on timeout, leaving
        /// FirmwareVersion null for the callers.
        /// </summary>
        private void CallVersion()
        {
            try
            {
                if (FirmwareVersion != null)
                { 
                    Logger.Log(LogLevel.Info, "_firmwareVersion is not null");
                    return;
                }
                Logger.Log(LogLevel.Info, "Waiting until _firmwareVersion is read...");
                var nCount = 0;
                var timeout = DateTime.Now + TimeSpan.FromMilliseconds(15000);
                while (FirmwareVersion == null)
                {
                    nCount++;
                    Task.Delay(1000).Wait();

                    Logger.Log(LogLevel.Info, $"+++CallVersion: nCount = {nCount}, isVersionRead = {FirmwareVersion != null}");

                    if (FirmwareVersion == null && timeout <= DateTime.Now)
                    {
                        Logger.Log(LogLevel.Error, "CallVersion: returned with a timeout");
                        break;
                    }
                }

                Logger.Log(LogLevel.Info, $"+++CallVersion: finished: nCount = {nCount}, isVersionRead = {FirmwareVersion != null}");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $@"Exception {ex.Message}");
            }
        }

        private string GetFirmwareVersion()
        {
            try
            {
                return FirmwareVersion.FirmwareVersion;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $@"Exception {ex.Message}");
                return string.Empty;
            }
        }

        private string GetFirmwareFpgaVersion()
        {
            try
            {
                return FirmwareVersion.MainBoardFpgaVersion;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $@"Exception {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds Year-Version-Month-Day as two-digit uppercase hex. For example, Year 33, Version
        /// 5, Month 12, Day 9 gives "21-05-0C-09". A null FirmwareVersion throws inside the try
        /// block and yields an empty string.
        /// </summary>
        private string GetHeadboardFpgaVersion()
        {
            try
            {
                var value = string.Empty;
                
                value += $"{FirmwareVersion.Headboard.Year.ToString("X2")}-";
                value += $"{FirmwareVersion.Headboard.Version.ToString("X2")}-";
                value += $"{FirmwareVersion.Headboard.Month.ToString("X2")}-";
                value += $"{FirmwareVersion.Headboard.Day.ToString("X2")}";
                return value;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $@"Exception {ex.Message}");
                return string.Empty;
            }
        }

        private string GetSecondaryboardFpgaVersion()
        {
            try
            {
                // UniJet machines report the secondary board through the daughter board version.
                // All other machine types use the Tmb version.
                return _machineConfiguration.MachineType == MachineType.UniJet ? FirmwareVersion.DaughterBoardVersion.Version : FirmwareVersion.Tmb.Version;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $@"Exception {ex.Message}");
                return string.Empty;
            }
        }

        private string GetExpansionBoardVersion()
        {
            try
            {
                return FirmwareVersion.ExpansionBoardVersion;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $@"Exception {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Decides which validated images actually need flashing, and stages them by setting the
        /// byte properties. Each staging triggers a CanUpdate notification. The order matters: the
        /// headboard and secondary steps can set _isMainboardFlashMandatory, which the
        /// mainboard-plus-FPGA step reads last.
        /// </summary>
        private void PrepareUpgrade(byte[] mainboardFwBytes, byte[] mainboardFpgaBytes, byte[] bootloaderBytes, byte[] headboardFpgaBytes, 
            byte[] secondaryFpgaBytes, bool isGoldenOrOld, bool isBootloaderUpgrade)
        {
            _isMainboardFlashMandatory = false;
            if ((_upgradeCode & UpgradeCodeHeadboardFpga) != 0)
            {
                CallVersion();
                var firmwareNewFpgaVersion = _firmwarePackager.GetHeadboardFpgaVersion(headboardFpgaBytes);
                Logger.Log(LogLevel.Info, $"HeadboardFpga version from package file: {firmwareNewFpgaVersion}");
                SetFirmwareVersionString(FirmwareImageType.HeadboardFpga, firmwareNewFpgaVersion);
                var printerFirmwareVersion = GetPrinterFirmwareVersion(FirmwareImageType.HeadboardFpga);

                Logger.Log(LogLevel.Info, $"HeadboardFpga version from printer: {printerFirmwareVersion}");
                // The non-short-circuit | evaluates both sides, but for bools the result equals
                // ||. A version mismatch or a golden/old install stages the image.
                if (firmwareNewFpgaVersion != printerFirmwareVersion | isGoldenOrOld)
                {
                    HeadboardFpgaBytes = headboardFpgaBytes;
                    Logger.Log(LogLevel.Info, "The versions are different. Preparing to upgrade HeadboardFpga");
                    _isMainboardFlashMandatory = true;
                }
                else
                {
                    // When the headboard needs no flash, progress is reported as 99 percent under
                    // the FirmwarePlusFpga image type rather than the headboard type.
                    FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs(FirmwareUpdateManagerStatus.MainboardUpdateProgress, FirmwareImageType.FirmwarePlusFpga, 99));
                    Logger.Log(LogLevel.Info, $"The versions HeadboardFpga {firmwareNewFpgaVersion} from package file and from printer are identical.");
                }
            }

            if ((_upgradeCode & UpgradeCodeSecondaryboardFpga) != 0)
            {
                var secondaryboardNewFpgaVersion = _firmwarePackager.GetSecondaryBoardPackageVersion(secondaryFpgaBytes);
                Logger.Log(LogLevel.Info, $"SecondaryFpga version from package file: {secondaryboardNewFpgaVersion}");
                SetFirmwareVersionString(FirmwareImageType.SecondaryboardFpga, secondaryboardNewFpgaVersion);
                var printerFirmwareVersion = GetPrinterFirmwareVersion(FirmwareImageType.SecondaryboardFpga);

                Logger.Log(LogLevel.Info, $"SecondaryBoardFpga version from printer: {printerFirmwareVersion}");
                // Stages the image when the versions differ (see CheckSecondaryBoardVersion), when
                // isGoldenOrOld is set, or when the load was started by hand through Update.
                if (CheckSecondaryBoardVersion(secondaryboardNewFpgaVersion, printerFirmwareVersion) | isGoldenOrOld || _isManualSecondaryBoardLoad)
                {
                    SecondaryboardFpgaBytes = secondaryFpgaBytes;
                    Logger.Log(LogLevel.Info, "The versions are different or manual upgrade. Preparing to upgrade SecondaryBoardFpga");
                    _printManager.IsSecondaryBoardLoading = true;
                    _isMainboardFlashMandatory = true;
                }
                else
                {
                    _printManager.IsSecondaryBoardLoading = false;
                    Logger.Log(LogLevel.Info, $"The versions SecondaryBoardFpga {secondaryboardNewFpgaVersion} from package file and from printer are identical.");
                }
            }

            // The mainboard FPGA image is staged without any version comparison whenever its bit
            // is set.
            if ((_upgradeCode & UpgradeCodeMainboardFpga) != 0)
            {
                var firmwareNewFpgaVersion = _firmwarePackager.GetMainboardFpgaVersion(mainboardFpgaBytes);
                SetFirmwareVersionString(FirmwareImageType.MainboardFpga, firmwareNewFpgaVersion);
                MainboardFpgaBytes = mainboardFpgaBytes;
                Logger.Log(LogLevel.Info, "Preparing to upgrade MainboardFpga");
            }

            if ((_upgradeCode & UpgradeCodeMainboardFwPlusFpga) != 0)
            {
                var firmwareNewFwVersion = _firmwarePackager.GetMainboardPackageVersion(mainboardFwBytes);
                Logger.Log(LogLevel.Info, $"MainboardFwPlusFpga version from package file: {firmwareNewFwVersion}");
                SetFirmwareVersionString(FirmwareImageType.FirmwarePlusFpga, firmwareNewFwVersion);
                var printerFirmwareVersion = GetPrinterFirmwareVersion(FirmwareImageType.FirmwarePlusFpga);
                Logger.Log(LogLevel.Info, $"MainboardFwPlusFpga version from printer: {printerFirmwareVersion}");
                if (firmwareNewFwVersion != printerFirmwareVersion | isGoldenOrOld || _isMainboardFlashMandatory)
                {
                    // Strips the 36-byte prefix. For example, a 1000-byte package stages a
                    // 964-byte image. A buffer shorter than 36 bytes makes SubArray throw, because
                    // the computed length is negative.
                    MainboardPlusFpgaBytes = SubArray(mainboardFwBytes, MainboardImageOffset);
                    Logger.Log(LogLevel.Info, "The versions are different or need mandatory Mainboard upgrade. Preparing to upgrade MainboardFwPlusFpga");

                    // The bootloader image is staged only inside this branch, so it needs the
                    // mainboard-plus-FPGA bit and a mainboard flash decision.
                    if (isBootloaderUpgrade)
                    {
                        BootloaderBytes = SubArray(bootloaderBytes, MainboardImageOffset);
                        Logger.Log(LogLevel.Info, "Preparing to upgrade BootLoader");
                    }
                }
                else
                {
                    // Tells the print manager that no board is flashed this time.
                    // CompleteWithoutBoardsFlashCase is the matching completion path.
                    _printManager.IsUpgradeWithoutBoardsFlash = true;
                    Logger.Log(LogLevel.Info, $"No need to flash MainboardFwPlusFpga. The version MainboardFwPlusFpga {firmwareNewFwVersion} from package file and from printer are identical. ");
                }  
            }

            NotifyPropertyChanged("CanUpdate");
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
        }

        /// <summary>
        /// Returns true only when the two strings differ and the printer value is not "0". For
        /// example: ("1.2", "1.1") gives true, ("1.2", "0") gives false, and ("1.1", "1.1") gives
        /// false.
        /// </summary>
        private bool CheckSecondaryBoardVersion(string secondaryBoardPackageVersion, string secondaryBoardFWVersion)
        {
            var res = false;

            if ((secondaryBoardPackageVersion != secondaryBoardFWVersion) && (!secondaryBoardFWVersion.Equals("0")))
                return !res;
            return res;
        }

        /// <summary>
        /// Runs on the one-shot watchdog. It cancels the shared token for every image still flagged
        /// as updating, then always raises FirmwareUpgradeRestart. The logged duration shows the
        /// headboard timeout when the headboard is updating, and the mainboard timeout otherwise.
        /// </summary>
        void UpdateTimeout()
        {
            LogLevel level = LogLevel.Error;
            Logger.Log(level, $"UpdateTimeout after {(IsUpdatingHeadboardFpga ? _headboardFpgaUpdateTimeout.TotalSeconds : _mainboardFpgaUpdateTimeout.TotalSeconds)}");

            if (IsUpdatingHeadboardFpga)
            {
                Logger.Log(LogLevel.Error,$@"HDB FPGA Programming Timeout, cancelling...");
                _cancellationTokenSource.Cancel();
            }

            if (IsUpdatingSecondaryboardFpga)
            {
                Logger.Log(LogLevel.Error, $@"Secondaryboard FPGA Programming Timeout, cancelling...");
                _cancellationTokenSource.Cancel();
            }

            if (IsUpdatingMainboardFpga)
            {
                Logger.Log(LogLevel.Error, $@"Mainboard FPGA programming timeout, cancelling...");
                _cancellationTokenSource.Cancel();
            }
            if (IsUpdatingMainboardPlusFpga)
            {
                Logger.Log(LogLevel.Error, $@"Mainboard Plus FPGA programming timeout, cancelling...");
                _cancellationTokenSource.Cancel();
            }
            if (IsUpdatingBootloader)
            {
                Logger.Log(LogLevel.Error, $@"Bootloader programming timeout, cancelling...");
                _cancellationTokenSource.Cancel();
            }
            RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeRestart.Code);
        }

        /// <summary>
        /// Any firmware update resource from the router stops the watchdog. It then re-notifies
        /// CanUpdate, because an idle timer is one of its terms.
        /// </summary>
        private void OnMessageRouterResourceReceived(object sender, ResourceEventArgs<IResource> e)
        {
            if (!(e.Resource is IFirmwareUpdateResource)) return;

            _timer.Stop();

            NotifyPropertyChanged("CanUpdate");
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
        }

        /// <summary>
        /// async void handler for print manager status changes. Reaching Initialized starts the
        /// next staged image. Reaching PowerOn is treated as the finish of mainboard-plus-FPGA,
        /// mainboard FPGA and bootloader programming, whichever flags are set.
        /// </summary>
        private async void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Status") Logger.Log(LogLevel.Info, $"PropertyChanged; PrintManagerStatus = {_printManager.Status}; PrinterStatus = {_printManager.Printer.Status}");
            switch (e.PropertyName)
            {
                case "Status":
                    if (_printManager.Status == PrintManagerStatus.Initialized)
                    {
                        UpdatePackages();
                    }

                    if (_printManager.Status == PrintManagerStatus.PowerOn)
                    {
                        if (IsUpdatingMainboardPlusFpga)
                        {
                            ReceivedCompletionEvent(FirmwareImageType.FirmwarePlusFpga);
                            RaiseCompletedEvent(FirmwareUpdateManagerStatus.Completed, 0);
                            Logger.Log(LogLevel.Info, $"SetFirmwareUpgradeStage = Stage2");
                            // Stage 2 and the machine type go to the registry so the next step of
                            // the upgrade can see that the mainboard flash finished.
                            SetFirmwareUpgradeStage(2);
                            _timer.Stop();
                        }

                        if (IsUpdatingMainboardFpga) ReceivedCompletionEvent(FirmwareImageType.MainboardFpga);

                        if (IsUpdatingBootloader)
                        {
                            Logger.Log(LogLevel.Info, $"IsUpdatingBootloader ReceivedCompletionEvent BootloaderUpgradeType is {_bootloaderUpgradeType}");
                            ReceivedCompletionEvent(FirmwareImageType.Bootloader);
                            // A bootloader flash marked as mandatory re-enters firmware update
                            // mode with a one-minute limit, and a false result raises
                            // FirmwareUpgradeError. Other bootloader flashes complete here.
                            if (_bootloaderUpgradeType == BootloaderUpgradeType.UpgradeOnlyMandatoryForBootloaderProblem)
                            {
                                if (!await _printManager.EnterFirmwareUpdate(TimeSpan.FromMinutes(1)))
                                {
                                    RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                                }
                            }
                            else
                            {
                                RaiseCompletedEvent(FirmwareUpdateManagerStatus.Completed, 0);
                                _timer.Stop();
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Queues the version read on the executer's general queue instead of doing it on the
        /// caller's thread.
        /// </summary>
        public override void UpdateGotVersion()
        {
            ManagerArgsBase managerArgs = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> managerMethodAction = OnUpdateGotVersion;


            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, managerArgs,
                managerMethodAction);


        } 

        /// <summary>
        /// Caches the printer's version object. This releases any CallVersion loop that is waiting
        /// on FirmwareVersion.
        /// </summary>
        private void OnUpdateGotVersion(ManagerArgsBase args)
        {
            Logger.Log(LogLevel.Info, $"PropertyChanged; PrintManagerStatus = {_printManager.Status}; PrinterStatus = {_printManager.Printer.Status}");
                Logger.Log(LogLevel.Info, "(Got version)");
                FirmwareVersion = _printManager.Printer.Version;
        }

        /// <summary>
        /// Every staged-image setter re-notifies CanUpdate. Only MainboardFpgaBytes skips the
        /// notification when the same reference is assigned again.
        /// </summary>
        private byte[] MainboardPlusFpgaBytes
        {
            get { return _mainboardPlusFpgaBytes; }
            set
            {
                _mainboardPlusFpgaBytes = value;
                NotifyPropertyChanged("CanUpdate");
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
            }
        }

        private byte[] MainboardFpgaBytes
        {
            get { return _mainboardFpgaBytes; }
            set
            {
                if (_mainboardFpgaBytes == value) return;

                _mainboardFpgaBytes = value;
                NotifyPropertyChanged("CanUpdate");
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
            }
        }

        private byte[] BootloaderBytes
        {
            get { return _bootloaderBytes; }
            set
            {
                _bootloaderBytes = value;
                NotifyPropertyChanged("CanUpdate");
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
            }
        }

        private byte[] HeadboardFpgaBytes
        {
            get { return _headboardFpgaBytes; }
            set
            {
                _headboardFpgaBytes = value;
                NotifyPropertyChanged("CanUpdate");
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
            }
        }

        private byte[] SecondaryboardFpgaBytes
        {
            get { return _secondaryboardFpgaBytes; }
            set
            {
                _secondaryboardFpgaBytes = value;
                NotifyPropertyChanged("CanUpdate");
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
            }
        }

        /// <summary>
        /// True while any image is being programmed. The cancel path uses it to decide when the
        /// shared token source can be disposed.
        /// </summary>
        private bool IsUpdating
        {
            get
            {
                return IsUpdatingHeadboardFpga || IsUpdatingMainboardPlusFpga || IsUpdatingMainboardFpga || IsUpdatingBootloader || IsUpdatingSecondaryboardFpga;
            }
        }

        /// <summary>
        /// async void handler for print manager firmware events. Success finishes the image and may
        /// chain to the next one. Cancellation stops the watchdog and clears the image. Progress is
        /// forwarded as manager progress for headboard, mainboard and secondary images; bootloader
        /// progress is not forwarded.
        /// </summary>
        private async void OnFirmwareUpdateEvent(object sender, FirmwareUpdateEventArgs e)
        {
            switch (e.EventType)
            {
                case FirmwareUpdateEventType.UpdateSuccessful:
                    ReceivedCompletionEvent(e.ImageType);

                    if (e.ImageType == FirmwareImageType.SecondaryboardFpga)
                    {

                        // A hand-started secondary load ends here with Completed and stage 2. An
                        // automatic one asks the print manager to re-enter firmware update mode
                        // within one minute.
                        if (_isManualSecondaryBoardLoad)
                        {
                            RaiseCompletedEvent(FirmwareUpdateManagerStatus.Completed, 0);
                            SetFirmwareUpgradeStage(2);
                            _timer.Stop();
                        }
                        else
                        {
                            if (!await _printManager.EnterFirmwareUpdate(TimeSpan.FromMinutes(1)))
                            {
                                RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
                            }
                        }
                    }

                    else if ((e.ImageType == FirmwareImageType.HeadboardFpga) && !UpdatePackages())
                    {
                        RaiseCompletedEvent(FirmwareUpdateManagerStatus.Completed, 0);
                        SetFirmwareUpgradeStage(2);
                        _timer.Stop();
                    }
                    break;
                case FirmwareUpdateEventType.UpdateCancelled:

                    if (_timer.Enabled) _timer.Stop();

                    switch (e.ImageType)
                    {
                        case FirmwareImageType.HeadboardPsoc:
                            CompleteHeadboardPsocUpdate(e.EventType);
                            break;
                        case FirmwareImageType.HeadboardFpga:
                            CompleteHeadboardFpgaUpdate(e.EventType);
                            break;
                        case FirmwareImageType.FirmwarePlusFpga:
                            CompleteMainboardPlusFpgaUpdate(e.EventType);
                            break;
                        case FirmwareImageType.MainboardFpga:
                            CompleteMainboardFpgaUpdate(e.EventType);
                            break;
                        case FirmwareImageType.Bootloader:
                            CompleteBootloaderUpdate(e.EventType);
                            break;
                        case FirmwareImageType.SecondaryboardFpga:
                            CompleteSecondaryboardFpgaUpdate(e.EventType);
                            break;
                    }

                    // The token source is disposed only once no image is still updating, so a
                    // running image never loses its token.
                    if (!IsUpdating)
                    {
                        if (_cancellationTokenSource != null)
                        {
                            _cancellationTokenSource.Dispose();
                            _cancellationTokenSource = null;

                            NotifyPropertyChanged("CanUpdate");
                            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));
                        }
                    }
                    break;
            }

            if (e.EventType == FirmwareUpdateEventType.UpdateProgress)
                switch (e.ImageType)
                {
                    case FirmwareImageType.HeadboardFpga:
                    case FirmwareImageType.HeadboardPsoc:
                        FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs(FirmwareUpdateManagerStatus.HeadboardUpdateProgress, e.ImageType, e.PercentCompleted));
                        break;
                    case FirmwareImageType.MainboardFpga:
                    case FirmwareImageType.FirmwarePlusFpga:
                        FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs(FirmwareUpdateManagerStatus.MainboardUpdateProgress, e.ImageType, e.PercentCompleted));
                        break;
                    case FirmwareImageType.SecondaryboardFpga:
                        FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs(FirmwareUpdateManagerStatus.SecondaryboardUpdateProgress, e.ImageType, e.PercentCompleted));
                        break;
                }
        }

        /// <summary>
        /// Routes an image type to its completion method as a success. Image types without a case
        /// are ignored.
        /// </summary>
        private void ReceivedCompletionEvent(
            FirmwareImageType imageType)
        {
            switch (imageType)
            {
                case FirmwareImageType.HeadboardPsoc:
                    CompleteHeadboardPsocUpdate(FirmwareUpdateEventType.UpdateSuccessful);
                    break;
                case FirmwareImageType.SecondaryboardFpga:
                    CompleteSecondaryboardFpgaUpdate(FirmwareUpdateEventType.UpdateSuccessful);
                    break;
                case FirmwareImageType.HeadboardFpga:
                    CompleteHeadboardFpgaUpdate(FirmwareUpdateEventType.UpdateSuccessful);
                    break;
                case FirmwareImageType.FirmwarePlusFpga:
                    CompleteMainboardPlusFpgaUpdate(FirmwareUpdateEventType.UpdateSuccessful);
                    break;
                case FirmwareImageType.MainboardFpga:
                    CompleteMainboardFpgaUpdate(FirmwareUpdateEventType.UpdateSuccessful);
                    break;
                case FirmwareImageType.Bootloader:
                    CompleteBootloaderUpdate(FirmwareUpdateEventType.UpdateSuccessful);
                    break;
            }
        }

        /// <summary>
        /// Each Complete method clears the updating flag and the staged image; clearing the image
        /// re-notifies CanUpdate. A cancellation is then reported, while a success ORs the image's
        /// bit into CompletedPackages.
        /// </summary>
        private void CompleteMainboardPlusFpgaUpdate(FirmwareUpdateEventType eventType)
        {
            IsUpdatingMainboardPlusFpga = false;
            MainboardPlusFpgaBytes = null;
            if (eventType == FirmwareUpdateEventType.UpdateCancelled)
            {
                RaiseCancelledEvent(FirmwareImageType.FirmwarePlusFpga);
            }
            else CompletedPackages |= UpgradeCodeMainboardFwPlusFpga;
        }

        private void CompleteMainboardFpgaUpdate(FirmwareUpdateEventType eventType)
        {
            IsUpdatingMainboardFpga = false;
            MainboardFpgaBytes = null;
            if (eventType == FirmwareUpdateEventType.UpdateCancelled)
            {
                RaiseCancelledEvent(FirmwareImageType.MainboardFpga);
            }
            else CompletedPackages |= UpgradeCodeMainboardFpga;
        }

        /// <summary>
        /// Intentionally does nothing: no headboard PSoC image is ever staged here, so there is
        /// nothing to clear.
        /// </summary>
        private void CompleteHeadboardPsocUpdate(FirmwareUpdateEventType eventType)
        {
        }

        private void CompleteHeadboardFpgaUpdate(FirmwareUpdateEventType eventType)
        {
            IsUpdatingHeadboardFpga = false;
            HeadboardFpgaBytes = null;
            if (eventType == FirmwareUpdateEventType.UpdateCancelled)
            {
                RaiseCancelledEvent(FirmwareImageType.HeadboardFpga);
            }
            else CompletedPackages |= UpgradeCodeHeadboardFpga;
        }

        private void CompleteSecondaryboardFpgaUpdate(FirmwareUpdateEventType eventType)
        {
            IsUpdatingSecondaryboardFpga = false;
            SecondaryboardFpgaBytes = null;
            if (eventType == FirmwareUpdateEventType.UpdateCancelled)
            {
                RaiseCancelledEvent(FirmwareImageType.SecondaryboardFpga);
            }
            else CompletedPackages |= UpgradeCodeSecondaryboardFpga;
        }

        private void CompleteBootloaderUpdate(FirmwareUpdateEventType eventType)
        {
            IsUpdatingBootloader = false;
            BootloaderBytes = null;
            if (eventType == FirmwareUpdateEventType.UpdateCancelled)
            {
                // A cancelled bootloader flash is reported under the FirmwarePlusFpga image type.
                RaiseCancelledEvent(FirmwareImageType.FirmwarePlusFpga);
            }
            else CompletedPackages |= UpgradeCodeBootloader;
        }

        private void RaiseCancelledEvent(FirmwareImageType firmwareImageType)
        {
            FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs(FirmwareUpdateManagerStatus.Canceled, firmwareImageType, 0));
        }

        

        /// <summary>
        /// Callers pass the literal 0 as the image type, which C# implicitly converts to the enum.
        /// </summary>
        private void RaiseCompletedEvent(FirmwareUpdateManagerStatus firmwareUpdateManagerStatus, FirmwareImageType firmwareImageType)
        {
            FirmwareUpdateManagerEventHandler.RaiseEvent(this, new FirmwareUpdateManagerEventArgs(firmwareUpdateManagerStatus , firmwareImageType,0));
        }

        /// <summary>
        /// Starts at most one image, in the fixed order headboard, mainboard FPGA, bootloader,
        /// mainboard-plus-FPGA, and returns whether one started. Secondary board programming is not
        /// in this chain and starts only through the public ExecuteSecondaryboardFpgaUpdate.
        /// </summary>
        private bool UpdatePackages()
        {
            if (ExecuteHeadboardFpgaUpdate()) return true;
            if (ExecuteMainboardFpgaUpdate()) return true;
            if (ExecuteBootloaderUpdate()) return true;
            if (ExecuteMainboardPlusFpgaUpdate()) return true;

            return false;
        }

        /// <summary>
        /// Finishes an upgrade in which PrepareUpgrade decided no board needs flashing. It reports
        /// Completed and writes stage 2 without touching the watchdog.
        /// </summary>
        public void CompleteWithoutBoardsFlashCase()
        {
            Logger.Log(LogLevel.Info,"CompleteNoFlashNeededCase started.");
            RaiseCompletedEvent(FirmwareUpdateManagerStatus.Completed, 0);
            Logger.Log(LogLevel.Info, $"SetFirmwareUpgradeStage = Stage2");
            SetFirmwareUpgradeStage(2);
        }

        /// <summary>
        /// The updating flag is set under the lock before programming starts, so a second caller
        /// sees it and returns false. The new token source replaces the field without disposing the
        /// old one. Starting the timer makes CanUpdate false, and the notification below publishes
        /// that.
        /// </summary>
        private bool ExecuteHeadboardFpgaUpdate()
        {
            lock (_headboardUpdateLock)
            {
                if (HeadboardFpgaBytes != null && !IsUpdatingHeadboardFpga)
                {
                    IsUpdatingHeadboardFpga = true;

                    _cancellationTokenSource = new CancellationTokenSource();
                    _printManager.ProgramHdbFpga(_headboardFpgaBytes, _cancellationTokenSource.Token);

                    _timer.Interval = _headboardFpgaUpdateTimeout.TotalMilliseconds;
                    _timer.Start();

                    NotifyPropertyChanged("CanUpdate");
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same pattern as the headboard path, using the longer secondary board watchdog.
        /// </summary>
        public bool ExecuteSecondaryboardFpgaUpdate()
        {
            lock (_secondaryboardUpdateLock)
            {
                if (SecondaryboardFpgaBytes != null && !IsUpdatingSecondaryboardFpga)
                {
                    IsUpdatingSecondaryboardFpga = true;

                    _cancellationTokenSource = new CancellationTokenSource();
                    _printManager.ProgramSecondaryBoardFpga(_secondaryboardFpgaBytes, _cancellationTokenSource.Token);

                    _timer.Interval = _secondaryboardFpgaUpdateTimeout.TotalMilliseconds;
                    _timer.Start();

                    NotifyPropertyChanged("CanUpdate");
                    WithValuePropertyChanged?.RaiseEvent(this,new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));

                    return true;
                }
            }

            return false;
        }

        private bool ExecuteMainboardPlusFpgaUpdate()
        {
            lock (_mainboardFpgaUpdateLock)
            {
                if (MainboardPlusFpgaBytes != null && !IsUpdatingMainboardPlusFpga)
                {
                    IsUpdatingMainboardPlusFpga = true;

                    // The mainboard and bootloader printer calls take no token, so cancelling this
                    // source does not reach the call directly. UpdateTimeout still cancels it and
                    // raises the restart error.
                    _cancellationTokenSource = new CancellationTokenSource();
                    _printManager.Printer.UpdateFirmware(MainboardPlusFpgaBytes);

                    _timer.Interval = _mainboardFpgaUpdateTimeout.TotalMilliseconds;
                    _timer.Start();

                    NotifyPropertyChanged("CanUpdate");
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));

                    return true;
                }
            }

            return false;
        }

        private bool ExecuteMainboardFpgaUpdate()
        {
            lock (_mainboardFpgaUpdateLock)
            {
                if (MainboardFpgaBytes != null && !IsUpdatingMainboardFpga)
                {
                    IsUpdatingMainboardFpga = true;

                    _cancellationTokenSource = new CancellationTokenSource();
                    _printManager.Printer.UpdateMainboardFpgaImage(
                        MainboardFpgaBytes);

                    _timer.Interval = _mainboardFpgaUpdateTimeout.TotalMilliseconds;
                    _timer.Start();

                    NotifyPropertyChanged("CanUpdate");
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));

                    return true;
                }
            }

            return false;
        }

        private bool ExecuteBootloaderUpdate()
        {
            lock (_bootloaderUpdateLock)
            {
                if (BootloaderBytes != null && !IsUpdatingBootloader)
                {
                    IsUpdatingBootloader = true;

                    _cancellationTokenSource = new CancellationTokenSource();
                    _printManager.Printer.UpdateBootloader(BootloaderBytes);

                    // The bootloader reuses the mainboard watchdog interval.
                    _timer.Interval = _mainboardFpgaUpdateTimeout.TotalMilliseconds;
                    _timer.Start();

                    NotifyPropertyChanged("CanUpdate");
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CanUpdate", CanUpdate));

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each registry wrapper below logs a failure and raises FirmwareUpgradeRestart instead of
        /// throwing, so the upgrade flow continues after a registry error.
        /// </summary>
        private void SetFirmwareUpgradeCode(uint code)
        {
            try
            {          
                UpgradeRegistryHelper.SetFirmwareUpgradeCode(code);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to write to FwUpgrade code registry key {ex.Message}");
                RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeRestart.Code);
            }
        }

        private void SetFirmwareUpgradeStage(int stage)
        {
            try
            {
                UpgradeRegistryHelper.SetFirmwareUpgradeStage(stage);
                Logger.Log(LogLevel.Info, $"(Set machine type upgrade to registry {_machineConfiguration.MachineType}");
                UpgradeRegistryHelper.SetMachineTypeUpgrade(_machineConfiguration.MachineType);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to write to Stage registry key {ex.Message}");
                RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeRestart.Code);
            }
        }

        private void SetFirmwareVersionString(FirmwareImageType code, string version)
        {
            try
            {
                UpgradeRegistryHelper.SetFirmwareVersionString(code, version); 
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to write to FwVersion registry key {ex.Message}");
                RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeRestart.Code);
            }
        }

        /// <summary>
        /// Returns an empty string on a registry failure, which ValidateInstallation then treats as
        /// a version mismatch whenever the printer reports a non-empty value.
        /// </summary>
        private string GetFirmwareVersionString(FirmwareImageType code)
        {
            try
            {
                return UpgradeRegistryHelper.GetFirmwareVersionString(code);
            }
             catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to read the Fw version string registry key {ex.Message}");
                RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeRestart.Code);
                return string.Empty;
            }
        }

        /// <summary>
        /// Clears the firmware upgrade keys, then the machine type, scratch installation and
        /// different-machines keys. If any step throws, the remaining deletions are skipped.
        /// </summary>
        private void DeleteFirmwareUpgradeKeys(uint code)
        {
            try
            {
                UpgradeRegistryHelper.DeleteFirmwareUpgradeKeys(code);
                Logger.Log(LogLevel.Info, "Delete machine type upgrade keys");
                UpgradeRegistryHelper.DeleteMachineTypeUpgradeKeys();
                Logger.Log(LogLevel.Info, "Delete scratch installation upgrade keys");
                UpgradeRegistryHelper.DeleteScratchInstallationUpgradeKeys();
                Logger.Log(LogLevel.Info, $"Delete different machines type upgrade keys");
                UpgradeRegistryHelper.DeleteDifferentMachinesTypeUpgradeKeys();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to delete FwUpgrade/Stage registry keys {ex.Message}");
                RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeRestart.Code);
            }
        }

        /// <summary>
        /// Returns 0 when the registry read fails.
        /// </summary>
        public int GetCycloneUpgradeOptions()
        {
            try
            {
                return UpgradeRegistryHelper.GetCycloneUpgradeOptions();
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to read the Cyclone upgrade options registry key {ex.Message}");
                RaiseErrorEvent(CycloneErrorsAlerts.FirmwareUpgradeRestart.Code);
                return 0;
            }    
        }
        /// <summary>
        /// Unlike the other wrappers, a failure here is only logged and raises no error event.
        /// </summary>
        public void DeleteCycloneUpgradeKeys(uint code)
        { 
            try
            {
                UpgradeRegistryHelper.DeleteCycloneUpgradeKeys(code);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to delete Cyclone upgrade registry keys {ex.Message}");
            }
        }

        /// <summary>
        /// Each call has its own try block, so a failure deleting the Cyclone keys does not prevent
        /// deleting the firmware keys.
        /// </summary>
        private void DeleteRegistryKeys(uint code)
        {
            DeleteCycloneUpgradeKeys(code); 
            DeleteFirmwareUpgradeKeys(code);
        }

        /// <summary>
        /// Copies from index to the end when length is -1. For example, 100 elements at index 36
        /// give a 64-element copy. A null input returns null, and an index past the end gives a
        /// negative length that throws on array allocation.
        /// </summary>
        private static T[] SubArray<T>(T[] data, int index, int length = -1)
        {
            if (data == null) return null;
            if (length == -1) length = data.Length - index;
            var result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        private void CheckHistoryVersionFolder()
        {
            if (!Directory.Exists(InstallerMethods.HistoryVersionsFolder))
                Directory.CreateDirectory(InstallerMethods.HistoryVersionsFolder);
        }

        /// <summary>
        /// Launches the installer with its start argument, then starts the one-shot 30-second
        /// bundle monitor. A failure is only logged, and the monitor is not started in that case.
        /// </summary>
        public void LaunchInstaller(string commandArgument)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"New installer file {InstallerMethods.InstallerFilePath}.");
                var startProcessArgument = InstallerMethods.CreateStartProcessArgument(commandArgument);
                RunProcessOnDesktopSessionHelper.LaunchProcess($"{commandArgument} {startProcessArgument}");
                _bundleInstallerMonitoringTimer.Start();
            }
            catch (Exception ex)
            { 
                Logger.Log(LogLevel.Error, $"Failed to launch installer {ex.Message}");
            }
        }

        public void RefreshInstalledVersions()
        {
            CheckInstallerUpdates();
        }

        private void InstallerCheckTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            CheckInstallerUpdates();
        }

        private void FileSystemWatcherUpdated(object sender, FileSystemEventArgs e)
        {
            CheckInstallerUpdates();
        }

        /// <summary>
        /// Refreshes both installer sources. For each source, a newly arrived installer sets its
        /// ready flag and raises the matching alert. Otherwise the flag reflects whether any
        /// version information is known, and the alert is cleared when an error manager has been
        /// supplied.
        /// </summary>
        private void CheckInstallerUpdates()
        {
            InstallerMethods.RetrieveIntallerVersionsInformation();
            if (InstallerMethods.IsNewInstallerArrived(InstallerMethods.InstallerSource.NewVersionsFolder))
            {
                Logger.Log(LogLevel.Warning, $@"New installer file {InstallerMethods.InstallerFilePath} exists form source {InstallerMethods.InstallerSource.NewVersionsFolder}.");
                IsInstallerReadyToLaunch = true;
                RaiseErrorEvent(CycloneErrorsAlerts.NewInstallerIsReady.Code);
            }
            else
            {
                IsInstallerReadyToLaunch = InstallerMethods.InstallerVersionInfo.Count > 0;
                _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.NewInstallerIsReady.Code);
            }

            InstallerMethods.RetrieveUsbIntallerVersionsInformation(_peripheralsManager.UsbDrive);
            if (InstallerMethods.IsNewInstallerArrived(InstallerMethods.InstallerSource.USB))
            {
                Logger.Log(LogLevel.Warning, $@"New installer file {InstallerMethods.InstallerFilePath} exists form source {InstallerMethods.InstallerSource.USB}.");
                IsUsbInstallerReadyToLaunch = true;
                RaiseErrorEvent(CycloneErrorsAlerts.NewUsbInstallerIsReady.Code);
            }
            else
            {
                IsUsbInstallerReadyToLaunch = InstallerMethods.InstallerUsbVersionInfo.Count > 0;
                _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.NewUsbInstallerIsReady.Code);
            }
        }

        /// <summary>
        /// Archives a database backup and a copy of the installer into
        /// HistoryVersionsFolder\Version_Major.Minor.Build, for example Version_3.4.17. It does
        /// nothing if the installer file is missing. Existing targets are deleted first, because
        /// File.Copy without overwrite throws when the target exists.
        /// </summary>
        internal void CreateVersionFolder()
        {
            var newFolderPath = InstallerMethods.HistoryVersionsFolder + $@"\Version_" +
                                $@"{InstallerMethods.CycloneVersion.Major}.{InstallerMethods.CycloneVersion.Minor}.{InstallerMethods.CycloneVersion.Build}";
            var fileToMove = InstallerMethods.GetInstallerFileToCopy();
            if (!File.Exists(fileToMove)) return;

            if (!Directory.Exists(newFolderPath)) Directory.CreateDirectory(newFolderPath);
            Logger.Log(LogLevel.Info, $@"Created folder path - {newFolderPath}," +
                                      $@"FileToMove - {fileToMove}");
            if(File.Exists(newFolderPath + "\\" + Path.GetFileName(InstallerMethods.CycloneDbPath))) 
                File.Delete(newFolderPath + "\\" + Path.GetFileName(InstallerMethods.CycloneDbPath));
            _paramterRepository.CreateDbBackup(InstallerMethods.CycloneDbPath, newFolderPath + "\\" + Path.GetFileName(InstallerMethods.CycloneDbPath));
            if (File.Exists(newFolderPath + "\\" + Path.GetFileName(fileToMove))) File.Delete(newFolderPath + "\\" + Path.GetFileName(fileToMove));
            File.Copy(fileToMove, newFolderPath + "\\" + Path.GetFileName(fileToMove));
        }

        public IInstallerVersionInfo[] GetInstallerVersionsInfo()
        {
            return InstallerMethods.InstallerVersionInfo.ToArray(); 
        }

        public IInstallerVersionInfo[] GetUsbInstallerVersionsInfo()
        {
            return InstallerMethods.InstallerUsbVersionInfo.ToArray();
        }

        /// <summary>
        /// One-shot callback. It acts only when the bundle installation has finished, then reloads
        /// the JobManager and Cyclone versions and refreshes the installer flags.
        /// </summary>
        private void BundleInstallerMonitoringTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if(!InstallerMethods.IsBundleInstallationRunning())
            {
                Logger.Log(LogLevel.Info, $"Bundle installation finished. Need to retrive JobManager installed version.");
                _bundleInstallerMonitoringTimer.Stop();
                InstallerMethods.RetrieveJoManagerAndCycloneVersion();
                RefreshInstalledVersions();
            }
        }
        
        /// <summary>
        /// Unsubscribes from the router and print manager, cancels and disposes the current token
        /// source, and stops and disposes the watchdog, the installer check timer and the file
        /// watcher. The print manager and timer fields are nulled so later disposal passes skip
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_messageRouter != null)
                {
                    _messageRouter.ResourceReceived -= OnMessageRouterResourceReceived;
                }

                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }

                if (_printManager != null)
                {
                    _printManager.PropertyChanged -= OnPrintManagerPropertyChanged;
                    _printManager.FirmwareUpdateEventHandler -= OnFirmwareUpdateEvent;
                    _printManager = null;
                }

                if (_timer != null)
                {
                    _timer.Stop();
                    _timer.Dispose();
                    _timer = null;
                }

                if(_installerCheckTimer != null)
                {
                    _installerCheckTimer.Stop();
                    _installerCheckTimer.Dispose();
                    _installerCheckTimer = null;
                }

                _fileSystemWatcher?.Dispose();

                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }
            }
        }
    }
}
