/*
 * Code-behind for a XAML-defined WPF UserControl; constructing it runs InitializeComponent, which
 * loads the markup and connects its named elements to fields.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CancelOnThetaEncoderErrorView.xaml
    /// </summary>
    public partial class CancelOnThetaEncoderErrorView : UserControl
    {
        public CancelOnThetaEncoderErrorView()
        {
            this.InitializeComponent();
        }
    }
}
