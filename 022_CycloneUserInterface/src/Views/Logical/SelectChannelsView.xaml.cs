using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for SelectChannelsView.xaml
/// </summary>
public partial class SelectChannelsView : UserControl
{
    /// <summary>
    /// Holds no logic beyond loading its XAML layout.
    /// </summary>
    public SelectChannelsView()
    {
        this.InitializeComponent();
    }
}
