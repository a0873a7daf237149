using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for InitUvAxisView.xaml
    /// </summary>
    public partial class InitUvAxisView : UserControl
    {
        public InitUvAxisView()
        {
            this.InitializeComponent();
        }
    }
}
