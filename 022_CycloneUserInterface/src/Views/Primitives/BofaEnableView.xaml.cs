using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BofaEnableView.xaml
    /// </summary>
    public partial class BofaEnableView : UserControl
    {
        public BofaEnableView()
        {
            // Builds the controls from the XAML; the enable state comes through bindings.
            this.InitializeComponent();
        }

    }
}
