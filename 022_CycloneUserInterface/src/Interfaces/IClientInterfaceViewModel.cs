/*
 * Contract for the operator client pane. It combines tool pane and printer state with the Ready to
 * Print and Service buttons (enabled flags and background brushes), maintenance operation choice,
 * prompt responses (pause, cancel, continue, yes, no) and password validation. It also covers
 * alert and buzzer acknowledgement, installer launch and material pump speed. Read-only flags and
 * brushes such as FlashResponseCode report state for display, while the settable members carry
 * user input back.
 */
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyclone.UserInterface.Interfaces.Dock;
using Common.Services;
using Common.Services.Interfaces;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Publishes the action of the Ready to Print and Service buttons
/// </summary>
public interface IClientInterfaceViewModel : IToolViewModel, IPaneViewModel, IPrinterState
{
    ObservableCollection<string> MaintenanceOperations { get; }
    /// <summary>
    /// The type is nullable, so having no maintenance operation chosen is a valid state.
    /// </summary>
    string? SelectedMaintenanceOperation { get; set; }

    string? SignedPassword { get; set; }
    bool ReadyToPrintButtonEnabed { get; set; }
    bool ServiceButtonEnabed { get; set; }
    SolidColorBrush? ReadyToPrintButtonBackground { get; set; }
    SolidColorBrush? ServiceButtonBackground { get; set; }

    ICommand LaunchInstallerCommand { get; }

    bool IsLaunchInstallerButtonEnable { get; set; }
    ICommand PrepareForMaintenanceCommand { get; }
    ICommand ReadyToPrintCommand { get; }
    ICommand ServiceStateCommand { get; }

    ICommand PauseCommand { get; }
    ICommand CancelCommand { get; }
    ICommand ContinueCommand { get; }
    ICommand YesCommand { get; }
    ICommand NoCommand { get; }
    ICommand ValidateSuperUserPasswordCommand { get; }

    ResponseCode ResponseCode { get; }

    ICommand ErrorShutdownCommand { get; }

    ICommand ResumeJobCommand { get; }

    ICommand ClearAlertCommand { get; }
    ICommand AcknowledgeBuzzerCommand { get; }
    bool FlashResponseCode { get; }

    SolidColorBrush ResponseCodeForeground { get; }

    bool FlashAcknowledgementRequired { get; }

    SolidColorBrush AcknowledgementRequiredForeground { get; }

    int NumClientsConnected { get; }
    int AlertCount { get; }
    string CurrentWorkingModeName { get; }
    string VirtualChannelAssociationString { get; }
    IList<int> PumpIndices { get; }
    int SelectedPumpIndex { get; set; }
    int LastSpeedCommand { get; set; }
    ICommand MaterialPumpSpeedCommand { get; }
}
