/*
 * Code-behind for a XAML-defined WPF UserControl; the only code is a constructor that loads the
 * markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for EnvironmentSettingsView.xaml
    /// </summary>
    public partial class EnvironmentSettingsView : UserControl
    {
        public EnvironmentSettingsView()
        {
            this.InitializeComponent();
        }
    }
}
