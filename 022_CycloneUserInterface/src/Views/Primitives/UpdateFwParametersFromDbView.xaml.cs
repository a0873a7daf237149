/*
 * Code-behind for a WPF user control; the constructor only runs InitializeComponent, which creates
 * the content declared in the paired XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for UpdateFwParametersFromDbView.xaml
    /// </summary>
    public partial class UpdateFwParametersFromDbView : UserControl
    {
        public UpdateFwParametersFromDbView()
        {
            this.InitializeComponent();
        }
    }
}
