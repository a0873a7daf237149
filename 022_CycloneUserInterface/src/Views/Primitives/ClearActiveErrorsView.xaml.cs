/*
 * Code-behind for a WPF UserControl; constructing it calls InitializeComponent, which creates the
 * elements and bindings described in its XAML file.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ClearActiveErrorsView.xaml
    /// </summary>
    public partial class ClearActiveErrorsView : UserControl
    {
        public ClearActiveErrorsView()
        {
            this.InitializeComponent();
        }
    }
}
