/*
 * Code-behind for a WPF user control whose content is defined in XAML; the constructor loads it
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for WetHOWSetHeadboardVppView.xaml
    /// </summary>
    public partial class WetHOWSetHeadboardVppView : UserControl
    {
        public WetHOWSetHeadboardVppView()
        {
            this.InitializeComponent();
        }
    }
}
