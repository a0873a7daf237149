/*
 * WPF UserControl code-behind with no logic in this part; the constructor loads its XAML-declared
 * layout and bindings via the generated InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for HeadsReplacementStartView.xaml
    /// </summary>
    public partial class HeadsReplacementStartView : UserControl
    {
        public HeadsReplacementStartView()
        {
            this.InitializeComponent();
        }
    }
}
