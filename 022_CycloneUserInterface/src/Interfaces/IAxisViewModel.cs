/*
 * Wraps one Axis with change notification and a command to disable it.
 */
using System.ComponentModel;
using System.Windows.Input;
using Common.Services;

namespace Cyclone.UserInterface.Interfaces;

public interface IAxisViewModel : INotifyPropertyChanged
{
    Axis Axis { get; }
    ICommand DisableCommand { get; }
}
