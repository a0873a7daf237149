/*
 * Code-behind for a user control whose constructor only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for EnterRuntimeValuesView.xaml
    /// </summary>
    public partial class EnterRuntimeValuesView : UserControl
    {
        public EnterRuntimeValuesView()
        {
            InitializeComponent();
        }
    }
}
