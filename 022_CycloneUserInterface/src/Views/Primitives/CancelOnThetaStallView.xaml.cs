/*
 * WPF UserControl whose content is declared entirely in XAML; this code-behind only triggers
 * loading of that markup during construction.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CancelOnThetaStallView.xaml
    /// </summary>
    public partial class CancelOnThetaStallView : UserControl
    {
        public CancelOnThetaStallView()
        {
            this.InitializeComponent();
        }
    }
}
