/*
 * WPF UserControl code-behind that holds only a constructor; that constructor calls
 * InitializeComponent so the XAML-declared content is built before the control is used.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for InitServiceStationAxisView.xaml
    /// </summary>
    public partial class InitServiceStationAxisView : UserControl
    {
        public InitServiceStationAxisView()
        {
            this.InitializeComponent();
        }
    }
}
