using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for SafetyDisplay.xaml
    /// </summary>
    public partial class SafetyDisplay : UserControl
    {
        /// <summary>
        /// Builds the safety display from its markup; it has no code-behind logic.
        /// </summary>
        public SafetyDisplay()
        {
            InitializeComponent();
        }
    }
}
