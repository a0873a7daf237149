/*
 * Exposes three bindable commands for saving, loading and resetting a dock layout.
 */
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces.Dock
{
    public interface IDockLayoutViewModel
    {
        ICommand SaveLayoutCommand { get; }

        ICommand LoadLayoutCommand { get; }

        ICommand ResetLayoutCommand { get; }
    }
}
