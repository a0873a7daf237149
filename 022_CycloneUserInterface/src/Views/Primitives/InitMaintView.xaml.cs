using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for InitMaintView.xaml
    /// </summary>
    public partial class InitMaintView : UserControl
    {
        public InitMaintView()
        {
            this.InitializeComponent();
        }
    }
}
