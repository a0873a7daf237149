using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PrinterUsageDisplay.xaml
    /// </summary>
    public partial class PrinterUsageDisplay : UserControl
    {
        /// <summary>
        /// Builds the printer usage display from its markup; it has no code-behind logic.
        /// </summary>
        public PrinterUsageDisplay()
        {
            InitializeComponent();
        }
    }
}
