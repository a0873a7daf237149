/*
 * Code-behind for a WPF user control; constructing it only loads the layout declared in its XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for HeatersOnOffView.xaml
    /// </summary>
    public partial class HeatersOnOffView : UserControl
    {
        public HeatersOnOffView()
        {
            this.InitializeComponent();
        }
    }
}
