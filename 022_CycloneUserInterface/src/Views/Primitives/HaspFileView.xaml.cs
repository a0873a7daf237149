using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for HaspFileView.xaml
    /// </summary>
    public partial class HaspFileView : UserControl
    {
        public HaspFileView()
        {
            this.InitializeComponent();
        }
    }
}
