/*
 * Code-behind for a view whose elements and bindings live in XAML; constructing it only loads that
 * markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PrintheadTemperatureView.xaml
    /// </summary>
    public partial class PrintheadTemperatureView : UserControl
    {
        public PrintheadTemperatureView()
        {
            InitializeComponent();
        }
    }
}
