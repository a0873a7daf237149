using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for DoorsControl.xaml
    /// </summary>
    public partial class DoorsControl : UserControl
    {
        public DoorsControl()
        {
            // Builds the layout declared in the XAML; named elements are null until it runs.
            InitializeComponent();
        }
    }
}
