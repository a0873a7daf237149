/*
 * Code-behind for a WPF user control; its constructor builds the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for ParameterHistoryView.xaml
    /// </summary>
    public partial class ParameterHistoryView : UserControl
    {
        public ParameterHistoryView()
        {
            this.InitializeComponent();
        }
    }
}
