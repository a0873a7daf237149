/*
 * Builds WPF controls and dialog windows on demand for the rest of the user interface. Callers
 * choose a control through one of two enums. ViewType selects a main workspace pane, and
 * OperationPrimitive selects the editor for a single operation step. Each switch creates a new
 * control on every call, and the class has no fields, so nothing is cached or shared between
 * calls. The dialog builders follow one pattern: construct a DialogView or CancelDialogView as a
 * topmost window with a one-unit white border, set its title and size, then assign a new content
 * view to DialogContent. Because the factory holds no state, its methods can be called any number
 * of times and in any order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.Interfaces.Controls;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Views;
using Cyclone.UserInterface.Views.Dialog;
using Common.Business.Operations;
using Jaldetia.Common.Utilities.Wrappers;

namespace Cyclone.UserInterface.Factories
{
    /// <summary>
    /// The class has no fields, so one instance can serve the whole application. The controls it
    /// returns are WPF DispatcherObjects tied to the thread that creates them, so these methods
    /// should run on the UI thread that will host the result.
    /// </summary>
    public class ViewFactory : IViewFactory
    {
        /// <summary>
        /// Maps a workspace pane kind to a new control through a direct switch. Asking twice for
        /// the same ViewType returns two separate controls, so if a pane must exist only once, the
        /// caller has to keep the first instance.
        /// </summary>
        public UserControl CreateView(ViewType viewType)
        {
            switch (viewType)
            {
                case ViewType.Toolbar:
                    return new MainToolbar();
                // The OutputLog pane is served by UsbTrafficView, not by a control named after the
                // log, so changes to the output pane belong in that class.
                case ViewType.OutputLog:
                    return new UsbTrafficView();
                case ViewType.JsonEditor:
                    return new JsonEditorView();
                case ViewType.TclEditor:
                    return new TclEditorView();
                case ViewType.TextEditor:
                    return new TextEditorView();
                // The History pane is backed by CommandHistoryView.
                case ViewType.History:
                    return new CommandHistoryView();
                default:
                    // Reached by any ViewType value that has no case, including an integer cast
                    // into the enum that matches no member. The string is passed as the parameter
                    // name, so the exception names viewType. If a member is added to ViewType
                    // without a case here, it fails at runtime when requested, not at compile
                    // time.
                    throw new ArgumentOutOfRangeException("viewType");
            }
        }

        /// <summary>
        /// Passes maxLogLines through unchecked, so zero or negative limits reach LoggingControl as
        /// given. Each call also hands the new control its own new FileSystem wrapper rather than
        /// one shared across controls.
        /// </summary>
        public ILoggingControl CreateLoggingControl(int maxLogLines)
        {
            return new LoggingControl(new FileSystem(), maxLogLines);
        }

        /// <summary>
        /// Returns the editor view for one operation step, building a new instance on each call.
        /// Most cases create a class from Views.Primitives. Eleven cases create a class from
        /// Views.Logical instead: ExitLoop, RecoverPrintJob, PrimitiveDuration, IsWetWasteEnabled,
        /// RecoverWizard, IsLoadCellCalibrationEnabledToContinue, IsGeoCalibFileExist,
        /// IsParameterValid, UsbDriveAvailable, FileExists and CheckMachineRestrictions. A new
        /// primitive therefore needs a case here and a view class in the matching namespace.
        /// </summary>
        public UserControl CreatePrimitiveView(OperationPrimitive primitive)
        {
            switch (primitive)
            {
                // The Init, Move and Disable groups each cover the same four axes: platter, UV,
                // printhead and service station. Every axis and action pair has its own view
                // class; no single view takes an axis selector, so a change to one axis view does
                // not affect the others.
                case OperationPrimitive.InitPlatterAxis:
                    return new Views.Primitives.InitPlatterAxisView();
                case OperationPrimitive.InitUvAxis:
                    return new Views.Primitives.InitUvAxisView();
                case OperationPrimitive.InitPrintheadAxis:
                    return new Views.Primitives.InitPrintheadAxisView();
                case OperationPrimitive.InitServiceStationAxis:
                    return new Views.Primitives.InitServiceStationAxisView();
                // The four Move cases mirror the four Init cases above, one view class per axis,
                // in the same axis order.
                case OperationPrimitive.MovePlatterAxis:
                    return new Views.Primitives.MovePlatterAxisView();
                case OperationPrimitive.MoveUvAxis:
                    return new Views.Primitives.MoveUvAxisView();
                case OperationPrimitive.MovePrintheadAxis:
                    return new Views.Primitives.MovePrintheadAxisView();
                case OperationPrimitive.MoveServiceStationAxis:
                    return new Views.Primitives.MoveServiceStationAxisView();
                // InitMaint and MaintMoveToSs are separate primitives with separate views,
                // distinct from MaintMoveToWipeIn further down.
                case OperationPrimitive.InitMaint:
                    return new Views.Primitives.InitMaintView();
                case OperationPrimitive.MaintMoveToSs:
                    return new Views.Primitives.MaintMoveToSsView();
                // MaintWipe opens MaintWipeView, which is a separate view from MaintWipeInView on
                // the next case.
                case OperationPrimitive.MaintWipe:
                    return new Views.Primitives.MaintWipeView();
                case OperationPrimitive.MaintWipeIn:
                    return new Views.Primitives.MaintWipeInView();
                case OperationPrimitive.Purge:
                    return new Views.Primitives.PurgeView();
                // FireAll has its own view, separate from WetHOWFireAll further down, so editing
                // one does not change the other.
                case OperationPrimitive.FireAll:
                    return new Views.Primitives.FireAllView();
                case OperationPrimitive.PressVac:
                    return new Views.Primitives.PressVacView();
                case OperationPrimitive.SetBlockAutofill:
                    return new Views.Primitives.SetBlockAutofillView();
                case OperationPrimitive.RunRoller:
                    return new Views.Primitives.RunRollerView();
                case OperationPrimitive.AlongWasteCure:
                    return new Views.Primitives.AlongWasteCureView();
                case OperationPrimitive.FreezeWaste:
                    return new Views.Primitives.FreezeWasteView();
                case OperationPrimitive.RetractMaterial:
                    return new Views.Primitives.RetractMaterialView();
                case OperationPrimitive.AirBlast:
                    return new Views.Primitives.AirBlastView();
                // Writing and reading a headboard register use two different view classes.
                // WriteHeadboardDriverReg further down maps to a third view again.
                case OperationPrimitive.WriteHeadboardReg:
                    return new Views.Primitives.WriteHeadboardRegView();
                case OperationPrimitive.ReadHeadboardReg:
                    return new Views.Primitives.ReadHeadboardRegView();
                // SetHeadboardVpp is one of three Vpp primitives. WetHOWSetHeadboardVpp and
                // SelectiveSetHeadboardVpp each map to their own view lower in this switch.
                case OperationPrimitive.SetHeadboardVpp:
                    return new Views.Primitives.SetHeadboardVppView();
                case OperationPrimitive.SetHeadboardWaveform:
                    return new Views.Primitives.SetHeadboardWaveformView();
                case OperationPrimitive.RaiseErrorOperation:
                    return new Views.Primitives.RaiseErrorOperationView();
                case OperationPrimitive.HeatersOnOff:
                    return new Views.Primitives.HeatersOnOffView();
                case OperationPrimitive.LockUnlockDoor:
                    return new Views.Primitives.LockUnlockDoorView();
                case OperationPrimitive.SetMainUvIntensity:
                    return new Views.Primitives.SetMainUvIntensityView();
                case OperationPrimitive.SetLevelSenseState:
                    return new Views.Primitives.SetLevelSenseStateView();
                // The Disable cases list the axes in a different order from the Init and Move
                // cases, though they cover the same four axes.
                case OperationPrimitive.DisablePlatterAxis:
                    return new Views.Primitives.DisablePlatterAxisView();
                case OperationPrimitive.DisablePrintheadAxis:
                    return new Views.Primitives.DisablePrintheadAxisView();
                case OperationPrimitive.DisableServiceStationAxis:
                    return new Views.Primitives.DisableServiceStationAxisView();
                case OperationPrimitive.DisableUvAxis:
                    return new Views.Primitives.DisableUvAxisView();
                case OperationPrimitive.ClearErrorState:
                    return new Views.Primitives.ClearErrorStateView();
                // WriteHeadboardDriverReg maps to a view distinct from WriteHeadboardRegView
                // above, even though the names differ only by Driver.
                case OperationPrimitive.WriteHeadboardDriverReg:
                    return new Views.Primitives.WriteHeadboardDriverRegView();
                case OperationPrimitive.PowerDown:
                    return new Views.Primitives.PowerDownView();
                case OperationPrimitive.VacuumCalibration:
                    return new Views.Primitives.VacuumCalibrationView();
                case OperationPrimitive.PressureCalibration:
                    return new Views.Primitives.PressureCalibrationView();
                case OperationPrimitive.SetFirmwareState:
                    return new Views.Primitives.SetFirmwareStateView();
                case OperationPrimitive.EnvironmentFansOnOff:
                    return new Views.Primitives.EnvironmentFansOnOffView();
                case OperationPrimitive.PumpMove:
                    return new Views.Primitives.PumpMoveView();
                // The first Views.Logical case: ExitLoop and RecoverPrintJob come from the Logical
                // namespace, unlike their neighbours.
                case OperationPrimitive.ExitLoop:
                    return new Views.Logical.ExitLoopView();
                case OperationPrimitive.RecoverPrintJob:
                    return new Views.Logical.RecoverPrintJobView();
                case OperationPrimitive.CancelOnTravelIdMismatch:
                    return new Views.Primitives.CancelOnTravelIdMismatchView();
                case OperationPrimitive.CancelOnRollerKnock:
                    return new Views.Primitives.CancelOnRollerKnockView();
                case OperationPrimitive.ReadWritePrintheadData:
                    return new Views.Primitives.ReadWritePrintheadDataView();                
                case OperationPrimitive.CalibrateCartridge:
                    return new Views.Primitives.CalibrateCartridgeView();
                case OperationPrimitive.ClearActiveErrors:
                    return new Views.Primitives.ClearActiveErrorsView();                
                // PrimitiveDuration also comes from Views.Logical, while the cases around it use
                // Views.Primitives.
                case OperationPrimitive.PrimitiveDuration:
                    return new Views.Logical.PrimitiveDurationView();                
                case OperationPrimitive.ReadWritePositionCompensation:
                    return new Views.Primitives.ReadWritePositionCompensationView();
                case OperationPrimitive.AirBlastFinalize:
                    return new Views.Primitives.AirBlastFinalizeView();
                // This case's view class name does not follow the primitive name: HRWMain builds
                // HeadsReplacementStartView, so searching for an HRWMainView class finds nothing.
                case OperationPrimitive.HRWMain:
                    return new Views.Primitives.HeadsReplacementStartView();
                case OperationPrimitive.EnableStop:
                    return new Views.Primitives.EnableStopView();
                case OperationPrimitive.CancelOnFillingTimeout:
                    return new Views.Primitives.CancelOnFillingTimeoutView();
                case OperationPrimitive.CancelOnThetaStall:
                    return new Views.Primitives.CancelOnThetaStallView();
                // HOWMain and WetHOWMain, further down, map to two different view classes.
                case OperationPrimitive.HOWMain:
                    return new Views.Primitives.HOWMainView();
                case OperationPrimitive.GeoCalibration:
                    return new Views.Primitives.GeoCalibrationView();
                case OperationPrimitive.IsWetWasteEnabled:
                    return new Views.Logical.IsWetWasteEnabledView();
                case OperationPrimitive.WetWastePump:
                    return new Views.Primitives.WetWastePumpView();
                case OperationPrimitive.IgnoreError:
                    return new Views.Primitives.IgnoreErrorView();
                case OperationPrimitive.SaveExpectedMaterial:
                    return new Views.Primitives.SaveExpectedMaterialView();
                case OperationPrimitive.RecoverWizard:
                    return new Views.Logical.RecoverWizardView();
                case OperationPrimitive.DatabaseMigration:
                    return new Views.Primitives.DatabaseMigrationView();
                case OperationPrimitive.CheckMissingNozzles:
                    return new Views.Primitives.CheckMissingNozzlesView();
                case OperationPrimitive.SetErrorPopupable:
                    return new Views.Primitives.SetErrorPopupableView();
                // MoveThetaAbs and MoveThetaAxis, further down, are separate primitives with
                // separate views.
                case OperationPrimitive.MoveThetaAbs:
                    return new Views.Primitives.MoveThetaAbsView();
                case OperationPrimitive.BlockStatus:
                    return new Views.Primitives.BlockStatusView();
                case OperationPrimitive.SetIsLastOperation:
                    return new Views.Primitives.SetIsLastOperationView();
                case OperationPrimitive.RunPrintJob:
                    return new Views.Primitives.RunPrintJobView();
                case OperationPrimitive.CancelAllJobs:
                    return new Views.Primitives.CancelAllJobsView();
                case OperationPrimitive.CancelOnThetaEncoderError:
                    return new Views.Primitives.CancelOnThetaEncoderErrorView();
                case OperationPrimitive.ResetCounters:
                    return new Views.Primitives.ResetCountersView();
                case OperationPrimitive.CacheTableOperation:
                    return new Views.Primitives.CacheTableOperationView();
                case OperationPrimitive.WiperCalibration:
                    return new Views.Primitives.WiperCalibrationView();
                case OperationPrimitive.ServiceStationLed:
                    return new Views.Primitives.ServiceStationLedView();
                case OperationPrimitive.ResetMainboard:
                    return new Views.Primitives.ResetMainboardView();
                case OperationPrimitive.SelectCartridgesAndWasteContainer:
                    return new Views.Primitives.SelectCartridgesAndWasteContainerView();
                case OperationPrimitive.LoadCellCalibration:
                    return new Views.Primitives.LoadCellCalibrationView();
                // IsLoadCellCalibrationEnabledToContinue is a Views.Logical view, while
                // LoadCellCalibration just above is a Views.Primitives view.
                case OperationPrimitive.IsLoadCellCalibrationEnabledToContinue:
                    return new Views.Logical.IsLoadCellCalibrationEnabledToContinueView();
                case OperationPrimitive.EnvironmentSettings:
                    return new Views.Primitives.EnvironmentSettingsView();
                case OperationPrimitive.MoveMaterialPump:
                    return new Views.Primitives.MoveMaterialPumpView();
                case OperationPrimitive.HaspFile:
                    return new Views.Primitives.HaspFileView();
                case OperationPrimitive.MaterialManagerHowSuccess:
                    return new Views.Primitives.MaterialManagerHowSuccessView();
                case OperationPrimitive.StartMrwPrint:
                    return new Views.Primitives.StartMrwPrintView();
                case OperationPrimitive.MrwSelectMaterials:
                    return new Views.Primitives.MrwSelectMaterialsView();
                case OperationPrimitive.SaveMrwStatusSnapShot:
                    return new Views.Primitives.SaveMrwStatusSnapShotView();
                case OperationPrimitive.IsGeoCalibFileExist:
                    return new Views.Logical.IsGeoCalibFileExistView();
                case OperationPrimitive.IsParameterValid:
                    return new Views.Logical.IsParameterValidView();
                case OperationPrimitive.InitialPrinterSetup:
                    return new Views.Primitives.InitialPrinterSetupView();
                case OperationPrimitive.PostPrintUvScanning:
                    return new Views.Primitives.PostPrintUvScanningView();
                // The WetHOW group (WetHOWMain, WetHOWSetHeadboardVpp, WetHOWFireAll) has its own
                // views, separate from HOWMain, SetHeadboardVpp and FireAll above.
                case OperationPrimitive.WetHOWMain:
                    return new Views.Primitives.WetHOWMainView();
                case OperationPrimitive.TimerOperation:
                    return new Views.Primitives.TimerOperationView();
                case OperationPrimitive.WetHOWSetHeadboardVpp:
                    return new Views.Primitives.WetHOWSetHeadboardVppView();
                case OperationPrimitive.WetHOWFireAll:
                    return new Views.Primitives.WetHOWFireAllView();
                case OperationPrimitive.MoveThetaAxis:
                    return new Views.Primitives.MoveThetaAxisView();                
                case OperationPrimitive.ExportC2VFile:
                    return new Views.Primitives.ExportC2VFileView();
                case OperationPrimitive.LoadV2CFile:
                    return new Views.Primitives.LoadV2CFileView();
                // UsbDriveAvailable, FileExists and CheckMachineRestrictions all come from
                // Views.Logical.
                case OperationPrimitive.UsbDriveAvailable:
                    return new Views.Logical.UsbDriveAvailableView();
                case OperationPrimitive.FileExists:
                    return new Views.Logical.FileExistsView();
                case OperationPrimitive.CheckMachineRestrictions:
                    return new Views.Logical.CheckMachineRestrictionsView();
                case OperationPrimitive.CleanGCJobQueue:
                    return new Views.Primitives.CleanGCJobQueueView();
                case OperationPrimitive.LaunchInstallerCommand:
                    return new Views.Primitives.LaunchInstallerCommandView();
                case OperationPrimitive.DisableActiveBay:
                    return new Views.Primitives.DisableActiveBayView();
                case OperationPrimitive.CleansersMrwSuccessful:
                    return new Views.Primitives.CleansersMrwSuccessfulView();
                case OperationPrimitive.SendMrwMessage:
                    return new Views.Primitives.SendMrwMessageView();
                case OperationPrimitive.BofaEnable:
                    return new Views.Primitives.BofaEnableView();
                case OperationPrimitive.BlockFloodSensorCalibration:
                    return new Views.Primitives.BlockFloodSensorCalibrationView();
                case OperationPrimitive.SelectiveSetHeadboardVpp:
                    return new Views.Primitives.SelectiveSetHeadboardVppView();
                case OperationPrimitive.SetActiveCartridge:
                    return new Views.Primitives.SetActiveCartridgeView();
                case OperationPrimitive.TrayHeightAdjustment:
                    return new Views.Primitives.TrayHeightAdjustmentView();
                case OperationPrimitive.DisableRoller:
                    return new Views.Primitives.DisableRollerView();
                case OperationPrimitive.DisablePlatterTheta:
                    return new Views.Primitives.DisablePlatterThetaView();
                // MovePlatterAxisInTrayHeightAdjustment has a view of its own, separate from
                // MovePlatterAxisView, even though both move the platter axis.
                case OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment:
                    return new Views.Primitives.MovePlatterAxisInTrayHeightAdjustmentView();
                case OperationPrimitive.UpdateFwParametersFromDb:
                    return new Views.Primitives.UpdateFwParametersFromDbView();
                // Bit and BitSample are separate primitives with separate views. The two BitCheck
                // cases below add a view each.
                case OperationPrimitive.Bit:
                    return new Views.Primitives.BitView();
                case OperationPrimitive.SetBitId:
                    return new Views.Primitives.SetBitIdView();
                case OperationPrimitive.CaptureCurrentHeaterTemperature:
                    return new Views.Primitives.CaptureCurrentHeaterTemperatureView();
                case OperationPrimitive.EnableHeater:
                    return new Views.Primitives.EnableHeaterView();
                case OperationPrimitive.SetHeaterState:
                    return new Views.Primitives.SetHeaterStateView();
                case OperationPrimitive.BitSample:
                    return new Views.Primitives.BitSampleView();
                case OperationPrimitive.HeatersOnMaxTemp:
                    return new Views.Primitives.HeatersOnMaxTempView();
                case OperationPrimitive.PreheaterFlushingOnOff:
                    return new Views.Primitives.PreheaterFlushingOnOffView();
                case OperationPrimitive.BitCheckHeadboardConnectionToMainboard:
                    return new Views.Primitives.BitCheckHeadboardConnectionToMainboardView();
                case OperationPrimitive.BitCheckFanSpeed:
                    return new Views.Primitives.BitCheckFanSpeedView();
                // EnvironmentFansOnOffById maps to a different view from EnvironmentFansOnOff
                // above, so the per-id variant can be edited without touching the plain one.
                case OperationPrimitive.EnvironmentFansOnOffById:
                    return new Views.Primitives.EnvironmentFansOnOffByIdView();
                case OperationPrimitive.LoopFromList:
                    return new Views.Primitives.LoopFromListView();
                case OperationPrimitive.PreventResume:
                    return new Views.Primitives.PreventResumeView();
                case OperationPrimitive.SaveDataToZipFile:
                    return new Views.Primitives.SaveDataToZipFileView();
                case OperationPrimitive.EmptyHead:
                    return new Views.Primitives.EmptyHeadView();
                case OperationPrimitive.ErrorSimulator:
                    return new Views.Primitives.ErrorSimulatorView();
                // MaintMoveToWipeIn is distinct from both MaintWipeIn and MaintMoveToSs above and
                // has its own view.
                case OperationPrimitive.MaintMoveToWipeIn:
                    return new Views.Primitives.MaintMoveToWipeInView();
                case OperationPrimitive.MaskAlert:
                    return new Views.Primitives.MaskAlertView();
                case OperationPrimitive.ParameterDominationOperation:
                    return new Views.Primitives.ParameterDominationOperationView();
                default:
                    // Any OperationPrimitive value without a case ends here. This throws
                    // InvalidOperationException, a different exception type from the
                    // ArgumentOutOfRangeException thrown by CreateView, so a caller catching one
                    // will not catch the other. The message appends the enum's text form, which
                    // for a value with no member name is its number: an undefined value 999 yields
                    // "Unrecognized primitive: 999".
                    throw new InvalidOperationException(@"Unrecognized primitive: " + primitive);
            }
        }

        /// <summary>
        /// Builds a 200 by 200 topmost window for picking one branch and returns it without showing
        /// it. The caller decides when to show the window and reaches the list through
        /// DialogContent.
        /// </summary>
        public DialogView CreateSelectableListDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Select Branch From List",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            // Each call builds a new SelectableListView, so no list view instance is shared
            // between dialogs.
            dialog.DialogContent = new SelectableListView();

            return dialog;
        }

        /// <summary>
        /// Uses the same window settings as CreateSelectableListDialog and differs only in the
        /// plural title and the MultiSelectableListView content.
        /// </summary>
        public DialogView CreateMultiSelectableListDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Select Branches From List",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new MultiSelectableListView();

            return dialog;
        }

        /// <summary>
        /// Unlike the DialogView builders, this one sets no DialogContent. The caller's title and
        /// message go straight onto the CancelDialogView, with the message held in DialogMessage.
        /// Neither string is checked, so null or empty text reaches the window as given.
        /// </summary>
        public CancelDialogView CreateCancelRecoverPrintJobDialog(string title, string message)
        {
            var dialog = new CancelDialogView
            {
                Title = title,
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1),
                DialogMessage = message
            };

            return dialog;
        }

        /// <summary>
        /// Three times wider than the standard 200-unit dialogs, with the height kept at 200, to
        /// give the runtime-values view more horizontal room.
        /// </summary>
        public DialogView CreateEnterRuntimeValuesDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Enter Runtime Values",
                Width = 600,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new EnterRuntimeValuesView();

            return dialog;
        }

        /// <summary>
        /// Width and Height are left unset here, unlike every other builder in this class. The
        /// window's size therefore comes from DialogView's own defaults or sizing rules, and a
        /// change to those defaults affects only this dialog among the builders.
        /// </summary>
        public DialogView CreateEnterParametersDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Enter SelectableParameter Values",
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new EnterParametersView();

            return dialog;
        }

        /// <summary>
        /// 300 wide by 200 high: wider than the standard dialogs but narrower than the
        /// runtime-values dialog.
        /// </summary>
        public DialogView CreateResetErrorStateDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Reset Error State",
                Width = 300,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new ResetErrorStateView();

            return dialog;
        }

        /// <summary>
        /// A standard 200 by 200 topmost dialog hosting ConfigureCategoriesView.
        /// </summary>
        public DialogView CreateConfigureCategoriesDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Configure User Categories",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new ConfigureCategoriesView();

            return dialog;
        }

        /// <summary>
        /// Despite the View suffix in its name, this returns a DialogView window wrapping
        /// ErrorRecoverySequenceView, like the other Create...Dialog methods.
        /// </summary>
        public DialogView CreateErrorRecoverySequenceView()
        {
            var dialog = new DialogView
            {
                Title = @"Error Recovery Sequences Errors",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new ErrorRecoverySequenceView();

            return dialog;
        }

        /// <summary>
        /// Multi-channel selection. CreateSelectSingleChannelDialog below uses a separate
        /// single-choice view with the same window size.
        /// </summary>
        public DialogView CreateSelectChannelsDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Select Channels",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new SelectChannelsView();

            return dialog;
        }

        /// <summary>
        /// Multi-printhead selection. CreateSelectSingleHeadDialog below uses a separate
        /// single-choice view with the same window size.
        /// </summary>
        public DialogView CreateSelectPrintheadsDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Select Printheads",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new SelectPrintheadsView();

            return dialog;
        }

        /// <summary>
        /// Same 200 by 200 window as the multi-channel dialog, but its content is
        /// SelectSingleChannelView.
        /// </summary>
        public DialogView CreateSelectSingleChannelDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Select Channel",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new SelectSingleChannelView();

            return dialog;
        }

        /// <summary>
        /// The method name says Head, but the content it builds is SelectSinglePrintheadView.
        /// </summary>
        public DialogView CreateSelectSingleHeadDialog()
        {
            var dialog = new DialogView
            {
                Title = @"Select Printhead",
                Width = 200,
                Height = 200,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            dialog.DialogContent = new SelectSinglePrintheadView();

            return dialog;
        }

        /// <summary>
        /// A general-purpose dialog whose title and size come from the caller.
        /// CreateThemedDialog("Info") gives 200 by 200, and CreateThemedDialog("Info", 400) gives
        /// 400 by 200. The sizes are assigned to Width and Height without any check.
        /// </summary>
        public DialogView CreateThemedDialog(string title, double width = 200, double height = 200)
        {
            var dialog = new DialogView
            {
                Title = title,
                Width = width,
                Height = height,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1)
            };

            // The content is always a new ThemedDialogView. Only the window's title and size vary
            // with the arguments.
            dialog.DialogContent = new ThemedDialogView();

            return dialog;
        }

        /// <summary>
        /// Builds a dialog around a text editor preloaded with the caller's message. Its defaults
        /// are 600 by 600, three times the themed dialog's default in each direction.
        /// CreateThemedEditor("Log", text) gives a 600 by 600 window.
        /// </summary>
        public DialogView CreateThemedEditor(string title, string message, double width = 600, double height = 600)
        {
            // The editor is built and filled before the window exists, so the text is already in
            // place when the editor becomes the dialog's content.
            var editor = new ThemedEditorView();
            // The message goes into the Text of the view's TextEditor member. To reach the edited
            // text later, the caller has to go through DialogContent back to this editor.
            editor.TextEditor.Text = message;

            // Unlike the other builders, DialogContent is set inside the initializer, because the
            // editor already exists at this point.
            var dialog = new DialogView
            {
                Title = title,
                Width = width,
                Height = height,
                Topmost = true,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1),
                DialogContent = editor
            };

            return dialog;
        }

        /// <summary>
        /// Returns a new DataSharingView as a bare UserControl, not wrapped in a dialog. Like
        /// CreateView, it leaves hosting the control to the caller.
        /// </summary>
        public UserControl CreateDataSharingView()
        {
            return new DataSharingView();
        }

    }
}
