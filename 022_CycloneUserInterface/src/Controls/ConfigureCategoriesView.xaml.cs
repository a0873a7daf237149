/*
 * Code-behind for a user control; the constructor only loads the control's XAML content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Interaction logic for ConfigureCategoriesView.xaml
    /// </summary>
    public partial class ConfigureCategoriesView : UserControl
    {
        public ConfigureCategoriesView()
        {
            InitializeComponent();
        }
    }
}
