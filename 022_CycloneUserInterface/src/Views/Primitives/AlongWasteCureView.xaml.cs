/*
 * WPF user control code-behind; the constructor calls InitializeComponent to build the content
 * declared in XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for AlongWasteCureView.xaml
    /// </summary>
    public partial class AlongWasteCureView : UserControl
    {
        public AlongWasteCureView()
        {
            this.InitializeComponent();
        }
    }
}
