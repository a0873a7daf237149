using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for AirBlastView.xaml
    /// </summary>
    public partial class AirBlastView : UserControl
    {
        public AirBlastView()
        {
            // Builds the controls from the XAML; the step's inputs come through bindings.
            this.InitializeComponent();
        }
    }
}
