using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for PurgeView.xaml
    /// </summary>
    public partial class PurgeView : UserControl
    {
        public PurgeView()
        {
            this.InitializeComponent();
        }
    }
}
