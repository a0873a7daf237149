/*
 * WPF user control code-behind that builds its XAML-declared content when the constructor calls
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for CacheTableOperationView.xaml
    /// </summary>
    public partial class CacheTableOperationView : UserControl
    {
        public CacheTableOperationView()
        {
            this.InitializeComponent();
        }
    }
}
