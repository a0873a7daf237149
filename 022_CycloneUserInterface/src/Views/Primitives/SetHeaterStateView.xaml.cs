/*
 * Code-behind for a WPF user control; its constructor calls InitializeComponent, which loads the
 * layout from the XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetHeaterStateView.xaml
    /// </summary>
    public partial class SetHeaterStateView : UserControl
    {
        public SetHeaterStateView()
        {
            this.InitializeComponent();
        }
    }
}
