using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for RgbLedStripControl.xaml
    /// </summary>
    public partial class RgbLedStripControl : UserControl
    {
        /// <summary>
        /// Builds the RGB LED strip control from its markup; it has no code-behind logic.
        /// </summary>
        public RgbLedStripControl()
        {
            InitializeComponent();
        }
    }
}
