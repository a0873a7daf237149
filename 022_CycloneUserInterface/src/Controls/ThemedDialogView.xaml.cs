using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls;

/// <summary>
/// Interaction logic for ThemedDialogView.xaml
/// </summary>
public partial class ThemedDialogView
{
    public ThemedDialogView()
    {
        // Hosts the layout declared in ThemedDialogView.xaml, which currently defines no content.
        InitializeComponent();
    }
}
