/*
 * WPF UserControl code-behind with only a constructor; that constructor loads the XAML layout
 * through InitializeComponent, leaving presentation and bindings to the markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CleansersMrwSuccessfulView.xaml
    /// </summary>
    public partial class CleansersMrwSuccessfulView : UserControl
    {
        public CleansersMrwSuccessfulView()
        {
            this.InitializeComponent();
        }
    }
}
