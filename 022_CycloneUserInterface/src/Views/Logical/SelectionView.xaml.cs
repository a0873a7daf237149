using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for SelectionView.xaml
/// </summary>
public partial class SelectionView : UserControl
{
    /// <summary>
    /// Holds no logic beyond loading its XAML layout.
    /// </summary>
    public SelectionView()
    {
        this.InitializeComponent();
    }
}
