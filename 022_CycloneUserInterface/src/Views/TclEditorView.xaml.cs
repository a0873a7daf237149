/*
 * WPF user control code-behind; the constructor loads its XAML layout.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    public partial class TclEditorView : UserControl
    {
        public TclEditorView()
        {
            this.InitializeComponent();
        }
	}
}
