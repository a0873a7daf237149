/*
 * Code-behind for a WPF user control whose layout is declared in XAML and loaded by
 * InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for TrayHeightAdjustmentView.xaml
    /// </summary>
    public partial class TrayHeightAdjustmentView : UserControl
    {
        public TrayHeightAdjustmentView()
        {
            this.InitializeComponent();
        }
    }
}
