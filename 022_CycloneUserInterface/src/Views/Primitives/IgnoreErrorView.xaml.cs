using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for IgnoreErrorView.xaml
    /// </summary>
    public partial class IgnoreErrorView : UserControl
    {
        public IgnoreErrorView()
        {
            this.InitializeComponent();
        }
    }
}
