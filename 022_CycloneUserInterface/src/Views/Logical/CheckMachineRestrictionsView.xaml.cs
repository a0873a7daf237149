/*
 * Code-behind for a WPF user control that adds no behaviour beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical
{
    /// <summary>
    /// Interaction logic for CheckMachineRestrictionsView.xaml
    /// </summary>
    public partial class CheckMachineRestrictionsView : UserControl
    {
        public CheckMachineRestrictionsView()
        {
            // Builds the element tree declared in the paired XAML.
            InitializeComponent();
        }
    }
}
