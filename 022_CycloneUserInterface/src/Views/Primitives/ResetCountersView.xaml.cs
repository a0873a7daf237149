/*
 * Code-behind for a WPF user control; constructing it only loads the layout declared in its XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ResetCountersView.xaml
    /// </summary>
    public partial class ResetCountersView : UserControl
    {
        public ResetCountersView()
        {
            this.InitializeComponent();
        }
    }
}
