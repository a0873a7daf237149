/*
 * Code-behind for a WPF user control whose constructor builds the elements and bindings declared
 * in its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for PrintManagerView.xaml
    /// </summary>
    public partial class PrintManagerView : UserControl
    {
        //--------------------------------------------------------------------------------
        public PrintManagerView()
        {
            this.InitializeComponent();
        }
    }
}
