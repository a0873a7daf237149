/*
 * Code-behind for a WPF UserControl; the constructor calls InitializeComponent, which loads the
 * layout and bindings described in the paired XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for InitialPrinterSetupView.xaml
    /// </summary>
    public partial class InitialPrinterSetupView : UserControl
    {
        public InitialPrinterSetupView()
        {
            this.InitializeComponent();
        }
    }
}
