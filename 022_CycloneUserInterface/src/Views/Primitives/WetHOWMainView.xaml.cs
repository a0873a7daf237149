using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for WetHOWMainView.xaml
    /// </summary>
    public partial class WetHOWMainView : UserControl
    {
        public WetHOWMainView()
        {
            this.InitializeComponent();
        }
    }
}
