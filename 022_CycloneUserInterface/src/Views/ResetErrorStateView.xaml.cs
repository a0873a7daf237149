/*
 * WPF user control code-behind; InitializeComponent in the constructor loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for ResetErrorStateView.xaml
    /// </summary>
    public partial class ResetErrorStateView : UserControl
    {
        public ResetErrorStateView()
        {
            this.InitializeComponent();
        }
    }
}
