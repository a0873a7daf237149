/*
 * WPF UserControl code-behind; the constructor's single call to InitializeComponent builds the
 * visual elements that the XAML file declares for this control.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for DisableActiveBayView.xaml
    /// </summary>
    public partial class DisableActiveBayView : UserControl
    {
        public DisableActiveBayView()
        {
            this.InitializeComponent();
        }
    }
}
