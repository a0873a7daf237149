/*
 * Code-behind for a WPF user control whose constructor loads the layout and bindings declared in
 * its XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for AirBlastFinalizeView.xaml
    /// </summary>
    public partial class AirBlastFinalizeView : UserControl
    {
        public AirBlastFinalizeView()
        {
            this.InitializeComponent();
        }
    }
}
