/*
 * WPF UserControl whose behavior lives in XAML; this code-behind's constructor only runs
 * InitializeComponent to load that markup into the control.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ClearErrorStateView.xaml
    /// </summary>
    public partial class ClearErrorStateView : UserControl
    {
        public ClearErrorStateView()
        {
            this.InitializeComponent();
        }
    }
}
