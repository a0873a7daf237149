/*
 * Holds the view-model state for a WPF installer wizard. It loads the printer list from
 * PrinterInfoConfig and exposes bindable visibility, text and enabled flags, which the Show
 * methods switch between screens: preparing, printer selection, install or upgrade with a license,
 * uninstall, progress, finished and error. Every Show method calls HideAll and then turns on only
 * what its screen needs, so setters with side effects run in a fixed order. Several setters
 * cascade: PrinterType resets IpAddress, which recomputes NextButtonEnabled, and EulaAccepted
 * drives InstallEnabled and the shield. InstallerView must be assigned before ShowInstall or
 * ShowUpgrade, because the license text is pushed to it.
 */
namespace BootstrapperApp
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Microsoft.Win32;

    using Mindscape.Raygun4Net;
    #endregion using

    /// <summary>
    /// Maintains the state of the Brisavia installer.
    /// </summary>
    public class InstallerStateData : Notifier
    {
        #region Private Fields
        private IInstallerView _installerView;
        /// <summary>
        /// Starts null, so the first assignment through LicenseText always counts as a change and
        /// reaches the view.
        /// </summary>
        private string _licenseText = null;
        /// <summary>
        /// Cache for InstallerVersion; it stays null until the getter runs the first time.
        /// </summary>
        private string _installerVersion = null;
        private string _printerType = null;
        private string _ipAddress;
        private bool _eulaAccepted = false;
        /// <summary>
        /// Only the printers chosen for display in the constructor; PrinterInfoMap holds every
        /// configured printer.
        /// </summary>
        public ObservableCollection<PrinterInfo> _supportedPrinters = new ObservableCollection<PrinterInfo>();
        /// <summary>
        /// Keyed by DbName. If two config elements share a DbName, the later one replaces the
        /// earlier one. PrinterType must always be one of these keys.
        /// </summary>
        public Dictionary<string, PrinterInfo> PrinterInfoMap = new Dictionary<string, PrinterInfo>();
        private Visibility _printerTypeVisible = Visibility.Collapsed;
        private Visibility _installPromptVisible = Visibility.Collapsed;
        private Visibility _eulaVisible = Visibility.Collapsed;
        private Visibility _closeButtonVisible = Visibility.Visible;
        private string _closeButtonText = "Close";
        private Visibility _cancelButtonVisible = Visibility.Visible;
        private bool _installEnabled = false;
        private Visibility _installButtonVisible = Visibility.Collapsed;
        private string installButtonText = "";
        private Visibility _installShieldVisible = Visibility.Collapsed;
        private Visibility _uninstallButtonVisible = Visibility.Collapsed;
        private Visibility _openLogButtonVisible = Visibility.Collapsed;
        private Visibility _nextButtonVisible = Visibility.Collapsed;
        private bool _nextButtonEnabled = false;
        private Visibility _backButtonVisible = Visibility.Collapsed;
        private bool _backButtonEnabled = false;
        private Visibility _restartNowButtonVisible = Visibility.Collapsed;
        private Visibility _titleVisible = Visibility.Collapsed;
        private string _title = "";
        private Visibility _descriptionVisible = Visibility.Collapsed;
        private string _description = "";
        private Visibility _progressBarVisible = Visibility.Collapsed;
        private int _installationProgress = 0;
        private Visibility _failureReasonVisible = Visibility.Collapsed;
        private string _failureReason = "";
        private string _failureInstruction = "";
        #endregion Private Fields

        #region Public Properties
        public ObservableCollection<PrinterInfo> SupportedPrinters
        {
            get { return _supportedPrinters; }
        }

        /// <summary>
        /// The full Printer Name used in internal DB, it should never be user facing.
        /// </summary>
        public string PrinterDbName
        {
            // PrinterType is null until something assigns it, and a null key makes the Dictionary
            // indexer throw. After any assignment, the PrinterType setter keeps the value a key of
            // this map.
            get { return PrinterInfoMap[PrinterType].DbName; }
        }
        #endregion Public Properties

        #region Ctor
        public InstallerStateData(bool showUnreleasedPrinters, string specialPrinterToReveal)
        {
            // Runs before the printer list is loaded, so the window starts on the wait screen with
            // only Close showing.
            ShowPreparing();
            
            try
            {
                var printerInfoConfig = PrinterInfoConfig.GetConfig();
                // A non-empty specialPrinterToReveal switches the loop below into a mode that
                // shows only the matching printer and ignores the released filter.
                if (specialPrinterToReveal != string.Empty)
                {
                    Log.Standard("Got special printer to reveal: " + specialPrinterToReveal);
                }

                foreach (PrinterInfoElement printerInfoElement in printerInfoConfig.PrinterInfoElements)
                {
                    // IsReleasedPrinter.Value throws if the element has no value. The catch below
                    // then handles it, leaving the printers already added in place.
                    PrinterInfoMap[printerInfoElement.DbName] = new PrinterInfo(printerInfoElement.DisplayName,
                                                                                printerInfoElement.DefaultIp,
                                                                                printerInfoElement.DbName,
                                                                                printerInfoElement.ObfuscateName,
                                                                                printerInfoElement.IsReleasedPrinter.Value);
                }
                foreach (var printerInfo in PrinterInfoMap)
                {
                    // In this mode a printer that does not match is never listed. If nothing
                    // matches, SupportedPrinters stays empty and PrinterType stays null.
                    if (specialPrinterToReveal != string.Empty)
                    {
                        if (printerInfo.Value.ObfuscateName == specialPrinterToReveal)
                        {
                            SupportedPrinters.Add(printerInfo.Value);
                            // Assigning PrinterType also resets IpAddress to that printer's
                            // DefaultIp and recomputes NextButtonEnabled.
                            PrinterType = printerInfo.Value.DbName;
                        }
                    }
                    else if (showUnreleasedPrinters || printerInfo.Value.ReleasedPrinter)
                    {
                        SupportedPrinters.Add(printerInfo.Value);
                    }
                }

                // Passes the current printer and IP to the error reporter; both are still null
                // when no printer was selected above.
                ErrorNotifier.SetCustomData(PrinterType, IpAddress);
            }
            catch (Exception e)
            {
                // On failure the object is still built, with whatever printers were added before
                // the exception; the error is only logged and reported.
                var msg = string.Format("Could not fetch Printers info with data showUnreleasedPrinters: {0}, specialPrinterToReveal: {1}",
                                         showUnreleasedPrinters.ToString(), specialPrinterToReveal);
                Log.Error(msg);
                Log.Verbose("Could not fetch Printers info: " + e?.ToString());
                ErrorNotifier.Send(e, msg);
            }
        }
        #endregion Ctor

        #region Public Members
        /// <summary>
        /// Provides access to the InstallerView object.
        /// </summary>
        public IInstallerView InstallerView
        {
            get
            {
                return _installerView;
            }

            set
            {
                // Comparing first keeps a repeated assignment of the same view from subscribing
                // the handler twice.
                if (_installerView != value)
                {
                    if (_installerView != null)
                    {
                        // Detaches from the old view so it no longer drives NextButtonEnabled on
                        // this object.
                        _installerView.IpTextChanged -= OnIpTextChanged;
                    }

                    _installerView = value;

                    if (_installerView != null)
                    {
                        _installerView.IpTextChanged += OnIpTextChanged;
                    }
                }
            }
        }
        #endregion Public Members

        #region Private Helper Methods
        /// <summary>
        /// Maps true to Visible and false to Collapsed; Hidden is never produced, so hidden
        /// elements never keep their layout space.
        /// </summary>
        private Visibility ToVisibility(bool v)
        {
            return v ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Each button setter raises its own change notification. InstallButtonVisible also resyncs
        /// InstallEnabled from EulaAccepted.
        /// </summary>
        private void HideAllButtons()
        {
            InstallButtonVisible = Visibility.Collapsed;
            UninstallButtonVisible = Visibility.Collapsed;
            NextButtonVisible = Visibility.Collapsed;
            BackButtonVisible = Visibility.Collapsed;
            CloseButtonVisible = Visibility.Collapsed;
            CancelButtonVisible = Visibility.Collapsed;
            OpenLogButtonVisible = Visibility.Collapsed;
            RestartNowButtonVisible = Visibility.Collapsed;
        }

        private void HideAll()
        {
            HideAllButtons();

            // Order matters: collapsing the EULA makes TitleVisible Visible through its setter, so
            // TitleVisible must be collapsed after this line.
            EulaVisible = Visibility.Collapsed;
            InstallPromptVisible = Visibility.Collapsed;
            TitleVisible = Visibility.Collapsed;
            DescriptionVisible = Visibility.Collapsed;
            ProgressBarVisible = Visibility.Collapsed;
            PrinterTypeVisible = Visibility.Collapsed;
            // The FailureReason setter sets FailureReasonVisible to Visible even for this empty
            // text, so after HideAll that flag is Visible.
            FailureReason = "";
        }

        /// <summary>
        /// Called from the constructor and reusable later to return to the wait screen; Title's
        /// setter makes the title visible.
        /// </summary>
        public void ShowPreparing()
        {
            Log.Standard("ShowPreparing()");

            HideAll();

            Title = "Please wait ...";

            CloseButtonVisible = Visibility.Visible;
            CloseButtonText = "Close";
        }

        /// <summary>
        /// The type is passed through the PrinterType setter, so an unknown or empty type falls
        /// back to a compatible or default printer.
        /// </summary>
        public void ShowPrinterSelection(String type, String ip)
        {
            Log.Standard("ShowPrinterSelection(" + type + "," + ip + ")");

            HideAll();
            Title = "ZalneVik PolyJet Job Manager Setup";
            NextButtonVisible = Visibility.Visible;
            CloseButtonVisible = Visibility.Visible;
            CloseButtonText = "Close";

            PrinterTypeVisible = Visibility.Visible;

            Log.Standard("Setting previous values");
            // Must come before the IP step: setting PrinterType overwrites IpAddress with the
            // printer's DefaultIp. A saved ip can replace it only afterwards.
            PrinterType = type;

            // An invalid or empty saved ip is ignored, and the default IP chosen through
            // PrinterType stays.
            if (IpAddressValid(ip))
            {
                Log.Standard("Setting ip: " + ip);
                IpAddress = ip;
            }
            Log.Standard("banana");
        }

        /// <summary>
        /// Needs InstallerView to be set, because LicenseText pushes the EULA text to the view.
        /// </summary>
        public void ShowInstall()
        {
            HideAll();

            // Assigning Title makes TitleVisible Visible. Setting EulaVisible afterwards collapses
            // it again, so swapping these two lines would show an empty title above the license.
            Title = "";
            LicenseText = Properties.Resources.EULA;
            EulaVisible = Visibility.Visible;
            // Set even though LicenseText may have reset it already: LicenseText resets it only
            // when the text changes, and this covers a repeat visit. InstallEnabled follows it to
            // false.
            EulaAccepted = false;
            BackButtonVisible = Visibility.Visible;
            BackButtonEnabled = true;
            InstallButtonVisible = Visibility.Visible;
            InstallButtonText = "Install";
            CloseButtonVisible = Visibility.Visible;
            CloseButtonText = "Close";
        }

        /// <summary>
        /// Same screen as ShowInstall except for the button text, with the same need for
        /// InstallerView and the same line order.
        /// </summary>
        public void ShowUpgrade()
        {
            HideAll();

            Title = "";
            LicenseText = Properties.Resources.EULA;
            EulaVisible = Visibility.Visible;
            EulaAccepted = false;
            BackButtonVisible = Visibility.Visible;
            BackButtonEnabled = true;
            InstallButtonVisible = Visibility.Visible;
            InstallButtonText = "Upgrade";
            CloseButtonVisible = Visibility.Visible;
            CloseButtonText = "Close";
        }

        /// <summary>
        /// The Description setter also makes the description visible, so no separate flag is set
        /// here.
        /// </summary>
        public void ShowUninstall()
        {
            Log.Standard("ShowUninstall");
            HideAll();

            Title = "Uninstall ZalneVik PolyJet Job Manager";
            Description = "Uninstalling the Job Manager will\n" +
                          "delete your entire job history. To\n" +
                          "preserve your job history, close\n" +
                          "the installer and upgrade the\n" +
                          "Job Manager instead.";
            UninstallButtonVisible = Visibility.Visible;
            CloseButtonVisible = Visibility.Visible;
            CloseButtonText = "Close";
        }

        /// <summary>
        /// Only Cancel is offered while the progress bar runs; the bar restarts at 0 each time this
        /// is called.
        /// </summary>
        public void ShowProgress(string title)
        {
            Log.Standard("ShowProgress(" + title + ")");
            HideAll();

            Title = title;
            ProgressBarVisible = Visibility.Visible;

            CancelButtonVisible = Visibility.Visible;

            InstallationProgress = 0;
        }

        /// <summary>
        /// CloseButtonText is not reset by HideAll. Without a restart it keeps whatever text an
        /// earlier screen gave it.
        /// </summary>
        public void ShowFinished(string title, bool restartRequired)
        {
            Log.Standard("ShowFinished(" + title + ")");
            Log.Standard("restartRequired: " + restartRequired.ToString());
            HideAll();

            Title = title;

            CloseButtonVisible = Visibility.Visible;

            if (restartRequired)
            {
                CloseButtonText = "Restart Later";
                Description = "Setup has finished. We recommend\n" +
                              "that you restart your computer.\n" +
                              "Would you like to restart now?";
                RestartNowButtonVisible = Visibility.Visible;
            }
        }

        public void ShowError(string title, string failureReason, string failureInstruction, bool showOpenLog)
        {
            // The format has three placeholders, so failureInstruction is logged on the screen but
            // not in this message.
            string meta = string.Format("ShowError({0}, {1}, {2}", title, failureReason, showOpenLog);
            Log.Standard(meta);

            // Reports to the error service with no exception object, only the message text.
            ErrorNotifier.Send(null, meta, sendRaygunEvent: true);

            HideAll();

            Title = title;
            FailureReason = failureReason;
            FailureInstruction = failureInstruction;

            CloseButtonVisible = Visibility.Visible;
            // Example: showOpenLog false gives Collapsed, so the open-log button stays hidden.
            OpenLogButtonVisible = ToVisibility(showOpenLog);
        }

        public void UpdateAdvice()
        {
        }
        #endregion Private Helper Methods

        #region Public Properties

        /// <summary>
        /// The text of the license agreement.
        /// </summary>
        private string LicenseText
        {
            set
            {
                // Only a changed text reaches the view and resets acceptance. The view call comes
                // first and needs InstallerView to be non-null.
                if (value != _licenseText)
                {
                    InstallerView.SetLicenseText(value);
                    _licenseText = value;
                    EulaAccepted = false;
                }
            }
        }

        [Bindable(true)]
        public string InstallerVersion
        {
            get
            {
                if (_installerVersion == null)
                {
                    var self = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                    _installerVersion = "Version " + new Version(self.FileVersion)?.ToString();
                }

                return _installerVersion;
            }
        }

        [Bindable(true)]
        public Visibility PrinterTypeVisible
        {
            get { return _printerTypeVisible; }
            set
            {
                // collapse VM can sometimes set Visibility to "Hidden" which doesn't work so thinly veiled attempt to make sure it doesn't.
                if (value == Visibility.Hidden)
                {
                    value = Visibility.Collapsed;
                }
                this.SetNotifyingProperty(() => PrinterTypeVisible, ref _printerTypeVisible, value);
            }
        }

        [Bindable(true)]
        public string PrinterType
        {
            get { return _printerType; }
            set
            {
                Log.Verbose("Printer Type selected " +  value);
                // Both empty and unrecognised names go through the fallback, so _printerType only
                // ever holds a key of PrinterInfoMap.
                if (String.IsNullOrWhiteSpace(value) || !PrinterInfoMap.ContainsKey(value))
                {
                    // try looking for a backward compatible name. This is required to avoid a
                    // catastrophic failure if the user decides to go back to an older version of CP1 app.
                    string backwardCompatibleName;
                    // An old name listed in _backwardCompatibilityPrinterNames is swapped for its
                    // mapped name, which then has to be a key of PrinterInfoMap.
                    if (!string.IsNullOrWhiteSpace(value) && _backwardCompatibilityPrinterNames.TryGetValue(value, out backwardCompatibleName))
                    {
                        Log.Standard("Backward compatibility mode enabled using: "
                            + backwardCompatibleName + " instead of " + value);
                        value = backwardCompatibleName;
                    }
                    else
                    {
                        Log.Standard("did not find type " + value + ", Using first as default");
                        // Uses the first entry PrinterInfoMap enumerates. First throws if the map
                        // is empty, for example when loading the config failed.
                        value = PrinterInfoMap.First().Key;
                    }
                }

                this.SetNotifyingProperty(() => PrinterType, ref _printerType, value);

                // Every assignment, even of the same type, resets IpAddress to that printer's
                // DefaultIp, which discards any address entered earlier.
                SetIpAddress();
            }
        }

        /// <summary>
        /// Maps names written by older versions to current DbNames, e.g. a stored "Brisavia J55"
        /// resolves to "Brisavia J55 Pro". The targets must exist in PrinterInfoMap or
        /// PrinterDbName and SetIpAddress will throw.
        /// </summary>
        private Dictionary<string, string> _backwardCompatibilityPrinterNames = new Dictionary<string, string>()
        {
            {"Objet1000 Plus", "Objet1000 Connex2"},
            {"Brisavia J55", "Brisavia J55 Pro"}
        };

        /// <summary>
        /// Synchronized locks on this instance for each call, so text-change events from the view
        /// are handled one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnIpTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox != null)
            {
                string addr = textBox.Text;
                // Only the Next button follows the typed text here; IpAddress itself is not
                // assigned by this handler.
                NextButtonEnabled = IpAddressValid(addr);
            }
        }

        private void SetIpAddress()
        {
            Log.Verbose("SetIpAddress called, Going to find the IP of printer: " + PrinterType);
            // Indexes with the value the PrinterType setter just stored, so the key exists as long
            // as the fallback found a valid name.
            IpAddress = PrinterInfoMap[PrinterType].DefaultIp;
            Log.Verbose("Found IP: " + IpAddress);
        }

        private bool IpAddressValid(string newAddr)
        {
            IPAddress address;
            return !string.IsNullOrWhiteSpace(newAddr) && IPAddress.TryParse(newAddr, out address);
        }

        [Bindable(true)]
        public string IpAddress
        {
            get { return _ipAddress; }
            set
            {
                Log.Verbose("IpAddress setter called with value " + value);

                this.SetNotifyingProperty(() => IpAddress, ref _ipAddress, value);

                // Validity is checked on the stored value, so an empty or missing DefaultIp leaves
                // Next disabled.
                NextButtonEnabled = IpAddressValid(_ipAddress);
            }
        }

        [Bindable(true)]
        public Visibility InstallPromptVisible
        {
            get { return _installPromptVisible; }
            set
            {
                // EULA sometimes setting "InstallPromptVisible" to "Hidden" which doesn't work so thinly veiled attempt to make sure it doesn't.
                if (value == Visibility.Hidden)
                {
                    value = Visibility.Collapsed;
                }
                this.SetNotifyingProperty(() => InstallPromptVisible, ref _installPromptVisible, value);
            }
        }
        [Bindable(true)]
        public bool EulaAccepted
        {
            get { return _eulaAccepted; }
            set
            {
                this.SetNotifyingProperty(() => EulaAccepted, ref _eulaAccepted, value);
                // Accepting or rejecting the EULA directly enables or disables Install, and the
                // shield follows through InstallEnabled.
                InstallEnabled = value;
            }
        }

        [Bindable(true)]
        public Visibility EulaVisible
        {
            get { return _eulaVisible; }
            set
            {
                this.SetNotifyingProperty(() => EulaVisible, ref _eulaVisible, value);
                // The title and the license share space: showing the EULA hides the title and
                // hiding it shows the title. Callers that want the title hidden must set
                // TitleVisible after this.
                TitleVisible = value == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        [Bindable(true)]
        public Visibility CloseButtonVisible
        {
            get { return _closeButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => CloseButtonVisible, ref _closeButtonVisible, value);
            }
        }

        [Bindable(true)]
        public string CloseButtonText
        {
            get { return _closeButtonText; }
            set
            {
                this.SetNotifyingProperty(() => CloseButtonText, ref _closeButtonText, value);
            }
        }

        [Bindable(true)]
        public Visibility CancelButtonVisible
        {
            get { return _cancelButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => CancelButtonVisible, ref _cancelButtonVisible, value);
            }
        }

        [Bindable(true)]
        public bool InstallEnabled
        {
            get { return _installEnabled; }
            set
            {
                // The shield is updated only on a real change, so repeated syncs from
                // InstallButtonVisible cost nothing.
                if (_installEnabled != value)
                {
                    this.SetNotifyingProperty(() => InstallEnabled, ref _installEnabled, value);
                    InstallShieldVisible = ToVisibility(value);
                }
            }
        }

        [Bindable(true)]
        public Visibility InstallButtonVisible
        {
            get { return _installButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => InstallButtonVisible, ref _installButtonVisible, value);
                // Any change to the install button's visibility, including HideAllButtons, resyncs
                // InstallEnabled with the current EULA acceptance.
                InstallEnabled = EulaAccepted;
            }
        }

        /// <summary>
        /// Major version 6 and above is Windows Vista onward, where elevation prompts exist; on
        /// older systems the shield is never shown.
        /// </summary>
        private bool NeedsUAC => Environment.OSVersion.Version.Major >= 6;

        [Bindable(true)]
        public string InstallButtonText
        {
            get { return installButtonText; }
            set
            {
                this.SetNotifyingProperty(() => InstallButtonText, ref installButtonText, value);
            }
        }

        /// <summary>
        /// The visibility of the install/modify shield.
        /// </summary>
        [Bindable(true)]
        public Visibility InstallShieldVisible
        {
            get { return _installShieldVisible; }
            set
            {
                // Example: on an OS with major version 5, InstallEnabled true still yields
                // Collapsed.
                Visibility newValue = NeedsUAC ? value : Visibility.Collapsed;

                if (_installShieldVisible != newValue)
                {
                    this.SetNotifyingProperty(() => InstallShieldVisible, ref _installShieldVisible, newValue);
                }
            }
        }

        [Bindable(true)]
        public Visibility UninstallButtonVisible
        {
            get { return _uninstallButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => UninstallButtonVisible, ref _uninstallButtonVisible, value);
            }
        }

        [Bindable(true)]
        public Visibility OpenLogButtonVisible
        {
            get { return _openLogButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => OpenLogButtonVisible, ref _openLogButtonVisible, value);
            }
        }

        [Bindable(true)]
        public Visibility NextButtonVisible
        {
            get { return _nextButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => NextButtonVisible, ref _nextButtonVisible, value);
            }
        }

        [Bindable(true)]
        public bool NextButtonEnabled
        {
            get { return _nextButtonEnabled; }
            set
            {
                this.SetNotifyingProperty(() => NextButtonEnabled, ref _nextButtonEnabled, value);
            }
        }

        [Bindable(true)]
        public Visibility BackButtonVisible
        {
            get { return _backButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => BackButtonVisible, ref _backButtonVisible, value);
            }
        }

        [Bindable(true)]
        public bool BackButtonEnabled
        {
            get { return _backButtonEnabled; }
            set
            {
                this.SetNotifyingProperty(() => BackButtonEnabled, ref _backButtonEnabled, value);
            }
        }

        [Bindable(true)]
        public Visibility RestartNowButtonVisible
        {
            get { return _restartNowButtonVisible; }
            set
            {
                this.SetNotifyingProperty(() => RestartNowButtonVisible, ref _restartNowButtonVisible, value);
            }
        }

        [Bindable(true)]
        public Visibility TitleVisible
        {
            get { return _titleVisible; }
            set
            {
                this.SetNotifyingProperty(() => TitleVisible, ref _titleVisible, value);
            }
        }

        [Bindable(true)]
        public string Title
        {
            get { return _title; }
            set
            {
                this.SetNotifyingProperty(() => Title, ref _title, value);
                // Any assignment, including an empty string, makes the title visible. Screens that
                // must hide it rely on a later EulaVisible or TitleVisible assignment.
                TitleVisible = Visibility.Visible;
            }
        }

        [Bindable(true)]
        public Visibility DescriptionVisible
        {
            get { return _descriptionVisible; }
            set
            {
                this.SetNotifyingProperty(() => DescriptionVisible, ref _descriptionVisible, value);
            }
        }

        [Bindable(true)]
        public string Description
        {
            get { return _description; }
            set
            {
                this.SetNotifyingProperty(() => Description, ref _description, value);
                // Setting any description text shows the description. Only HideAll collapses it
                // again.
                DescriptionVisible = Visibility.Visible;
            }
        }

        [Bindable(true)]
        public Visibility ProgressBarVisible
        {
            get { return _progressBarVisible; }
            set
            {
                this.SetNotifyingProperty(() => ProgressBarVisible, ref _progressBarVisible, value);
            }
        }

        [Bindable(true)]
        public int InstallationProgress
        {
            get { return _installationProgress; }
            set
            {
                // The value is stored as given; nothing here limits it to a range.
                this.SetNotifyingProperty(() => InstallationProgress, ref _installationProgress, value);
            }
        }

        [Bindable(true)]
        public Visibility FailureReasonVisible
        {
            get { return _failureReasonVisible; }
            set
            {
                Log.Standard("FailureReason Visible = " + value.ToString());
                this.SetNotifyingProperty(() => FailureReasonVisible, ref _failureReasonVisible, value);
            }
        }

        [Bindable(true)]
        public string FailureReason
        {
            get { return _failureReason; }
            set
            {
                Log.Standard("FailureReason = " + value);
                this.SetNotifyingProperty(() => FailureReason, ref _failureReason, value);
                // Setting a reason, even an empty one, makes the failure area visible;
                // FailureInstruction shares the same flag.
                FailureReasonVisible = Visibility.Visible;
            }
        }

        [Bindable(true)]
        public string FailureInstruction
        {
            get { return _failureInstruction; }
            set
            {
                Log.Standard("FailureInstruction = " + value);
                this.SetNotifyingProperty(() => FailureInstruction, ref _failureInstruction, value);
                FailureReasonVisible = Visibility.Visible;
            }
        }

        /// <summary>
        /// Plain data holder for one configured printer: DbName is the PrinterInfoMap key and the
        /// internal name, DisplayName and DefaultIp come from the config, and ReleasedPrinter
        /// controls whether the constructor lists it by default.
        /// </summary>
        public class PrinterInfo
        {
            public PrinterInfo(string displayName, string defaultIp, string dbName, string obfuscateName, bool isReleased)
            {
                DisplayName = displayName;
                DefaultIp = defaultIp;
                DbName = dbName;
                ReleasedPrinter = isReleased;
                ObfuscateName = obfuscateName;
            }

            public string DisplayName { get; set; }
            public string DefaultIp { get; set; }
            public string DbName { get; set; }
            public string ObfuscateName { get; set; }
            public bool ReleasedPrinter { get; set; }
        }

        #endregion Public Properties
    }
}
