/*
 * Code-behind for a WPF user control; constructing it only loads the layout declared in its XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for DisableUvAxisView.xaml
    /// </summary>
    public partial class DisableUvAxisView : UserControl
    {
        public DisableUvAxisView()
        {
            this.InitializeComponent();
        }
    }
}
