/*
 * Removes the overflow area and the main panel's margin from a WPF ToolBar once it has loaded, so
 * only its main items show.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views;

public partial class MainToolbar : UserControl
{
    public MainToolbar()
    {
        InitializeComponent();
    }

    private void ToolBar_Loaded(object sender, RoutedEventArgs e)
    {
        var toolBar = sender as ToolBar;

        // see https://stackoverflow.com/questions/6109594/how-to-prevent-the-overflow-grid-in-toolbar-from-appearing
        var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
        // FindName returns null when the template has no part of that name, so each change is
        // skipped instead of throwing.
        if(overflowGrid != null)
        {
            overflowGrid.Visibility = Visibility.Hidden;
        }

        var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
        if(mainPanelBorder != null)
        {
            // A default Thickness is zero on all four sides.
            mainPanelBorder.Margin = new Thickness();
        }
    }
}
