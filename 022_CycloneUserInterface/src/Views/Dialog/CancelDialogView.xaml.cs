using System.Windows;

namespace Cyclone.UserInterface.Views.Dialog;

/// <summary>
///     Interaction logic for CancelDialogView.xaml
/// </summary>
public partial class CancelDialogView : Window
{
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("DialogMessage", typeof(System.Windows.Controls.TextBlock), typeof(CancelDialogView),
            new FrameworkPropertyMetadata(null));

    public CancelDialogView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Setting the message writes it straight into the dialogMessage TextBlock shown by the window.
    /// </summary>
    public string DialogMessage
    {
        get { return (string)this.GetValue(ValueProperty); }
        set { dialogMessage.Text = value; }
    }

    /// <summary>
    ///     Called when [cancel button click].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult closes a window opened with ShowDialog, and that call then returns
        // false.
        this.DialogResult = false;
    }
}
