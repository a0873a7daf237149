using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Dialog;

/// <summary>
///     Interaction logic for DialogView.xaml
/// </summary>
public partial class DialogView : Window
{
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("DialogContent", typeof(ContentControl), typeof(DialogView),
            new FrameworkPropertyMetadata(null));

    public DialogView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The setter stores the value in the dependency property and also places it in the
    /// dialogContent host, so the getter returns what is displayed.
    /// </summary>
    public ContentControl DialogContent
    {
        get { return (ContentControl)this.GetValue(ValueProperty); }
        set
        {
            this.SetValue(ValueProperty, value);
            dialogContent.Content = value;
        }
    }

    /// <summary>
    ///     Called when [ok button click].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult closes a window opened with ShowDialog, and ShowDialog returns
        // true.
        this.DialogResult = true;
    }

    /// <summary>
    ///     Called when [cancel button click].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult closes a window opened with ShowDialog, and ShowDialog returns
        // false.
        this.DialogResult = false;
    }
}
