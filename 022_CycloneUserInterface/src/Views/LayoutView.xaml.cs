/*
 * Code-behind for a WPF layout user control whose constructor only builds its XAML component.
 */
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout.Serialization;

namespace Cyclone.UserInterface.Views;

public partial class LayoutView : UserControl
{
    public LayoutView()
    {
        InitializeComponent();
    }
}
