/*
 * WPF UserControl code-behind with no logic here; constructing the control runs the generated
 * InitializeComponent, which parses its XAML and builds the visual elements.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for LaunchInstallerCommandView.xaml
    /// </summary>
    public partial class LaunchInstallerCommandView : UserControl
    {
        public LaunchInstallerCommandView()
        {
            this.InitializeComponent();
        }
    }
}
