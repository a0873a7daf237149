/*
 * Backs the printer firmware pane. It lets the user pick package files for the headboard, material
 * board, mainboard, mainboard plus and bootloader, then hands each chosen path with a one-bit
 * board mask to the firmware update manager adapter. Command availability follows two sources: the
 * printer adapter's Status and AsyncCommandInProgress changes, and the update manager's CanUpdate
 * change. Each source triggers a requery of the commands that depend on it. Update manager events
 * set the label, progress and TransferInProgress. On finish or failure they build a message, which
 * is shown in a box or logged depending on the printer hardware type. Dispose detaches the three
 * handlers the constructor attaches.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Common.Business;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Services;
using Common.Utilities;
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Dialog;
using Cyclone.UserInterface.ViewModels.Dock;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

#endregion

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Holds adapter subscriptions from construction until Dispose, so an instance that is never
    /// disposed stays attached to both adapters' events.
    /// </summary>
    internal class PrinterViewModel : NonCloseablePaneViewModelBase, IPrinterViewModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// Not readonly because Dispose sets it to null after detaching PrinterPropertyChanged; the
        /// same holds for _firmwareUpdateManagerAdapter.
        /// </summary>
        private IPrinterAdapter _printerAdapter;
        private readonly IOpenSaveFileService _openSaveFileService;
        private IFirmwareUpdateManagerAdapter _firmwareUpdateManagerAdapter;
        /// <summary>
        /// Stored once in the constructor in a readonly field. It decides for the whole lifetime of
        /// this instance whether finished and failed updates are shown in a message box or only
        /// logged.
        /// </summary>
        private readonly HardwareType _printerHardwareType;

        /// <summary>
        /// _progress, _updateLabel and _transferInProgress are written only through their
        /// properties, so every change raises notification; OnFirmwareUpdateManagerEvent is what
        /// sets them.
        /// </summary>
        private double _progress;
        private string _updateLabel;
        private bool _transferInProgress;

        private bool _waitingToEnterBootloader;

        /// <summary>
        /// Each command field stays null until its public property is first read. The
        /// property-changed handlers use null-conditional calls so that commands the view never
        /// bound are skipped.
        /// </summary>
        private IDelegateCommand _sendInitCommand;
        private IDelegateCommand _browseForHeadboardFpgaCommand;
        private IDelegateCommand _programHeadboardFpgaCommand;
        private IDelegateCommand _browseForMaterialboardFpgaCommand;
        private IDelegateCommand _programMaterialboardFpgaCommand;
        private IDelegateCommand _browseForMainboardFpgaCommand;
        private IDelegateCommand _programMainboardFpgaCommand;
        private IDelegateCommand _browseForMainboardPlusFpgaCommand;
        private IDelegateCommand _programMainboardPlusFpgaCommand;
        private IDelegateCommand _browseForBootloaderCommand;
        private IDelegateCommand _programBootloaderCommand;
        private IDelegateCommand _cancelTransferCommand;

        /// <summary>
        /// Single-bit flags for the board images. The Update methods pass one of them to the
        /// adapter, and BuildCompletionMessage tests the same bits in CompletedPackages. Changing a
        /// value here therefore changes both the mask sent with a request and the lines reported on
        /// completion.
        /// </summary>
        private const uint HeadboardFpgaMask = 0x00000001;
        private const uint HeadboardPsocMask = 0x00000002;
        private const uint MainboardFpgaMask = 0x00000008;
        private const uint MainboardPlusFpgaMask = 0x00000010;
        private const uint MaterialboardMask = 0x00000020;
        private const uint BootloaderMask = 0x00000040;

        #endregion

        #region Constructors and Finalizer

        /// <summary>
        /// Resolves its adapters from InterfaceRepository and fails fast. A missing adapter raises
        /// NullReferenceException carrying its name, and a null file service raises
        /// ArgumentNullException. The printer adapter lookup runs before the argument check, so a
        /// missing adapter is reported even when the argument is also null.
        /// </summary>
        public PrinterViewModel(IOpenSaveFileService openSaveFileService) : base("PrinterViewModel", "Printer", "Printer (FW)")
        {
            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>() ??
                              throw new NullReferenceException($"_printerAdapter");
            if (openSaveFileService == null) throw new ArgumentNullException("openSaveFileService");
            _firmwareUpdateManagerAdapter = InterfaceRepository.Get<IFirmwareUpdateManagerAdapter>() ??
                                            throw new NullReferenceException($"_firmwareUpdateManagerAdapter");

            var hardwareConfigurationAdapter = InterfaceRepository.Get<IHardwareConfigurationAdapter>() ??
                                               throw new NullReferenceException($"hardwareConfigurationAdapter");

            _openSaveFileService = openSaveFileService;
            // Only PrinterHardwareType is taken from the hardware configuration adapter; the
            // adapter itself is not kept.
            _printerHardwareType = hardwareConfigurationAdapter.PrinterHardwareType;
            // Three handlers are attached here. Dispose removes exactly these three, so any new
            // subscription needs a matching removal there.
            _firmwareUpdateManagerAdapter.PropertyChanged += FirmwareUpdateManagerOnPropertyChanged;

            _printerAdapter.PropertyChanged += PrinterPropertyChanged;
            _firmwareUpdateManagerAdapter.FirmwareUpdateManagerEventHandler += OnFirmwareUpdateManagerEvent;
        }

        #endregion
        /// <summary>
        /// Only CanUpdate matters here. Every CanProgram predicate starts with CanUpdate, so a
        /// change to it re-queries all five program commands. Other property names fall through the
        /// switch and are ignored.
        /// </summary>
        private void FirmwareUpdateManagerOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            switch (propertyChangedEventArgs.PropertyName)
            {
                case "CanUpdate":
                    RunOnDispatcher(() =>
                    {
                        _programHeadboardFpgaCommand?.RaiseCanExecuteChanged();
                        _programMaterialboardFpgaCommand?.RaiseCanExecuteChanged();
                        _programMainboardFpgaCommand?.RaiseCanExecuteChanged();
                        _programMainboardPlusFpgaCommand?.RaiseCanExecuteChanged();
                        _programBootloaderCommand?.RaiseCanExecuteChanged();
                    });
                    break;
            }
        }

        /// <summary>
        /// Turns update manager events into UI state. Progress statuses only update the label and
        /// progress. Start, Finish, error and cancel statuses build a message configuration, and
        /// only those paths reach the display step and the TransferInProgress reset. The whole body
        /// runs inside RunOnDispatcher, like the requery calls in the other handlers.
        /// </summary>
        private void OnFirmwareUpdateManagerEvent(object sender, FirmwareUpdateManagerEventArgs firmwareUpdateManagerEventArgs)
        {
            RunOnDispatcher(() =>
            {
                MessageBoxConfiguration messageBoxConfiguration = null;

                switch (firmwareUpdateManagerEventArgs.Status)
                {
                    // Start carries the package validation result. Valid marks the transfer as
                    // running and builds no message, so the method returns before
                    // TransferInProgress is reset. Any other state reports its name as an invalid
                    // file and ends the transfer.
                    case FirmwareUpdateManagerStatus.Start:
                        switch (firmwareUpdateManagerEventArgs.PackageState)
                        {
                            default:
                                messageBoxConfiguration = new MessageBoxConfiguration()
                                {
                                    Buttons = MessageBoxButton.OK,
                                    DefaultResult = MessageBoxResult.OK,
                                    Image = MessageBoxImage.Error,
                                    Message = $"Invalid file: {firmwareUpdateManagerEventArgs.PackageState}",
                                    Title = "Firmware Update"
                                };
                                break;
                            case FirmwarePackageState.Valid:
                                TransferInProgress = true;

                                Logger.Log(LogLevel.Info, "FirmwarePackageState.Valid detected");

                                break;
                        }

                        break;


                    // The label depends on ImageType: Headboard gives Updating Headboard
                    // Firmware..., and any other type gives Updating Headboard FPGA Firmware....
                    // Progress is taken as reported, without scaling or clamping.
                    case FirmwareUpdateManagerStatus.FpgaStart:
                        string dummy = firmwareUpdateManagerEventArgs.ImageType == FirmwareImageType.Headboard
                            ? "Headboard"
                            : "Headboard FPGA";
                        UpdateLabel = "Updating " + dummy + " Firmware...";
                        Progress = firmwareUpdateManagerEventArgs.Progress;
                        break;

                    // Material, mainboard and bootloader starts each set a fixed label and copy
                    // the event's progress; none of them builds a message, so TransferInProgress
                    // is left as it is.
                    case FirmwareUpdateManagerStatus.MaterialStart:
                        UpdateLabel = "Updating Material Firmware...";
                        Progress = firmwareUpdateManagerEventArgs.Progress;
                        break;

                    case FirmwareUpdateManagerStatus.MainboardStart:
                        UpdateLabel = "Updating Mainboard Firmware...";
                        Progress = firmwareUpdateManagerEventArgs.Progress;
                        break;

                    case FirmwareUpdateManagerStatus.BootloaderStart:
                        UpdateLabel = "Updating Bootloader Firmware...";
                        Progress = firmwareUpdateManagerEventArgs.Progress;
                        break;

                    // Appends the power cycle request after a carriage return to the package list.
                    // That list already ends with a line break from its last AppendLine.
                    case FirmwareUpdateManagerStatus.Finish:
                        var message = BuildCompletionMessage() +
                                      "\rInstallation Completed. Please power cycle printer.";
                        messageBoxConfiguration = new MessageBoxConfiguration()
                        {
                            Buttons = MessageBoxButton.OK,
                            DefaultResult = MessageBoxResult.OK,
                            Image = MessageBoxImage.Information,
                            Message = message,
                            Title = "Firmware Update"
                        };

                        break;

                    // These five statuses share one error box whose text is the enum name, for
                    // example Error: RollbackError!.
                    case FirmwareUpdateManagerStatus.InvalidPackage:
                    case FirmwareUpdateManagerStatus.RevertingFpgaBitstream:
                    case FirmwareUpdateManagerStatus.RollbackCompleted:
                    case FirmwareUpdateManagerStatus.RollbackDone:
                    case FirmwareUpdateManagerStatus.RollbackError:
                        messageBoxConfiguration = new MessageBoxConfiguration()
                        {
                            Buttons = MessageBoxButton.OK,
                            DefaultResult = MessageBoxResult.OK,
                            Image = MessageBoxImage.Error,
                            Message = $"Error: {firmwareUpdateManagerEventArgs.Status}!",
                            Title = "Firmware Update Error"
                        };
                        break;

                    // Uses an error image and fixed text; like the other terminal statuses, it
                    // falls through to the TransferInProgress reset below.
                    case FirmwareUpdateManagerStatus.InstallCancelled:
                        messageBoxConfiguration = new MessageBoxConfiguration()
                        {
                            Buttons = MessageBoxButton.OK,
                            DefaultResult = MessageBoxResult.OK,
                            Image = MessageBoxImage.Error,
                            Message = "Update canceled by user!",
                            Title = "Firmware Update Cancel"
                        };
                        break;
                }

                // Progress statuses, a Valid start and any status not listed above leave the
                // configuration null. Nothing is then shown, and TransferInProgress keeps its
                // current value.
                if (messageBoxConfiguration == null)
                {
                    return;
                }

                // Production hardware gets a message box. Any other hardware type only writes the
                // message text to the log at Info level, so on those setups errors and completions
                // appear only in the log.
                if (_printerHardwareType == HardwareType.Production)
                {
                    _openSaveFileService.ShowMessageBox(messageBoxConfiguration);
                }
                else
                {
                    Logger.Log(LogLevel.Info, messageBoxConfiguration.Message);
                }

                // Reached only when a message was built, so Finish, error, cancel and
                // invalid-start events all end the transfer state, whether the box or the log was
                // used.
                TransferInProgress = false;
            });
        }

        /// <summary>
        /// Progress, UpdateLabel, TransferInProgress and WaitingToEnterBootloader each store the
        /// value without comparing it and notify with an empty name. Under the
        /// INotifyPropertyChanged convention that asks bindings to refresh every property, not only
        /// this one. Setting an equal value still notifies.
        /// </summary>
        public double Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public string UpdateLabel
        {
            get => _updateLabel;
            set
            {
                _updateLabel = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public bool TransferInProgress
        {
            get => _transferInProgress;
            set
            {
                _transferInProgress = value;

                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Uses the same store-and-notify-everything pattern as the other state properties.
        /// </summary>
        public bool WaitingToEnterBootloader
        {
            get => _waitingToEnterBootloader;
            set
            {
                _waitingToEnterBootloader = value;

                NotifyPropertyChanged(string.Empty);
            }
        }
        
        /// <summary>
        /// Builds the installed package list from the CompletedPackages bit field. Each tested bit
        /// adds fixed lines in a fixed order, independent of the order the updates ran. Example:
        /// 0x19 (bits 0x01, 0x08 and 0x10) gives the header, Headboard FPGA Image, Mainboard Image,
        /// Mainboard FPGA Image, then Mainboard FPGA Image again. Bit 0x20 is not tested, so it
        /// adds no line. A value of 0 gives the header alone.
        /// </summary>
        private string BuildCompletionMessage()
        {

            var completedPackages = _firmwareUpdateManagerAdapter.CompletedPackages;
            var sb = new StringBuilder();
            sb.AppendLine("Installed Firmware Packages:");
            if ((completedPackages & HeadboardPsocMask) == HeadboardPsocMask)
            {
                sb.AppendLine("Headboard PSOC Image");
            }
            if ((completedPackages & HeadboardFpgaMask) == HeadboardFpgaMask)
            {
                sb.AppendLine("Headboard FPGA Image");
            }
            if ((completedPackages & MainboardPlusFpgaMask) == MainboardPlusFpgaMask)
            {
                sb.AppendLine("Mainboard Image");
                sb.AppendLine("Mainboard FPGA Image");
            }

            if ((completedPackages & MainboardFpgaMask) == MainboardFpgaMask)
            {
                sb.AppendLine("Mainboard FPGA Image");
            }
            if ((completedPackages & BootloaderMask) == BootloaderMask)
            {
                sb.AppendLine("Bootloader");
            }
            return sb.ToString();
        }

        #region Property Events

        /// <summary>
        /// Commands are created lazily by their properties; a command field the bound views have
        /// not read yet is still null here and is skipped.
        /// </summary>
        private void PrinterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Status":
                    // Re-raises Status on this view model so bindings to the forwarded Status
                    // property refresh. It then re-queries SendInit and every browse command,
                    // whose predicates read the printer status.
                    NotifyPropertyChanged(e.PropertyName, nameof(PrinterPropertyChanged));
                    RunOnDispatcher(() =>
                    {
                        _sendInitCommand?.RaiseCanExecuteChanged();
                        _browseForHeadboardFpgaCommand?.RaiseCanExecuteChanged();
                        _browseForMainboardFpgaCommand?.RaiseCanExecuteChanged();
                        _browseForMainboardPlusFpgaCommand?.RaiseCanExecuteChanged();
                        _browseForBootloaderCommand?.RaiseCanExecuteChanged();
                        _browseForMaterialboardFpgaCommand?.RaiseCanExecuteChanged();
                    });
                    break;

                // Of the commands here, only CanSendInit reads AsyncCommandInProgress, so only
                // SendInit is re-queried.
                case "AsyncCommandInProgress":
                    RunOnDispatcher(() => { _sendInitCommand?.RaiseCanExecuteChanged(); });
                    break;
            }
        }
        
        #endregion

        #region IPrinterViewModel Members

        #region ICommand Handlers

        /// <summary>
        /// Init is offered only when the printer is connected, no asynchronous command is running,
        /// the status is Idle or NotConnected, and the update manager is not updating a secondary
        /// board FPGA. No handler here re-queries on that last flag. The button state picks it up
        /// on the next Status or AsyncCommandInProgress change, or on a requery triggered
        /// elsewhere.
        /// </summary>
        private bool CanSendInit(object obj)
        {
            return _printerAdapter.IsConnected &&
                !_printerAdapter.AsyncCommandInProgress &&
                (_printerAdapter.Status == PrinterStatus.Idle ||
                _printerAdapter.Status == PrinterStatus.NotConnected) &&
                   !_firmwareUpdateManagerAdapter.IsUpdatingSecondaryboardFpga;
        }

        private void SendInit()
        {
            _printerAdapter.SystemInit();
        }

        /// <summary>
        /// Shows an open dialog for .pkg headboard packages and stores the first chosen path. It
        /// then announces the path change and re-queries the headboard program command, whose
        /// predicate needs a non-empty path. The other browse methods follow the same steps with
        /// their own filter, path property and program command.
        /// </summary>
        private void BrowseForHeadboardFpgaPackage()
        {
            var configuration = new OpenFileDialogConfiguration
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "HDB FPGA Package files (*.pkg)|*.pkg|All files (*.*)|*.*",
                FilterIndex = 0,
                Multiselect = false,
                Title = "Please select the document(s) to open"
            };

            string[] filePath = _openSaveFileService.ShowOpenFileDialog(configuration);

            // A null result leaves the previous path and the command state untouched.
            if (filePath == null)
            {
                return;
            }

            // Only the first entry is kept; the dialog is configured with Multiselect off.
            HeadboardFpgaPackageFilePath = filePath.First();

            // The path property has a private auto-setter that raises no notification, so the
            // change is announced explicitly here before the command requery.
            NotifyPropertyChanged(nameof(HeadboardFpgaPackageFilePath), nameof(BrowseForHeadboardFpgaPackage));
            RunOnDispatcher(() => { _programHeadboardFpgaCommand.RaiseCanExecuteChanged(); });
        }
        
        private void BrowseForMaterialboardFpgaPackage()
        {
            var configuration = new OpenFileDialogConfiguration
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "TMB FPGA Package files (*.pkg)|*.pkg|All files (*.*)|*.*",
                FilterIndex = 0,
                Multiselect = false,
                Title = "Please select the document(s) to open"
            };

            string[] filePath = _openSaveFileService.ShowOpenFileDialog(configuration);

            if (filePath == null)
            {
                return;
            }

            MaterialboardFpgaPackageFilePath = filePath.First();

            NotifyPropertyChanged(nameof(MaterialboardFpgaPackageFilePath), nameof(BrowseForMaterialboardFpgaPackage));
            RunOnDispatcher(() => { _programMaterialboardFpgaCommand.RaiseCanExecuteChanged(); });
        }
        /// <summary>
        /// This dialog filters for .bin files, while the other boards' dialogs filter for .pkg.
        /// </summary>
        private void BrowseForMainboardFpgaPackage()
        {
            var configuration = new OpenFileDialogConfiguration
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "Mainboard FPGA Bin files (*.bin)|*.bin|All files (*.*)|*.*",
                FilterIndex = 0,
                Multiselect = false,
                Title = "Please select the document(s) to open"
            };

            string[] filePath = _openSaveFileService.ShowOpenFileDialog(configuration);

            if (filePath == null)
            {
                return;
            }

            MainboardFpgaPackageFilePath = filePath.First();

            NotifyPropertyChanged(nameof(MainboardFpgaPackageFilePath), nameof(BrowseForMainboardFpgaPackage));
            RunOnDispatcher(() => { _programMainboardFpgaCommand.RaiseCanExecuteChanged(); });
        }
        

        private void BrowseForMainboardPlusFpgaPackage()
        {
            var configuration = new OpenFileDialogConfiguration
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "Mainboard Plus FPGA Bin files (*.pkg)|*.pkg|All files (*.*)|*.*",
                FilterIndex = 0,
                Multiselect = false,
                Title = "Please select the document(s) to open"
            };

            string[] filePath = _openSaveFileService.ShowOpenFileDialog(configuration);

            if (filePath == null)
            {
                return;
            }

            MainboardPlusFpgaPackageFilePath = filePath.First();

            NotifyPropertyChanged(nameof(MainboardPlusFpgaPackageFilePath), nameof(BrowseForMainboardPlusFpgaPackage));
            RunOnDispatcher(() => { _programMainboardPlusFpgaCommand.RaiseCanExecuteChanged(); });
        }

        private void BrowseForBootloaderPackage()
        {
            var configuration = new OpenFileDialogConfiguration
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter =
                    "Bootloader Package files (*.pkg)|*.pkg|All files (*.*)|*.*",
                FilterIndex = 0,
                Multiselect = false,
                Title = "Please select the document(s) to open"
            };

            string[] filePath = _openSaveFileService.ShowOpenFileDialog(configuration);

            if (filePath == null)
            {
                return;
            }

            BootloaderPackageFilePath = filePath.First();

            NotifyPropertyChanged(nameof(BootloaderPackageFilePath), nameof(BrowseForBootloaderPackage));
            RunOnDispatcher(() => { _programBootloaderCommand.RaiseCanExecuteChanged(); });
        }

        /// <summary>
        /// Each program command needs both a chosen file and the adapter's CanUpdate. All program
        /// commands are re-queried when CanUpdate changes, and each also after a browse or update
        /// of its own.
        /// </summary>
        private bool CanProgramHeadboardFpga(object obj)
        {
            return _firmwareUpdateManagerAdapter.CanUpdate &&
                   !string.IsNullOrEmpty(HeadboardFpgaPackageFilePath);
        }

        private bool CanProgramMaterialboardFpga(object obj)
        {
            return _firmwareUpdateManagerAdapter.CanUpdate &&
                   !string.IsNullOrEmpty(MaterialboardFpgaPackageFilePath);
        }
        private bool CanProgramMainboardFpga(object obj)
        {
            return _firmwareUpdateManagerAdapter.CanUpdate && 
                   !string.IsNullOrEmpty(MainboardFpgaPackageFilePath);
        }

        private bool CanProgramMainboardPlusFpga(object obj)
        {
            return _firmwareUpdateManagerAdapter.CanUpdate &&
                   !string.IsNullOrEmpty(MainboardPlusFpgaPackageFilePath);
        }

        private bool CanProgramBootloader(object obj)
        {
            return _firmwareUpdateManagerAdapter.CanUpdate && 
                   !string.IsNullOrEmpty(BootloaderPackageFilePath);
        }

        /// <summary>
        /// Browsing is allowed in Idle, NotConnected and SystemTesting. All five browse commands
        /// share this predicate and are re-queried together on Status changes. It reads only the
        /// printer status.
        /// </summary>
        private bool CanBrowseForPackage(object obj)
        {
            return (_printerAdapter.Status == PrinterStatus.Idle ||
                    _printerAdapter.Status == PrinterStatus.NotConnected) ||
                   _printerAdapter.Status == PrinterStatus.SystemTesting;
        }

        /// <summary>
        /// Passes the headboard FPGA bit and the chosen path to the adapter. After the call
        /// returns, it re-queries the command so the command reflects the adapter's CanUpdate. The
        /// other Update methods differ only in mask, path and command.
        /// </summary>
        private void UpdateHeadboardFpgaPackage()
        {
            _firmwareUpdateManagerAdapter.Update(HeadboardFpgaMask, HeadboardFpgaPackageFilePath);
            RunOnDispatcher(() => { _programHeadboardFpgaCommand.RaiseCanExecuteChanged(); });
        }

        private void UpdateMaterialboardFpgaPackage()
        {
            _firmwareUpdateManagerAdapter.Update(MaterialboardMask, MaterialboardFpgaPackageFilePath);
            RunOnDispatcher(() => { _programMaterialboardFpgaCommand.RaiseCanExecuteChanged(); });
        }
        
        private void UpdateMainboardFpgaPackage()
        {
            _firmwareUpdateManagerAdapter.Update(MainboardFpgaMask, MainboardFpgaPackageFilePath);
            RunOnDispatcher(() => { _programMainboardFpgaCommand.RaiseCanExecuteChanged(); });
        }

        private void UpdateMainboardPlusFpgaPackage()
        {
            _firmwareUpdateManagerAdapter.Update(MainboardPlusFpgaMask, MainboardPlusFpgaPackageFilePath);
            RunOnDispatcher(() => { _programMainboardPlusFpgaCommand.RaiseCanExecuteChanged(); });
        }

        private void UpdateBootloaderPackage()
        {
            _firmwareUpdateManagerAdapter.Update(BootloaderMask, BootloaderPackageFilePath);
            RunOnDispatcher(() => { _programBootloaderCommand.RaiseCanExecuteChanged(); });
        }

        #endregion

        #region IPrinterViewModel Properties

        /// <summary>
        /// Expression-bodied, so it reads the adapter's current status on each access instead of a
        /// cached value.
        /// </summary>
        public PrinterStatus Status => _printerAdapter.Status;

        /// <summary>
        /// Each command property creates its DelegateCommand on first read and returns the same
        /// instance after that, so requery calls elsewhere reach the command the view bound.
        /// </summary>
        public ICommand SendInitCommand => _sendInitCommand ??
                                              (_sendInitCommand = new
                                                  DelegateCommand(SendInit,
                                                      CanSendInit));

        public ICommand BrowseForHeadboardPackageFileCommand => _browseForHeadboardFpgaCommand ??
                                                        (_browseForHeadboardFpgaCommand =
                                                            new DelegateCommand(
                                                                BrowseForHeadboardFpgaPackage,
                                                                CanBrowseForPackage));

        public ICommand BrowseForMaterialboardPackageFileCommand => _browseForMaterialboardFpgaCommand ??
                                                               (_browseForMaterialboardFpgaCommand =
                                                                   new DelegateCommand(
                                                                       BrowseForMaterialboardFpgaPackage,
                                                                       CanBrowseForPackage));

        public ICommand ProgramHeadboardFpgaCommand => _programHeadboardFpgaCommand ??
                                                     (_programHeadboardFpgaCommand =
                                                         new DelegateCommand(
                                                             UpdateHeadboardFpgaPackage,
                                                             CanProgramHeadboardFpga));

        public ICommand ProgramMaterialboardFpgaCommand => _programMaterialboardFpgaCommand ??
                                                        (_programMaterialboardFpgaCommand =
                                                            new DelegateCommand(
                                                                UpdateMaterialboardFpgaPackage,
                                                                CanProgramMaterialboardFpga));
        
        /// <summary>
        /// Set only by the matching browse method and never cleared. Once a file is chosen, the
        /// program command's availability depends on CanUpdate alone.
        /// </summary>
        public string HeadboardFpgaPackageFilePath { get; private set; }
        
        public string MaterialboardFpgaPackageFilePath { get; private set; }

         public ICommand BrowseForMainboardFpgaPackageFileCommand => _browseForMainboardFpgaCommand ??
                                                              (_browseForMainboardFpgaCommand =
                                                                  new DelegateCommand(
                                                                      BrowseForMainboardFpgaPackage,
                                                                      CanBrowseForPackage));

        public ICommand BrowseForMainboardPlusFpgaPackageFileCommand => _browseForMainboardPlusFpgaCommand ??
                                                                (_browseForMainboardPlusFpgaCommand =
                                                                    new DelegateCommand(
                                                                        BrowseForMainboardPlusFpgaPackage,
                                                                        CanBrowseForPackage));

        public ICommand BrowseForBootloaderPackageFileCommand => _browseForBootloaderCommand ??
                                                         (_browseForBootloaderCommand =
                                                             new DelegateCommand(
                                                                 BrowseForBootloaderPackage,
                                                                 CanBrowseForPackage));

        public ICommand ProgramMainboardFpgaCommand => _programMainboardFpgaCommand ??
                                                     (_programMainboardFpgaCommand =
                                                         new DelegateCommand(
                                                             UpdateMainboardFpgaPackage,
                                                             CanProgramMainboardFpga));

        public ICommand ProgramMainboardPlusFpgaCommand => _programMainboardPlusFpgaCommand ??
                                                           (_programMainboardPlusFpgaCommand =
                                                               new DelegateCommand(
                                                                   UpdateMainboardPlusFpgaPackage,
                                                                   CanProgramMainboardPlusFpga));

        public ICommand ProgramBootloaderCommand => _programBootloaderCommand ??
                                                    (_programBootloaderCommand =
                                                        new DelegateCommand(
                                                            UpdateBootloaderPackage, CanProgramBootloader));

        /// <summary>
        /// Built without a can-execute predicate, unlike the other commands, and no handler here
        /// re-queries it.
        /// </summary>
        public ICommand CancelTransferCommand => _cancelTransferCommand ??
                                                 (_cancelTransferCommand =
                                                     new DelegateCommand(
                                                         CancelTransfer));

        /// <summary>
        /// Only asks the adapter to cancel. TransferInProgress is reset here only if an
        /// InstallCancelled or other terminal event arrives afterwards.
        /// </summary>
        private void CancelTransfer()
        {
            _firmwareUpdateManagerAdapter.CancelUpdate();
        }

        public string MainboardFpgaPackageFilePath { get; private set; }

        public string MainboardPlusFpgaPackageFilePath { get; private set; }

        public string BootloaderPackageFilePath { get; private set; }

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Detaches the handlers attached in the constructor and drops the adapter references. The
        /// null checks turn a second call into a no-op.
        /// </summary>
        public void Dispose()
        {
            if (_printerAdapter != null)
            {
                _printerAdapter.PropertyChanged -= PrinterPropertyChanged;
                _printerAdapter = null;
            }

            if (_firmwareUpdateManagerAdapter != null)
            {
                // Removes both subscriptions made on this adapter in the constructor, the event
                // handler and the PropertyChanged handler, before clearing the field.
                _firmwareUpdateManagerAdapter.FirmwareUpdateManagerEventHandler -=
                    OnFirmwareUpdateManagerEvent;
                _firmwareUpdateManagerAdapter.PropertyChanged -= FirmwareUpdateManagerOnPropertyChanged;
                _firmwareUpdateManagerAdapter = null;
            }
        }

        #endregion
    }
}
