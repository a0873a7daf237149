/*
 * Code-behind for a WPF UserControl with no logic in this part; the constructor calls
 * InitializeComponent, which parses the paired XAML and creates its declared elements.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SelectCartridgesAndWasteContainerView.xaml
    /// </summary>
    public partial class SelectCartridgesAndWasteContainerView : UserControl
    {
        public SelectCartridgesAndWasteContainerView()
        {
            this.InitializeComponent();
        }
    }
}
