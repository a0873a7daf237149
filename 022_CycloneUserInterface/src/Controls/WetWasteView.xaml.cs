using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls;

/// <summary>
/// Interaction logic for WetWasteView.xaml
/// </summary>
public partial class WetWasteView
{
    public WetWasteView()
    {
        // Hosts the layout declared in WetWasteView.xaml, which currently defines no content.
        InitializeComponent();
    }

}
