/*
 * WPF UserControl code-behind; constructing it runs the generated InitializeComponent, which loads
 * the layout and bindings from the matching XAML file.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SelectiveSetHeadboardVppView.xaml
    /// </summary>
    public partial class SelectiveSetHeadboardVppView : UserControl
    {
        public SelectiveSetHeadboardVppView()
        {
            this.InitializeComponent();
        }
    }
}
