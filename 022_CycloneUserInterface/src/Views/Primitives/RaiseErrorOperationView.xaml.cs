/*
 * WPF UserControl code-behind; the constructor calls the generated InitializeComponent to load the
 * paired XAML, and this part contains nothing else.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for RaiseErrorOperationView.xaml
    /// </summary>
    public partial class RaiseErrorOperationView : UserControl
    {
        public RaiseErrorOperationView()
        {
            this.InitializeComponent();
        }
    }
}
