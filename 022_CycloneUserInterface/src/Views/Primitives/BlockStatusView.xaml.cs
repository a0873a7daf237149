using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BlockStatusView.xaml
    /// </summary>
    public partial class BlockStatusView : UserControl
    {
        public BlockStatusView()
        {
            // Builds the controls from the XAML; status values come through bindings.
            this.InitializeComponent();
        }
    }
}
