namespace Cyclone.UserInterface.Controls;

/// <summary>
/// Interaction logic for SelectSinglePrintheadView.xaml
/// </summary>
public partial class SelectSinglePrintheadView
{
    /// <summary>
    /// Hosts the layout declared in SelectSinglePrintheadView.xaml, which currently defines no
    /// content.
    /// </summary>
    public SelectSinglePrintheadView()
    {
        InitializeComponent();
    }
}
