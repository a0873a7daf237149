/*
 * Code-behind for a WPF user control; InitializeComponent in the constructor creates the elements
 * its XAML declares.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BitCheckFanSpeedView.xaml
    /// </summary>
    public partial class BitCheckFanSpeedView : UserControl
    {
        public BitCheckFanSpeedView()
        {
            this.InitializeComponent();
        }
    }
}
