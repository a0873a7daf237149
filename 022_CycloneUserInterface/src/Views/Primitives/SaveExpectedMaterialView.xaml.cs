/*
 * Code-behind for a XAML-defined WPF UserControl; the constructor's single call to
 * InitializeComponent builds the content declared in the markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SaveExpectedMaterialView.xaml
    /// </summary>
    public partial class SaveExpectedMaterialView : UserControl
    {
        public SaveExpectedMaterialView()
        {
            this.InitializeComponent();
        }
    }
}
