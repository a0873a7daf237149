/*
 * WPF UserControl code-behind that adds nothing beyond construction; the constructor builds the
 * XAML-declared content by calling the generated InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for EnvironmentFansOnOffView.xaml
    /// </summary>
    public partial class EnvironmentFansOnOffView : UserControl
    {
        public EnvironmentFansOnOffView()
        {
            this.InitializeComponent();
        }
    }
}
