namespace Cyclone.UserInterface.Controls;

/// <summary>
/// Interaction logic for WasteCuringMonitorControl.xaml
/// </summary>
public partial class WasteCuringMonitorControl
{
    /// <summary>
    /// Constructor
    /// </summary>
    public WasteCuringMonitorControl()
    {
        // Hosts the layout in WasteCuringMonitorControl.xaml, which currently defines no content.
        InitializeComponent();
    }
}
