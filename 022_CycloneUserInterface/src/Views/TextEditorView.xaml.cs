/*
 * Code-behind for a WPF user control that builds its XAML content.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    public partial class TextEditorView : UserControl
    {
        public TextEditorView()
        {
            this.InitializeComponent();
        }
	}
}
