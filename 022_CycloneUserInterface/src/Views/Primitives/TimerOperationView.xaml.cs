/*
 * Code-behind for a WPF user control; the constructor calls InitializeComponent, which builds it
 * from its XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for TimerOperationView.xaml
    /// </summary>
    public partial class TimerOperationView : UserControl
    {
        public TimerOperationView()
        {
            this.InitializeComponent();
        }
    }
}
