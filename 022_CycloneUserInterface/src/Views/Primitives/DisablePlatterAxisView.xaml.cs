/*
 * Code-behind for a XAML-defined WPF UserControl; it holds only a constructor, which loads the
 * markup by calling InitializeComponent once.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for DisablePlatterAxisView.xaml
    /// </summary>
    public partial class DisablePlatterAxisView : UserControl
    {
        public DisablePlatterAxisView()
        {
            this.InitializeComponent();
        }
    }
}
