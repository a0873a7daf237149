/*
 * WPF UserControl code-behind; its constructor calls InitializeComponent to create the elements
 * and bindings declared in XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ErrorSimulatorView.xaml
    /// </summary>
    public partial class ErrorSimulatorView : UserControl
    {
        public ErrorSimulatorView()
        {
            this.InitializeComponent();
        }
    }
}
