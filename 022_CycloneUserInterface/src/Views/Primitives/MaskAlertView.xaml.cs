/*
 * WPF control code-behind holding no state; construction just loads its XAML.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives
{
    public partial class MaskAlertView : UserControl
    {
        public MaskAlertView()
        {
            InitializeComponent();
        }
    }
}
