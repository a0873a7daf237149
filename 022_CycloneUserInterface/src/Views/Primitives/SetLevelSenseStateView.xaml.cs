/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, which
 * creates the elements declared in XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetLevelSenseStateView.xaml
    /// </summary>
    public partial class SetLevelSenseStateView : UserControl
    {
        public SetLevelSenseStateView()
        {
            this.InitializeComponent();
        }
    }
}
