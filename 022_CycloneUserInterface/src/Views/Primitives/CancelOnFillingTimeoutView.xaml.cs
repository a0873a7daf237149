/*
 * Code-behind for a WPF UserControl whose layout comes from XAML; the constructor just loads that
 * markup through the generated InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CancelOnFillingTimeoutView.xaml
    /// </summary>
    public partial class CancelOnFillingTimeoutView : UserControl
    {
        public CancelOnFillingTimeoutView()
        {
            this.InitializeComponent();
        }
    }
}
