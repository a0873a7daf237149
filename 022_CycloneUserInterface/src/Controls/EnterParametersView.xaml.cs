using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for EnterParametersView.xaml
    /// </summary>
    public partial class EnterParametersView : UserControl
    {
        public EnterParametersView()
        {
            InitializeComponent();
        }
    }
}
