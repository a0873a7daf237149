/*
 * Code-behind for a WPF user control; its only code is a constructor that loads the XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetMainUvIntensityView.xaml
    /// </summary>
    public partial class SetMainUvIntensityView : UserControl
    {
        public SetMainUvIntensityView()
        {
            this.InitializeComponent();
        }
    }
}
