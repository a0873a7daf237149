using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for EnableStopView.xaml
    /// </summary>
    public partial class EnableStopView : UserControl
    {
        public EnableStopView()
        {
            this.InitializeComponent();
        }
    }
}
