using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for TclLogView.xaml
    /// </summary>
    public partial class TclLogView : UserControl
    {
        public TclLogView()
        {
            // Builds the controls from the XAML; log lines come through bindings.
            this.InitializeComponent();
        }
    }
}
