/*
 * WPF control code-behind with nothing beyond the standard XAML loading call.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives
{
    public partial class MoveThetaAbsView : UserControl
    {
        public MoveThetaAbsView()
        {
            InitializeComponent();
        }
    }
}
