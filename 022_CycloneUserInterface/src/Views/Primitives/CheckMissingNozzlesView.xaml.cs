/*
 * WPF UserControl code-behind; the constructor builds the control from its XAML by calling the
 * generated InitializeComponent and does nothing else.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CheckMissingNozzlesView.xaml
    /// </summary>
    public partial class CheckMissingNozzlesView : UserControl
    {
        public CheckMissingNozzlesView()
        {
            this.InitializeComponent();
        }
    }
}
