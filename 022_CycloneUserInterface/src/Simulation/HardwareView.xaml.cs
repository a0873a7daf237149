/*
 * Window for the simulated hardware; InitializeComponent loads its XAML layout.
 */
using System.Windows;

namespace Cyclone.UserInterface.Simulation
{
    public partial class HardwareView : Window
    {
        public HardwareView()
        {
            InitializeComponent();
        }
    }
}
