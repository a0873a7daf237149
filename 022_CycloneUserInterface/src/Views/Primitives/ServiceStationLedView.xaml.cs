/*
 * WPF UserControl code-behind with only a constructor, which calls InitializeComponent so the
 * elements declared in XAML are created.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for ServiceStationLedView.xaml
    /// </summary>
    public partial class ServiceStationLedView : UserControl
    {
        public ServiceStationLedView()
        {
            this.InitializeComponent();
        }
    }
}
