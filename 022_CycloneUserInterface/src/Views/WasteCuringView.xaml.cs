using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for WasteCuringView.xaml
    /// </summary>
    public partial class WasteCuringView : UserControl
    {
        public WasteCuringView()
        {
            // Builds the controls from the XAML; curing settings come through bindings.
            this.InitializeComponent();
        }
    }
}
