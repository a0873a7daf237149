/*
 * Code-behind for a WPF user control that only builds its XAML-declared component.
 */
using System.Windows.Controls;
using Cyclone.UserInterface.ViewModels;

namespace Cyclone.UserInterface.Views;

public partial class MenuView : UserControl
{
    public MenuView()
    {
        InitializeComponent();
    }
}
