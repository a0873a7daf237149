/*
 * Code-behind for a XAML-defined WPF UserControl; construction calls the generated
 * InitializeComponent, which creates the declared elements and connects named ones.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for InitPrintheadAxisView.xaml
    /// </summary>
    public partial class InitPrintheadAxisView : UserControl
    {
        public InitPrintheadAxisView()
        {
            this.InitializeComponent();
        }
    }
}
