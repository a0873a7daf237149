/*
 * Code-behind for a list user control defined in XAML; constructing it just loads and wires that
 * markup.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for MultiSelectableListView.xaml
    /// </summary>
    public partial class MultiSelectableListView : UserControl
    {
        public MultiSelectableListView()
        {
            InitializeComponent();
        }
    }
}
