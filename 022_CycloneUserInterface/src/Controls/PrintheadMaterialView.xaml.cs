/*
 * Code-behind for a view defined in XAML; the constructor only builds its elements from that
 * markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for PrintheadMaterialView.xaml
    /// </summary>
    public partial class PrintheadMaterialView : UserControl
    {
        public PrintheadMaterialView()
        {
            InitializeComponent();
        }
    }
}
