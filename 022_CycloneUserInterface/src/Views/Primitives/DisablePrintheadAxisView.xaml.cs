/*
 * Code-behind for a WPF UserControl; the constructor calls InitializeComponent, so every element
 * and binding comes from the matching XAML markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for DisablePrintheadAxisView.xaml
    /// </summary>
    public partial class DisablePrintheadAxisView : UserControl
    {
        public DisablePrintheadAxisView()
        {
            this.InitializeComponent();
        }
    }
}
