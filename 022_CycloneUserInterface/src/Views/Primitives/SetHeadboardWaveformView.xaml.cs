/*
 * Code-behind for a WPF user control; the constructor only runs InitializeComponent to build the
 * visual content from its XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetHeadboardWaveformView.xaml
    /// </summary>
    public partial class SetHeadboardWaveformView : UserControl
    {
        public SetHeadboardWaveformView()
        {
            this.InitializeComponent();
        }
    }
}
