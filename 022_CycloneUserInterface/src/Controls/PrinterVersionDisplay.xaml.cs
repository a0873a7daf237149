/*
 * Code-behind for a display control laid out in XAML; its constructor only loads and connects that
 * markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PrinterVersionDisplay.xaml
    /// </summary>
    public partial class PrinterVersionDisplay : UserControl
    {
        public PrinterVersionDisplay()
        {
            InitializeComponent();
        }
    }
}
