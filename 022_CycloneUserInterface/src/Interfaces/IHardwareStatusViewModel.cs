/*
 * Disposable tool pane summarizing printer hardware: connection, version, safety and
 * pressure-vacuum state, and usage counters for print time, on time and printed travels. Its
 * commands refresh usage and drive a scale through connect, reset, tare and several kinds of
 * weight read, with a flag for whether command buttons are enabled.
 */
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Cyclone.UserInterface.Interfaces.Dock;
using System;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IHardwareStatusViewModel : IToolViewModel, IDisposable
    {
        string PowerButtonPressed { get; }

        bool PrinterIsConnected { get; }

        IVersionResource PrinterVersion { get; }

        ISafetyViewModel Safety { get; }

        IPressVac PressVac { get; }

        TimeSpan PrintTime { get; }

        TimeSpan OnTime { get; }

        long PrintedTravels { get; }

        ICommand UpdateUsageCommand { get; }

        ICommand ReadStableWeightCommand { get; }

        ICommand ReadImmediatelyStableWeightCommand { get; }
        ICommand ReadImmediatelyStableWeightCommandLoop { get; }

        ICommand ConnectToScaleCommand { get; }

        ICommand ResetScaleCommand { get; }

        ICommand TarringScaleCommand { get; }
        string ConnectScaleButtonContext { get; set; }

        bool CommandButtonEnabled { get; }
        string Answer { get; set; }
    }
}
