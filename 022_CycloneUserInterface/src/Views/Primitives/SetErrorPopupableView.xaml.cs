/*
 * Code-behind for a WPF user control; its only code is the constructor calling InitializeComponent
 * to load the XAML layout.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetErrorPopupableView.xaml
    /// </summary>
    public partial class SetErrorPopupableView : UserControl
    {
        public SetErrorPopupableView()
        {
            this.InitializeComponent();
        }
    }
}
