using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for LinearAxisView.xaml
    /// </summary>
    public partial class LinearAxisView : UserControl
    {
        public LinearAxisView()
        {
            // Builds the layout declared in the XAML; named elements are null until it runs.
            InitializeComponent();
        }
    }
}
