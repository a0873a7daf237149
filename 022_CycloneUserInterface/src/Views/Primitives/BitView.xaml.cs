using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BitView.xaml
    /// </summary>
    public partial class BitView : UserControl
    {
        public BitView()
        {
            // Builds the controls from the XAML; values come through bindings.
            this.InitializeComponent();
        }
    }
}
