using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for SelectPrintheadsView.xaml
/// </summary>
public partial class SelectPrintheadsView : UserControl
{
    /// <summary>
    /// Holds no logic beyond loading its XAML layout for printhead choice.
    /// </summary>
    public SelectPrintheadsView()
    {
        this.InitializeComponent();
    }
}
