/*
 * Contract for a disposable text log control: callers append text, read the accumulated Text,
 * react to TextChanged, and bind commands to clear, copy, select all and save as.
 */
using System;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces.Controls
{
    public interface ILoggingControl : IDisposable
    {
        event EventHandler<EventArgs> TextChanged;

        string Text { get; }

        void AppendText(string text);

        bool Focus();

        ICommand ClearCommand { get; }

        ICommand CopyCommand { get; }

        ICommand SelectAllCommand { get; }

        ICommand SaveAsCommand { get; }
    }
}
