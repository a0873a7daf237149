using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PressVacDisplay.xaml
    /// </summary>
    public partial class PressVacDisplay : UserControl
    {
        /// <summary>
        /// Builds the pressure and vacuum display from its markup; it has no code-behind logic.
        /// </summary>
        public PressVacDisplay()
        {
            InitializeComponent();
        }
    }
}
