using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for FireAllView.xaml
    /// </summary>
    public partial class FireAllView : UserControl
    {
        public FireAllView()
        {
            this.InitializeComponent();
        }
    }
}
