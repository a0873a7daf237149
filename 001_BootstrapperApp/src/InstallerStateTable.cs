/*
 * Runs a WiX Burn bootstrapper application as a state machine that links the engine's detect, plan
 * and apply callbacks to the buttons of an installer view. The constructor reads command-line and
 * config settings and subscribes every handler; Start then triggers detection, and
 * OnDetectComplete picks an install, upgrade or uninstall action and the first screen. Button
 * handlers copy the chosen printer type and IP into engine variables and call Plan, OnPlanComplete
 * starts Apply, and OnApplyComplete records the exit code and shows the finished or failure
 * screen. Every screen change goes through the InstallationState setter, which in passive UI also
 * presses the next button itself. Fields recording the failed package, stage, log path and user
 * cancel are filled during execution and read when the failure screen and cancel results are
 * built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Display = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Display;

namespace BootstrapperApp
{
    public class InstallerStateTable
    {
        /// <summary>
        /// Message text of an MSI warning that marks a failed migration stage; OnExecuteMsiMessage
        /// compares it exactly.
        /// </summary>
        private const string MIGRATE_FAILED = "MigrateFailed";
        public readonly InstallerStateData InstallerStateData;
        private const string JOB_MANAGER_LOGS_PREFIX = "ZalneVik_PolyJet_Job_Manager";
        private const string DOTNET48_WIN7_MSU_DEPENDECY_PACKAGE_ID = "DotNet48Win7MsuDependency";
        
        /// <summary>
        /// Static, so it is shared by all instances; the constructor resets it to 5120 and then may
        /// overwrite it from the app settings.
        /// </summary>
        private static long freeDiskSpaceNeededInMB;
        private const string FreeDiskSpaceNeededInMBName = "FreeDiskSpaceNeededInMB";
        
        private const string showUnreleasedPrintersArg = "/unreleasedprinters";
        /// <summary>
        /// Static and reset to false by ReadInstallationArguments before each scan of the command
        /// line.
        /// </summary>
        private static bool showUnreleasedPrinters = false;
        private readonly EarlierVersions _earlierVersions;
        /// <summary>
        /// Windows service whose registry DeleteFlag is checked after apply to decide whether a
        /// restart is needed.
        /// </summary>
        private const string serviceName = "MIVOVEX.JobManager.WatchDog";
        
        /// <summary>
        /// Starts as the engine's display mode but can be switched from Passive to Full by the
        /// StartPrompt state, which changes PassiveUi for all later checks.
        /// </summary>
        private Display _display;
        /// <summary>
        /// Set in OnApplyComplete and passed to the finished screen so it can offer a restart.
        /// </summary>
        private bool RestartRequired = false;

        private InstallerOptions InstallerOptions;

        /// <summary>
        /// Present-tense verb ("Installing", "Upgrading", "Uninstalling", "Rolling back") shown in
        /// the cancel confirmation text.
        /// </summary>
        private string _info;
        /// <summary>
        /// Once true it stays true; the cache, MSI message and progress callbacks then answer
        /// Cancel to the engine.
        /// </summary>
        private bool _userCancelled;
        private AutoResetEvent _userCancelEvent;
        private MessageBox _cancelConfirmBox;
        /// <summary>
        /// Id of the last package whose execution ended with a non-zero status; it selects the
        /// per-package log and appears in the failure message.
        /// </summary>
        private string _failedPackageId = "";
        private string _failedSubPackageId = "";
        /// <summary>
        /// Log path carried in the data of a migration-failure warning; LogFile uses it before any
        /// other log when the file exists.
        /// </summary>
        private string _failedSubPackageLog = "";
        private readonly bool _isForcePassive;
        private readonly bool _cycloneSwitch;
        /// <summary>
        /// Holds the relation type from the most recent DetectRelatedBundle callback only; earlier
        /// related bundles are overwritten.
        /// </summary>
        private RelationType RelationType;
        private const string BUNDLE_LOG_KEY = "WixBundleLog";
        
        /// <summary>
        /// Computed just before the failure screen is shown, from whether LogFile returns a
        /// non-empty path.
        /// </summary>
        private bool _showLog = false;
        private PackageState _mPJSServerPackageState = PackageState.Absent;
        
        private InstallationStateType _installationState;
        /// <summary>
        /// -1 means no outcome yet, 0 success, 1602 closed by the user and 1603 failure, following
        /// Windows Installer exit codes.
        /// </summary>
        private int _installationResult = -1;
        private string _failureReason = "";

        /// <summary>
        /// Holds the delegates handed to the thread pool for opening the log file.
        /// </summary>
        private readonly Queue<WaitCallback> _callbacks = new Queue<WaitCallback>();

        /// <summary>
        /// Screens the view can show; the InstallationState setter maps each value to one view
        /// call.
        /// </summary>
        private enum InstallationStateType
        {
            Preparing,
            PrinterSelection,
            StartPrompt,
            Progress,
            Failure,
            Finished
        }
                

        /// <summary>
        /// Action chosen during detection; Upgrade still plans LaunchAction.Install and differs in
        /// the screen text and the free-space check.
        /// </summary>
        private enum InstallerActionType
        {
            Install,
            Uninstall,
            Upgrade
        }
        
        /// <summary>
        /// Only the view and app are stored here; no detection runs until Start is called.
        /// </summary>
        public InstallerStateTable(BootstrapperApplication app, IInstallerView view, string printerType, string printerIp, string revealPrinter, bool isForcePassive = false, bool cycloneSwitch = false)
        {
            BootstrapperApplication = app;
            InstallerOptions = new InstallerOptions(printerType, printerIp);
            _display = BootstrapperApplication.Command.Display;
            _isForcePassive = isForcePassive;
            _cycloneSwitch = cycloneSwitch;
            // Must run before InstallerStateData is built because it sets showUnreleasedPrinters,
            // which that constructor takes.
            ReadInstallationArguments();

            InstallerStateData = new InstallerStateData(showUnreleasedPrinters, revealPrinter);

            // When a printer to reveal is given, the type and IP resolved by InstallerStateData
            // replace the ones from the command line.
            if (revealPrinter != string.Empty)
            {
                InstallerOptions.PrinterType = InstallerStateData.PrinterType;
                InstallerOptions.PrinterIp = InstallerStateData.IpAddress;
            }

            InstallerStateData.InstallerView = view;
            // Handlers are attached after InstallerView is set, since the view's Closing event is
            // reached through it.
            RegisterHandlers(view, BootstrapperApplication);
            _earlierVersions = new EarlierVersions();

            // Default threshold in MB; if the setting exists but does not parse, long.TryParse
            // leaves the field at 0 and the check only fails on a drive with no free space.
            freeDiskSpaceNeededInMB = 5120;
            if (ConfigurationManager.AppSettings.AllKeys.Contains(FreeDiskSpaceNeededInMBName))
            {
                long.TryParse(ConfigurationManager.AppSettings[FreeDiskSpaceNeededInMBName], out freeDiskSpaceNeededInMB);
            }
        }

        public void Start()
        {
            // Starts engine detection; the detect callbacks fire afterwards and end in
            // OnDetectComplete, which picks the first screen.
            BootstrapperApplication.Engine.Detect();
        }

        private bool PassiveUi
        {
            get
            {
                // True for any display other than Full, or when passive mode is forced; in passive
                // UI the state setter clicks buttons itself instead of waiting for the user.
                return _display != Display.Full || _isForcePassive;
            }
        }

        private bool IsUninstallPartOfUpgrade
        {
            get
            {
                if (RelationType == RelationType.Upgrade)
                {
                    return BootstrapperApplication.Command.Action == LaunchAction.Uninstall;
                }
                return false;
            }
        }
        
        private BootstrapperApplication BootstrapperApplication { get; set; }

        /// <summary>
        /// Setter logs each change so the detected server state shows in the verbose log.
        /// </summary>
        private PackageState PJSServerPackageState
        {
            get => _mPJSServerPackageState;
            set
            {
                Log.Verbose(" PJSServerPackageState = " + value);
                _mPJSServerPackageState = value;
            }
        }

        /// <summary>
        /// Present or Obsolete; OnDetectComplete tests Obsolete first, so its branch on this
        /// property is reached only for Present.
        /// </summary>
        private bool PJSServerInstalled
        {
            get
            {
                return
                    PJSServerPresent || 
                    PJSServerObsolete;
            }
        }

        private bool PJSServerPresent
        {
            get
            {
                return PJSServerPackageState == PackageState.Present;
            }
        }
        
        private bool PJSServerObsolete
        {
            get
            {
                return PJSServerPackageState == PackageState.Obsolete;
            }
        }

        public int InstallationResult
        {
            get
            {
                return _installationResult;
            }
            private set
            {
                _installationResult = value;
            }
        }

        private string FailureReason
        {
            get
            {
                return _failureReason;
            }
            set
            {
                Log.Standard("FailureReason = " + value);
                _failureReason = value;
            }
        }
        
        /// <summary>
        /// Picks the log to open in priority order: the migration stage log if that file exists,
        /// then the failed package's own log, then the overall bundle log.
        /// </summary>
        private string LogFile
        {
            get
            {
                if (
                        !String.IsNullOrEmpty(_failedSubPackageLog) 
                        && File.Exists(_failedSubPackageLog))
                {
                    Log.Standard("Stage Failure = " + _failedSubPackageId);
                    Log.Standard("Found sub package log at  = " + _failedSubPackageLog);
                    return _failedSubPackageLog;
                }

                var logFile = BootstrapperApplication.Engine.StringVariables[BUNDLE_LOG_KEY];
                
                // Any exception while looking up the per-package log is swallowed so the bundle
                // log is returned instead.
                try
                {
                    if (!String.IsNullOrEmpty(_failedPackageId))
                    {
                        return GetFailedPackageLogFile();
                    }
                }
                catch
                {
                }
                return logFile;
            }
        }

        /// <summary>
        /// Builds the suffix added to the failure reason, e.g. package ServerInstaller with the
        /// migration stage gives a new line, "Failing component: ServerInstaller", another new line
        /// and "Stage: Migration Tool"; it returns an empty string when neither id is set.
        /// </summary>
        private string GetFailedComponentMessage()
        {
            var message = "";
            if (!String.IsNullOrEmpty(_failedPackageId))
            {
                message = Environment.NewLine + "Failing component: " + _failedPackageId;
            }

            if (!string.IsNullOrEmpty(_failedSubPackageId))
            {
                message = message + Environment.NewLine + "Stage: " + _failedSubPackageId;
            }

            return message;
        }

        private string GetFailedPackageLogFile()
        {
            var overallLogFile = BootstrapperApplication.Engine.StringVariables[BUNDLE_LOG_KEY];

            // Burn stores each package's log path in a variable named after the bundle log key
            // plus the package id, e.g. WixBundleLog_ServerInstaller.
            var failedComponentLogKey = $"{BUNDLE_LOG_KEY}_{_failedPackageId}";
            var failedComponentLogPath = BootstrapperApplication.Engine.StringVariables[failedComponentLogKey];
            Log.Standard("FailedComponentLogPath:  " + failedComponentLogPath);
            // Falls back to the bundle log when that per-package file is not on disk.
            if (File.Exists(failedComponentLogPath))
            {
                Log.Standard("Using failed component log");
                return failedComponentLogPath;
            }
            
            Log.Standard("Using bundle log");
            return overallLogFile;
        }

        private InstallerActionType InstallerAction { get; set; }

        /// <summary>
        /// Progress title depends only on InstallerAction, which must already be set when the
        /// Progress state is entered.
        /// </summary>
        private void ShowInstallerProgress()
        {
            switch (InstallerAction)
            {
                case InstallerActionType.Install:
                    InstallerStateData.ShowProgress("Installing ZalneVik PolyJet Job Manager");
                    break;
                case InstallerActionType.Uninstall:
                    InstallerStateData.ShowProgress("Uninstalling ZalneVik PolyJet Job Manager");
                    break;
                case InstallerActionType.Upgrade:
                    InstallerStateData.ShowProgress("Upgrading ZalneVik PolyJet Job Manager");
                    break;
            }
        }

        /// <summary>
        /// Write-only: assigning a state updates the view, and in passive UI may go straight on to
        /// planning or closing. Callers must set InstallerAction, FailureReason and _showLog before
        /// assigning, because the cases read them.
        /// </summary>
        private InstallationStateType InstallationState
        {
            set
            {
                Log.Verbose("Installation State was " + _installationState);
                Log.Verbose("InstallerAction = " + InstallerAction);
                _installationState = value;
                
                switch (_installationState)
                {
                    case InstallationStateType.Preparing:
                        InstallerStateData.ShowPreparing();
                        break;

                    case InstallationStateType.PrinterSelection:
                        InstallerStateData.ShowPrinterSelection(InstallerOptions.PrinterType, InstallerOptions.PrinterIp);
                        break;

                    case InstallationStateType.StartPrompt:
                        switch (InstallerAction)
                        {
                            case InstallerActionType.Install:
                                InstallerStateData.ShowInstall();
                                // For Display.Passive the mode is switched to Full and the user
                                // presses Install; for any other non-Full display, or forced
                                // passive with Full, Install is pressed automatically.
                                if (PassiveUi)
                                {
                                    Log.Standard("Needs Elevation");
                                    if (_display == Display.Passive)
                                    {
                                        Log.Standard("Dropping into Full Ui Mode");
                                        // After this PassiveUi is false unless passive mode is
                                        // forced, so the finished screen will wait for the user
                                        // instead of closing itself.
                                        _display = Display.Full;
                                    }
                                    else
                                    {
                                        // Called directly on this thread; the Synchronized lock is
                                        // held by the same thread where applicable and Monitor
                                        // locks are reentrant, so this nested call does not block.
                                        OnInstallButtonPressed(this, new EventArgs());
                                    }
                                }
                                break;

                            case InstallerActionType.Uninstall:
                                InstallerStateData.ShowUninstall();
                                if (PassiveUi)
                                {
                                    OnUninstallButtonPressed(this, new EventArgs());
                                }
                                break;

                            case InstallerActionType.Upgrade:
                                InstallerStateData.ShowUpgrade();
                                if (PassiveUi)
                                {
                                    // The passive path calls the upgrade handler, which checks
                                    // free space before planning, unlike pressing Install in full
                                    // UI.
                                    onUpgradeButtonPressed(this, new EventArgs());
                                }
                                break;
                        }

                        break;

                    case InstallationStateType.Progress:
                        ShowInstallerProgress();
                        break;

                    case InstallationStateType.Finished:
                        // The enum name forms the message, e.g. Upgrade gives "Upgrade
                        // successful".
                        var actionType = InstallerAction.ToString();
                        InstallerStateData.ShowFinished(string.Format("{0} successful", actionType), RestartRequired);
                        if (InstallerAction == InstallerActionType.Install)
                        {
                            // Options are saved only for a fresh install, not for upgrade or
                            // uninstall.
                            InstallerOptions.Save();
                        }
                        if (PassiveUi)
                        {
                            Log.Verbose("PassiveUI: Pressing Close button because installation finished");
                            // In passive UI the app shuts down as soon as it finishes.
                            OnCloseButtonPressed(this, new EventArgs());
                        }
                        break;

                    case InstallationStateType.Failure:
                        // Lower-cased enum name, e.g. Uninstall gives "Failed to uninstall".
                        var errorActionType = InstallerAction.ToString().ToLowerInvariant();
                         
                        InstallerStateData.ShowError(string.Format("Failed to {0}", errorActionType), FailureReason, GenerateFailureInstruction(), _showLog);
                        break;
                }
                Log.Verbose("Installation State = " + _installationState);
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so handlers with this attribute run one at a time
        /// even when the engine calls them from its own thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            Log.Verbose("DetectPackageComplete");
            Log.Verbose(" PackageId = " + e.PackageId);
            Log.Verbose(" State = " + e.State);
            // Only this package's state is kept; it decides later whether the server is already
            // installed, obsolete or absent.
            if (e.PackageId == "ServerInstaller")
            {
                PJSServerPackageState = e.State;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            Log.Verbose("DetectRelatedBundle");
            Log.Verbose(" Operation " + e.Operation);
            Log.Verbose(" ProductCode " + e.ProductCode);
            Log.Verbose(" BundleTag " + e.BundleTag);
            Log.Verbose(" PerMachine " + e.PerMachine);
            Log.Verbose(" RelationType " + e.RelationType);
            Log.Verbose(" Version " + e.Version);
            RelationType = e.RelationType;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnDetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            Log.Verbose("DetectRelatedMsiPackage");
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnDetectMsiFeature(object sender, DetectMsiFeatureEventArgs e)
        {
            Log.Verbose("DetectMsiFeature");
        }

        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            Log.Verbose("DetectComplete");
            Log.Verbose("PassiveUi: " + PassiveUi);
            Log.Verbose("BootstrapperApplication.Command.Action: " + BootstrapperApplication.Command.Action);
            Log.Verbose("PJSServerObsolete: " + PJSServerObsolete);
            Log.Verbose("_earlierVersions.ServerInstalled: " + _earlierVersions.ServerInstalled);

            // Decision order matters: an explicit uninstall command wins, then an obsolete (newer)
            // server, then the same version, then an older version, and only then a fresh install.
            if (BootstrapperApplication.Command.Action == LaunchAction.Uninstall)
            {
                Log.Verbose("Uninstalling");
                InstallerAction = InstallerActionType.Uninstall;
                InstallationState = InstallationStateType.StartPrompt;
            }
            else if (PJSServerObsolete)
            {
                Log.Verbose("At least one server is already installed from this bundle - but is obsolete - error");
                InstallerAction = InstallerActionType.Install;
                // 1603 is the Windows Installer general failure code; it is also returned as the
                // process result.
                InstallationResult = 1603;
                FailureReason = "A newer version is already installed";
                InstallationState = InstallationStateType.Failure;
                ErrorNotifier.Send(null, FailureReason);
            }
            else if (PJSServerInstalled)
            {
                // In passive UI an identical installed version is a failure; in full UI the user
                // is offered an uninstall instead.
                if (PassiveUi)
                {
                    Log.Verbose("At least one server is already installed from this bundle - same version - error");
                    InstallerAction = InstallerActionType.Install;
                    InstallationResult = 1603;
                    FailureReason = "Same newer version is already installed";
                    InstallationState = InstallationStateType.Failure;
                    ErrorNotifier.Send(null, FailureReason);
                }
                else
                {
                    Log.Verbose("At least one server is already installed from this bundle - same version - Offer Uninstall");
                    InstallerAction = InstallerActionType.Uninstall;
                    InstallationState = InstallationStateType.StartPrompt;
                }
            }
            else if (_earlierVersions.ServerInstalled)
            {
                Log.Verbose("At least one server is already installed from this bundle - older version - offer upgrade");
                InstallerAction = InstallerActionType.Upgrade;
                // Passive upgrade reuses the printer type and the IP from the command line,
                // keeping the IP already in InstallerStateData when none was given.
                if (PassiveUi)
                {
                    InstallerStateData.PrinterType = InstallerOptions.PrinterType;
                    if (!string.IsNullOrEmpty(InstallerOptions.PrinterIp))
                        InstallerStateData.IpAddress = InstallerOptions.PrinterIp;
                    InstallationState = InstallationStateType.StartPrompt;
                    Log.Standard("Going to use IP: " + InstallerStateData.IpAddress + ", PrinterType: " + InstallerOptions.PrinterType);
                }
                else
                {
                    //we need the printer type even when we upgrade
                    InstallationState = InstallationStateType.PrinterSelection;
                }
            }
            else
            {
                Log.Verbose("Nothing is installed - need to give user choice of what to install");
                InstallerAction = InstallerActionType.Install;

                // Free space is checked only for a fresh install. An upgrade checks it when the
                // Upgrade button is pressed. A failure here shows the error screen and no prompt.
                ValidateDirFreeSpace();
                // ValidateDirFreeSpace reports failure only through InstallationResult and the
                // failure screen, so 1603 here means it already showed the error.
                if (InstallationResult == 1603)
                {
                    return;
                }

                if (PassiveUi)
                {
                    InstallerStateData.PrinterType = InstallerOptions.PrinterType;
                    if (!string.IsNullOrEmpty(InstallerOptions.PrinterIp))
                        InstallerStateData.IpAddress = InstallerOptions.PrinterIp;
                    InstallationState = InstallationStateType.StartPrompt;
                    Log.Standard("Going to use IP: " + InstallerStateData.IpAddress + ", PrinterType: " + InstallerOptions.PrinterType);
                }
                else
                {
                    InstallationState = InstallationStateType.PrinterSelection;
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnPlanBegin(object sender, PlanBeginEventArgs e)
        {
            Log.Verbose("PlanBegin");
            Log.Verbose(" PackageCount = " + e.PackageCount);
            // Planning has started, so the view switches to the progress screen before packages
            // are planned.
            InstallationState = InstallationStateType.Progress;
        }

        private bool ShouldInstallCyclone()
        {
            // Printer types for which the optional package is installed; Contains matches whole
            // strings exactly and is case-sensitive.
            var cycloneSupportedPrinters = new[]
            {
                "Brisavia J55",
                "Brisavia J55 Pro", 
                "Brisavia Arbel Pro",
                "Brisavia Arbel Prime",
                "Brisavia J55 Prime",
                "Brisavia J55 Dental",
                "Brisavia J55 Medical", 
                "Brisavia J3 DentaJet",
                "Brisavia J5 DentaJet XL",
                "Brisavia J5 Digital Anatomy"
            };

            // The command-line switch forces installation whatever printer type was chosen.
            return _cycloneSwitch || cycloneSupportedPrinters.Contains(InstallerStateData.PrinterType);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            Log.Verbose("PlanPackageBegin");
            Log.Verbose(" PackageId = " + e.PackageId);
            Log.Verbose(" State = " + e.State);
            // All three variants of the package are treated the same way.
            if (e.PackageId == "CycloneInstaller" || e.PackageId == "CycloneInstallerDotNet5" ||
                e.PackageId == "CycloneInstallerDotNet9")
            {
                HandleJ55CyclonePackage(e);
            }
        }
        
        void HandleJ55CyclonePackage(PlanPackageBeginEventArgs e)
        {
            //no matter if we planed install or upgrade - we want to be able to remove the Cyclone
            if (InstallerAction == InstallerActionType.Install || InstallerAction == InstallerActionType.Upgrade)
            {
                if (!ShouldInstallCyclone())
                {
                    Log.Standard("Change " + e.PackageId + " State to RequestState.None, because we are not installing Cyclone");
                    // RequestState.None tells the engine to leave this package untouched in the
                    // plan.
                    e.State = RequestState.None;
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnPlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
            Log.Verbose("PlanPackageComplete");
            Log.Verbose(" PackageId = " + e.PackageId);
            Log.Verbose(" Execute = " + e.Execute);
            Log.Verbose(" Requested = " + e.Requested);
            Log.Verbose(" Rollback = " + e.Rollback);
            Log.Verbose(" State = " + e.State);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            Log.Verbose("CacheAcquireProgress");
            Log.Verbose(" OverallPercentage = " + e.OverallPercentage);
            Log.Verbose(" PackageOrContainerId = " + e.PackageOrContainerId);
            Log.Verbose(" PayloadId = " + e.PayloadId);
            Log.Verbose(" Progress = " + e.Progress);
            Log.Verbose(" Total = " + e.Total);

            // Returning Cancel during caching makes the engine stop once the user has confirmed
            // cancellation.
            if (_userCancelled)
            {
                e.Result = Result.Cancel;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnCacheComplete(object sender, CacheCompleteEventArgs e)
        {
            Log.Verbose("CacheComplete");
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            Log.Verbose("ExecuteMsiMessage");
            Log.Verbose(" Message = " + e.Message);
            Log.Verbose(" PackageId = " + e.PackageId);
            Log.Verbose(" MessageType = " + e.MessageType);
            Log.Verbose(" DisplayParameters = " + e.DisplayParameters);
            // A migration failure arrives as an MSI warning; the first data field is taken as its
            // log path and may be null if no data was sent.
            if (e.MessageType == InstallMessage.Warning && e.Message == MIGRATE_FAILED)
            {
                _failedSubPackageLog = e.Data.FirstOrDefault();
                _failedSubPackageId = "Migration Tool";
            }
            if (_userCancelled)
            {
                e.Result = Result.Cancel;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            Log.Verbose("OnExecutePackageComplete");
            Log.Verbose(" PackageId = " + e.PackageId);
            Log.Verbose(" Statue = " + e.Status);
            // Status is also logged in hex, e.g. 1603 is written as 643.
            Log.Verbose(" Status = " + e.Status.ToString("X"));
            Log.Verbose(" Result = " + e.Result);
            Log.Verbose(" Restart = " + e.Restart);
            // Any non-zero status records this package as failed; when several fail, the last one
            // is kept.
            if (e.Status != 0)
            {
                _failedPackageId = e.PackageId;
                Log.Verbose("*****************************************************************************************************************");
                Log.Verbose("************************************** Failed to install " + e.PackageId + "*************************************");
                Log.Verbose("****************************************************************************************************************");
            }

            // A marker file is written for this package whether it succeeded or failed; its name
            // carries the result.
            if (e.PackageId == DOTNET48_WIN7_MSU_DEPENDECY_PACKAGE_ID)
            {
                CreateDotNet48Win7MsuDependencyStatusLogFile(e.Status);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            Log.Verbose("OnExecutePackageBegin");
            Log.Verbose(" PackageId = " + e.PackageId);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            // Feeds the view's progress bar with the engine's overall percentage.
            InstallerStateData.InstallationProgress = e.OverallPercentage;
            if (_userCancelled)
            {
                e.Result = Result.Cancel;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            Log.Verbose("PlanComplete");
            Log.Verbose(" Status = " + e.Status);
            // Negative status is a failing HRESULT; then Apply is not started and nothing else in
            // this class reacts to the failed plan.
            if (e.Status >= 0)
            {
                // IntPtr.Zero is passed as the parent window handle for the apply.
                BootstrapperApplication.Engine.Apply(IntPtr.Zero);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnProgress(object sender, ProgressEventArgs e)
        {
            Log.Verbose("Progress");
            Log.Verbose(" OverallPercentage = " + e.OverallPercentage);
            Log.Verbose(" ProgressPercentage = " + e.ProgressPercentage);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            Log.Verbose("ApplyComplete");
            Log.Verbose(" Result = " + e.Result);
            Log.Verbose(" Restart = " + e.Restart);
            Log.Verbose(" Status = " + e.Status.ToString("X"));
            // A restart is also required when the service is still pending deletion, even if the
            // engine reports none.
            RestartRequired = e.Restart != ApplyRestart.None || IsServiceMarkedForDeletion(serviceName);
            if (e.Status != 0)
            {
                // Win32Exception turns the status code into the system's message text, to which
                // the failing component and stage are added.
                FailureReason = new Win32Exception(e.Status).Message + GetFailedComponentMessage();
                InstallationResult = 1603;
                // Must be set before the Failure state is assigned, since the setter passes it to
                // the error screen.
                _showLog = !String.IsNullOrEmpty(LogFile);
                InstallationState = InstallationStateType.Failure;
                ErrorNotifier.Send(null, FailureReason);
            }
            else
            {
                InstallationResult = 0;
                InstallationState = InstallationStateType.Finished;
            }
        }
        
        /// <summary>
        /// Install button dispatches on the detected action, so the same button also starts
        /// upgrades and uninstalls; this route skips the free-space check that
        /// onUpgradeButtonPressed does.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnInstallButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Install Button Pressed");
            switch (InstallerAction)
            {
                case InstallerActionType.Install:
                    DoInstall();
                    break;
                case InstallerActionType.Upgrade:
                    DoUpgrade();
                    break;
                case InstallerActionType.Uninstall:
                    DoUninstall();
                    break;
            }
        }

        private void DoInstall()
        {
            _info = "Installing";

            Log.Verbose("Installing, IP: " + InstallerStateData.IpAddress + " PrinterType: " + InstallerStateData.PrinterDbName);

            // The IP and the printer's database name are passed to the packages as engine
            // variables, so they must be set before Plan.
            BootstrapperApplication.Engine.StringVariables["IpAddress"] = InstallerStateData.IpAddress;
            BootstrapperApplication.Engine.StringVariables["PrinterType"] = InstallerStateData.PrinterDbName;
            // Plan raises PlanBegin, the per-package callbacks and then PlanComplete, which starts
            // Apply.
            BootstrapperApplication.Engine.Plan(LaunchAction.Install);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void onUpgradeButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Upgrade Button Pressed");
            // Upgrade checks free space here instead of during detection; a failure shows the
            // error screen and no plan is started.
            ValidateDirFreeSpace();
            if (InstallationResult != 1603)
            {
                DoUpgrade();
            }
        }

        private void DoUpgrade()
        {
            _info = "Upgrading";

            Log.Verbose("Installing, IP: " + InstallerStateData.IpAddress + " PrinterType: " + InstallerStateData.PrinterDbName);

            BootstrapperApplication.Engine.StringVariables["IpAddress"] = InstallerStateData.IpAddress;
            BootstrapperApplication.Engine.StringVariables["PrinterType"] = InstallerStateData.PrinterDbName;
            BootstrapperApplication.Engine.Plan(LaunchAction.Install);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnCloseButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Close Button Pressed");
            // Closing with no recorded outcome counts as a user exit, 1602; an existing success or
            // failure code is kept.
            if (InstallationResult == -1)
            {
                InstallationResult = 1602;
            }
            // Ending the dispatcher's loop shuts the bootstrapper UI down.
            BootstrapperApp.BootstrapperDispatcher.InvokeShutdown();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnUninstallButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Uninstall Button Pressed");
            DoUninstall();
        }

        private void DoUninstall()
        {
            _info = "Uninstalling";
            BootstrapperApplication.Engine.Plan(LaunchAction.Uninstall);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnBackButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Back Button Pressed");
            // Returns from the start prompt to printer selection.
            InstallationState = InstallationStateType.PrinterSelection; 
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnNextButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Next Button Pressed");
            // The user's selection is copied back into the options, which are saved after a
            // successful install.
            InstallerOptions.PrinterIp = InstallerStateData.IpAddress;
            InstallerOptions.PrinterType = InstallerStateData.PrinterType;
            InstallationState = InstallationStateType.StartPrompt;
        }

        private void OnCancelButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Cancel Button Pressed");
            // Shows the modal confirmation; the answer is handled by the Yes and No button
            // handlers.
            PromptCancel();
        }

        /// <summary>
        /// Opens a modal confirmation over the main window; ShowDialog blocks until it closes. The
        /// cancel button is hidden while it is open.
        /// </summary>
        private void PromptCancel()
        {
            InstallerStateData.CancelButtonVisible = Visibility.Collapsed;
            _userCancelEvent = new AutoResetEvent(false);
            _cancelConfirmBox = new MessageBox();

            _cancelConfirmBox.WindowStyle = System.Windows.WindowStyle.None;
            // E.g. _info "Installing" gives "Currently installing. Are you sure you want to
            // cancel?"; with no _info only the question is shown.
            var customText = _info == null || _info.Length == 0? "" : "Currently " + _info.ToLower() + ". "; 
            _cancelConfirmBox.PopupMessage.Text = customText + "Are you sure you want to cancel?";
            var mainWindow = InstallerStateData.InstallerView.View;
            // Places the box at a fixed offset from the main window's top-left corner.
            _cancelConfirmBox.Left = mainWindow.Left + 115;
            _cancelConfirmBox.Top = mainWindow.Top + 100;
            _cancelConfirmBox.Owner = mainWindow;

            // Handlers are attached per dialog and removed again in the Closing handler, so a
            // later prompt does not get duplicate subscriptions.
            _cancelConfirmBox.YesButton.Click += YesButton_Click;
            _cancelConfirmBox.NoButton.Click += NoButton_Click;
            _cancelConfirmBox.Closing += _cancelConfirmBox_Closing;

            _cancelConfirmBox.ShowDialog();
        }

        /// <summary>
        /// Runs on every close, whichever button caused it: it shows the cancel button again,
        /// detaches the handlers and signals the cancel event.
        /// </summary>
        private void _cancelConfirmBox_Closing(object sender, CancelEventArgs e)
        {
            InstallerStateData.CancelButtonVisible = Visibility.Visible;
            _cancelConfirmBox.YesButton.Click -= YesButton_Click;
            _cancelConfirmBox.NoButton.Click -= NoButton_Click;
            _cancelConfirmBox.Closing -= _cancelConfirmBox_Closing;
            _userCancelEvent.Set();
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            // From now on the engine callbacks return Cancel, and the prompt text says "Rolling
            // back" if shown again.
            _userCancelled = true;
            _info = "Rolling back";
            // The button is collapsed after the dialog closes because the Closing handler makes it
            // visible again.
            HideCancelButton();
        }

        private void HideCancelButton()
        {
            DismissCancelConfirm();
            InstallerStateData.CancelButtonVisible = Visibility.Collapsed;
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            DismissCancelConfirm();
            InstallerStateData.CancelButtonVisible = Visibility.Visible;
        }

        private void DismissCancelConfirm()
        {
            // The field is cleared so later dismiss calls do nothing.
            if (_cancelConfirmBox != null)
            {
                _cancelConfirmBox.CloseThreadSafe();
                _cancelConfirmBox = null;
            }
        }

        private void OnOpenLogButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("OpenLog Button Pressed");
            // The delegate reads LogFile when it runs on the worker thread, not when the button is
            // pressed.
            _callbacks.Enqueue(delegate 
                {
                    try
                    {
                        // Starting a file path opens it with the application associated with its
                        // extension; errors are logged, not shown.
                        Process.Start(LogFile);
                    }
                    catch(Exception ex)
                    {
                        Log.Error("Failed to open logfile", ex);
                    }
                });
            ThreadPool.QueueUserWorkItem(_callbacks.Peek());
        }
        
        private void OnRestartNowButtonPressed(Object sender, EventArgs e)
        {
            Log.Verbose("Restart Now Button Pressed");
            
            // Runs a hidden shutdown that forces applications to close and restarts the machine
            // after 5 seconds.
            Process.Start(new ProcessStartInfo
            {
                FileName = "cmd",
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = "/C shutdown -f -r -t 5"
            });
        }

        /// <summary>
        /// Checks the drive holding the 32-bit Program Files folder. On failure it sets 1603 and
        /// the reason, and shows the failure screen; callers test InstallationResult to see the
        /// outcome.
        /// </summary>
        private void ValidateDirFreeSpace()
        {
            Log.Verbose("Validate Dir Free Space Started");
            
            // Path.GetPathRoot gives e.g. "C:\\", which matches DriveInfo.Name for that drive.
            var rootDriveName = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));

            var rootDrive = DriveInfo.GetDrives().FirstOrDefault(x => x.IsReady && x.Name == rootDriveName);

            // A missing or not-ready drive is treated as a failure.
            if (rootDrive == null)
            {
                InstallationResult = 1603;
                FailureReason = "Unable to access the Root Dir Named : " + rootDriveName;
                Log.Error(FailureReason);
                InstallationState = InstallationStateType.Failure;
                ErrorNotifier.Send(null, FailureReason);
            }
            else if ((rootDrive.TotalFreeSpace / Math.Pow(1024, 2)) <= freeDiskSpaceNeededInMB)
            {
                InstallationResult = 1603;
                FailureReason = "There is not enough space available on the disk to complete this operation. The installation requires at least 5200MB of free memory. Try deleting old or irrelevant files and then try again.";
                Log.Error(FailureReason);
                InstallationState = InstallationStateType.Failure;
                ErrorNotifier.Send(null, FailureReason);
            }
        }

        /// <summary>
        /// While the progress screen is up the window cannot be closed; the first close asks for
        /// confirmation, and after a confirmed cancel closing is still blocked until apply
        /// completes.
        /// </summary>
        void MainView_Closing(object sender, CancelEventArgs e)
        {
            if (_installationState == InstallationStateType.Progress)
            {
                if (!_userCancelled)
                {
                    PromptCancel();
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Argument match ignores case, e.g. "/UnreleasedPrinters" also enables unreleased
        /// printers.
        /// </summary>
        private void ReadInstallationArguments()
        {
            var args = BootstrapperApplication.Command.GetCommandLineArgs();
            showUnreleasedPrinters = false;
            Log.Debug("showing args");
            if (args != null && args.Length != 0)
            {
                foreach (string arg in args)
                {
                    Log.Debug("arg: " + arg);
                    if (arg.ToLower() == showUnreleasedPrintersArg)
                    {
                        showUnreleasedPrinters = true;
                    }
                }
            }
        }

        /// <summary>
        /// Attaches every view and engine handler; there is no view event for upgrade, so upgrades
        /// start through the Install button or the passive start prompt.
        /// </summary>
        private void RegisterHandlers(IInstallerView mainView, BootstrapperApplication bootstrapperApplication)
        {
            mainView.BackButtonPressed += new EventHandler(OnBackButtonPressed);
            mainView.NextButtonPressed += new EventHandler(OnNextButtonPressed);
            mainView.CloseButtonPressed += new EventHandler(OnCloseButtonPressed);
            mainView.CancelButtonPressed += new EventHandler(OnCancelButtonPressed);
            mainView.InstallButtonPressed += new EventHandler(OnInstallButtonPressed);
            mainView.UninstallButtonPressed += new EventHandler(OnUninstallButtonPressed);
            mainView.OpenLogButtonPressed += new EventHandler(OnOpenLogButtonPressed);
            mainView.RestartNowButtonPressed += new EventHandler(OnRestartNowButtonPressed);
            mainView.View.Closing += new CancelEventHandler(MainView_Closing);
            
            bootstrapperApplication.DetectPackageComplete += new EventHandler<DetectPackageCompleteEventArgs>(OnDetectPackageComplete);
            bootstrapperApplication.DetectRelatedBundle += new EventHandler<DetectRelatedBundleEventArgs>(OnDetectRelatedBundle);
            bootstrapperApplication.DetectRelatedMsiPackage += new EventHandler<DetectRelatedMsiPackageEventArgs>(OnDetectRelatedMsiPackage);
            bootstrapperApplication.DetectMsiFeature += new EventHandler<DetectMsiFeatureEventArgs>(OnDetectMsiFeature);
            bootstrapperApplication.DetectComplete += new EventHandler<DetectCompleteEventArgs>(OnDetectComplete);
            bootstrapperApplication.PlanBegin += new EventHandler<PlanBeginEventArgs>(OnPlanBegin);
            bootstrapperApplication.PlanPackageBegin += new EventHandler<PlanPackageBeginEventArgs>(OnPlanPackageBegin);
            bootstrapperApplication.PlanPackageComplete += new EventHandler<PlanPackageCompleteEventArgs>(OnPlanPackageComplete);
            bootstrapperApplication.CacheAcquireProgress += new EventHandler<CacheAcquireProgressEventArgs>(OnCacheAcquireProgress);
            bootstrapperApplication.CacheComplete += new EventHandler<CacheCompleteEventArgs>(OnCacheComplete);
            bootstrapperApplication.ExecuteMsiMessage += new EventHandler<ExecuteMsiMessageEventArgs>(OnExecuteMsiMessage);
            bootstrapperApplication.ExecutePackageComplete += new EventHandler<ExecutePackageCompleteEventArgs>(OnExecutePackageComplete);
            bootstrapperApplication.ExecutePackageBegin += new EventHandler<ExecutePackageBeginEventArgs>(OnExecutePackageBegin);
            bootstrapperApplication.ExecuteProgress += new EventHandler<ExecuteProgressEventArgs>(OnExecuteProgress);
            bootstrapperApplication.PlanComplete += new EventHandler<PlanCompleteEventArgs>(OnPlanComplete);
            bootstrapperApplication.Progress += new EventHandler<ProgressEventArgs>(OnProgress);
            bootstrapperApplication.ApplyComplete += new EventHandler<ApplyCompleteEventArgs>(OnApplyComplete);
            
        }
        
        // check if the service is marked for deletion
        private static bool IsServiceMarkedForDeletion(string serviceName)
        {
            // Path of the service's registry key under HKEY_LOCAL_MACHINE.
            var serviceKeyPath = $"SYSTEM\\CurrentControlSet\\Services\\{serviceName}";
            var baseKey = Registry.LocalMachine;
            var serviceKey = baseKey.OpenSubKey(serviceKeyPath);

            // No key means the service is not registered, so no restart is needed on its account.
            if (serviceKey == null)
                return false;

            // A DeleteFlag value means the service is pending removal, which finishes only after a
            // reboot; a missing value reads as false.
            var isDeleted = Convert.ToBoolean(serviceKey.GetValue("DeleteFlag", false));

            serviceKey.Close();

            return isDeleted;
        }

        private void CreateDotNet48Win7MsuDependencyStatusLogFile(int errorCode)
        {
            // Writes an empty marker file whose name records the package result; its content is
            // not used.
            var folder = ExpandPath("%TEMP%");
            // Name is the logs prefix, a yyyyMMddHHmmss timestamp, the package id plus "Status",
            // then "Success" or "Error_" with the code in hex, e.g. 1603 gives Error_643.
            var filename = $"{JOB_MANAGER_LOGS_PREFIX}_{DateTime.Now:yyyyMMddHHmmss}_{DOTNET48_WIN7_MSU_DEPENDECY_PACKAGE_ID}Status_{(errorCode == 0 ? "Success" : $"Error_{errorCode:X}")}.log";
            File.Create(Path.Combine(folder, filename));
        }
        
        /// <summary>
        /// Replaces only these four tokens; any other %...% text is left as is.
        /// </summary>
        private string ExpandPath(string path)
        {
            return path
                .Replace("%TEMP%", Environment.ExpandEnvironmentVariables("%TEMP%"))
                .Replace("%PROGRAMFILES%", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles))
                .Replace("%PROGRAMDATA%", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData))
                .Replace("%LOCALAPPDATA%", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
        }
        
        private string GenerateFailureInstruction()
        {
            // Printer-side recovery steps are given only when the switch was passed; otherwise the
            // error screen gets an empty instruction.
            if (_cycloneSwitch)
            {
                return
                    "Software update failed. Push the power button for a few seconds to turn the printer off, and then turn the power on. " +
                    "In the Software Configuration tab, tap Update Software to run the update again. " +
                    "If the problem persists, contact customer support.";
            }
            return "";
        }
    }
}
