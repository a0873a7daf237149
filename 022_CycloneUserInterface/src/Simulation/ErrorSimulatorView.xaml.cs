using System.Windows.Controls;

namespace Cyclone.UserInterface.Simulation
{
    /// <summary>
    /// Interaction logic for ErrorSimulatorView.xaml
    /// </summary>
    public partial class ErrorSimulatorView : UserControl
    {
        /// <summary>
        /// Loads the XAML-defined layout for the error script editor.
        /// </summary>
        public ErrorSimulatorView()
        {
            InitializeComponent();
        }
    }
}
