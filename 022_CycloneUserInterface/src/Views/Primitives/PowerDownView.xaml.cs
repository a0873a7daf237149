using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

/// <summary>
/// Interaction logic for PowerDownView.xaml
/// </summary>
public partial class PowerDownView : UserControl
{
    public PowerDownView()
    {
        // Loads layout from markup; element references are unset before this runs.
        InitializeComponent();
    }
}
