/*
 * WPF UserControl code-behind; its single constructor loads the control's XAML markup by calling
 * InitializeComponent, with all layout defined in markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for InitPlatterAxisView.xaml
    /// </summary>
    public partial class InitPlatterAxisView : UserControl
    {
        public InitPlatterAxisView()
        {
            this.InitializeComponent();
        }
    }
}
