/*
 * Code-behind for a WPF UserControl; its constructor only calls InitializeComponent to build the
 * XAML-declared visual tree.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SendMrwMessageView.xaml
    /// </summary>
    public partial class SendMrwMessageView : UserControl
    {
        public SendMrwMessageView()
        {
            this.InitializeComponent();
        }
    }
}
