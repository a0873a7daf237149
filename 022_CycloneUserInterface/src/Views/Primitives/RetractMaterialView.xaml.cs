/*
 * Code-behind for a WPF UserControl; its constructor runs InitializeComponent, creating the
 * elements and bindings declared in the matching XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for RetractMaterialView.xaml
    /// </summary>
    public partial class RetractMaterialView : UserControl
    {
        public RetractMaterialView()
        {
            this.InitializeComponent();
        }
    }
}
