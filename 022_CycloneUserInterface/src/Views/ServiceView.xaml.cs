/*
 * WPF user control code-behind that loads its XAML content on construction.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views
{
    public partial class ServiceView : UserControl
    {
        public ServiceView()
        {
            this.InitializeComponent();
        }
    }
}
