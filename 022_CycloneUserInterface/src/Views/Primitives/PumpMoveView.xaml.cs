using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for PumpMoveView.xaml
    /// </summary>
    public partial class PumpMoveView : UserControl
    {
        public PumpMoveView()
        {
            this.InitializeComponent();
        }
    }
}
