using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for RotationalAxisView.xaml
    /// </summary>
    public partial class RotationalAxisView : UserControl
    {
        /// <summary>
        /// Builds the rotational axis view from its markup; it has no code-behind logic.
        /// </summary>
        public RotationalAxisView()
        {
            InitializeComponent();
        }
    }
}
