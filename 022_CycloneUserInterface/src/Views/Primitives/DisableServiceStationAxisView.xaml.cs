/*
 * WPF UserControl code-behind; its constructor only runs InitializeComponent, which parses the
 * paired XAML and assigns named elements to generated fields.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for DisableServiceStationAxisView.xaml
    /// </summary>
    public partial class DisableServiceStationAxisView : UserControl
    {
        public DisableServiceStationAxisView()
        {
            this.InitializeComponent();
        }
    }
}
