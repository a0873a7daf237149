/*
 * Code-behind for a WPF UserControl; the constructor's only job is calling InitializeComponent,
 * which builds the visual tree from the paired XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for HeatersOnMaxTempView.xaml
    /// </summary>
    public partial class HeatersOnMaxTempView : UserControl
    {
        public HeatersOnMaxTempView()
        {
            this.InitializeComponent();
        }
    }
}
