/*
 * WPF control code-behind with no fields or handlers of its own.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for MovePlatterAxisView.xaml
    /// </summary>
    public partial class MovePlatterAxisView:UserControl
    {
        public MovePlatterAxisView()
        {
            // Elements named in the XAML stay unset until this call runs.
            InitializeComponent();
        }
    }
}
