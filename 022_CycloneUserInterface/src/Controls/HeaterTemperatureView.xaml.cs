/*
 * Code-behind for a user control whose constructor only calls InitializeComponent to load its
 * XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for HeaterTemperatureView.xaml
    /// </summary>
    public partial class HeaterTemperatureView : UserControl
    {
        public HeaterTemperatureView()
        {
            InitializeComponent();
        }
    }
}
