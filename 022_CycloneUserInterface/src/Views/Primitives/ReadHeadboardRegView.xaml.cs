/*
 * Code-behind for a XAML-defined WPF UserControl; its constructor builds the declared elements by
 * calling InitializeComponent and adds no further behavior.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ReadHeadboardRegView.xaml
    /// </summary>
    public partial class ReadHeadboardRegView : UserControl
    {
        public ReadHeadboardRegView()
        {
            this.InitializeComponent();
        }
    }
}
