/*
 * WPF UserControl code-behind without logic of its own; constructing it loads the declared XAML
 * elements through the generated InitializeComponent method.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for DisablePlatterThetaView.xaml
    /// </summary>
    public partial class DisablePlatterThetaView : UserControl
    {
        public DisablePlatterThetaView()
        {
            this.InitializeComponent();
        }
    }
}
