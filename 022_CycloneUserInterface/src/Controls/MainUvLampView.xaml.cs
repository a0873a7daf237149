using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for MainUvLampView.xaml
    /// </summary>
    public partial class MainUvLampView : UserControl
    {
        /// <summary>
        /// Builds the UV lamp view from its markup; it has no code-behind logic.
        /// </summary>
        public MainUvLampView()
        {
            InitializeComponent();
        }
    }
}
