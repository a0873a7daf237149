using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for UsbTrafficView.xaml
    /// </summary>
    public partial class UsbTrafficView : UserControl
    {
        public UsbTrafficView()
        {
            // Builds the controls from the XAML; traffic rows come through bindings.
            this.InitializeComponent();
        }
    }
}
