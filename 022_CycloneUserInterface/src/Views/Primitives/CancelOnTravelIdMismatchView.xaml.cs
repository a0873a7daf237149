/*
 * Code-behind for a WPF UserControl; its only behavior is the constructor calling
 * InitializeComponent, so all layout and bindings live in XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CancelOnTravelIdMismatchView.xaml
    /// </summary>
    public partial class CancelOnTravelIdMismatchView : UserControl
    {
        public CancelOnTravelIdMismatchView()
        {
            this.InitializeComponent();
        }
    }
}
