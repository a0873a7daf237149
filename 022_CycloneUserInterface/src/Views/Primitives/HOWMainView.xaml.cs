using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for HOWMainView.xaml
    /// </summary>
    public partial class HOWMainView : UserControl
    {
        public HOWMainView()
        {
            this.InitializeComponent();
        }
    }
}
