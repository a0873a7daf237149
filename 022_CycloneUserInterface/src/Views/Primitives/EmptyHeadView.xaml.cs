using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for EmptyHeadView.xaml
    /// </summary>
    public partial class EmptyHeadView : UserControl
    {
        public EmptyHeadView()
        {
            this.InitializeComponent();
        }
    }
}
