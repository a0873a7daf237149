/*
 * WPF UserControl code-behind; the constructor calls InitializeComponent to build the control from
 * its paired XAML markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ResetMainboardView.xaml
    /// </summary>
    public partial class ResetMainboardView : UserControl
    {
        public ResetMainboardView()
        {
            this.InitializeComponent();
        }
    }
}
