/*
 * WPF UserControl code-behind that holds no logic of its own; the constructor calls
 * InitializeComponent to build the XAML-declared elements.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CancelOnRollerKnockView.xaml
    /// </summary>
    public partial class CancelOnRollerKnockView : UserControl
    {
        public CancelOnRollerKnockView()
        {
            this.InitializeComponent();
        }
    }
}
