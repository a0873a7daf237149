/*
 * Wraps a read-only text editor from the XAML and offers a copy command whose availability follows
 * the current selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.Controls;

/// <summary>
/// Interaction logic for ThemedEditorView.xaml
/// </summary>
public partial class ThemedEditorView
{
    private readonly object _padLock;
    private IDelegateCommand _copyCommand;

    public ThemedEditorView()
    {
        InitializeComponent();
        _padLock = new object();

        TextEditor.IsReadOnly = true;
        TextEditor.ContextMenuOpening += OnContextMenuOpening;
    }

    /// <summary>
    /// Created on first use; CanCopy allows copying only when the selection is not empty.
    /// </summary>
    public ICommand CopyCommand => _copyCommand ?? (_copyCommand = new DelegateCommand(Copy, CanCopy));

    public string Text
    {
        get => TextEditor.Text;
        set => TextEditor.Text = value;
    }

    private void Copy()
    {
        // Runs copies under _padLock so that concurrent calls happen one at a time.
        lock (_padLock)
        {
            TextEditor.Copy();
        }
    }

    private bool CanCopy(object obj)
    {
        return TextEditor.SelectionLength > 0;
    }

    private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
        // Checks CanCopy again before the context menu shows, so a bound Copy item matches the
        // current selection; nothing happens until CopyCommand has been read.
        _copyCommand?.RaiseCanExecuteChanged();
    }
}
