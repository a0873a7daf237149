/*
 * Code-behind for a WPF user control whose content comes from XAML, loaded by InitializeComponent
 * in the constructor.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for SetIsLastOperationView.xaml
    /// </summary>
    public partial class SetIsLastOperationView : UserControl
    {
        public SetIsLastOperationView()
        {
            this.InitializeComponent();
        }
    }
}
