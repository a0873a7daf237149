/*
 * Code-behind for a WPF user control whose elements come from XAML, created when the constructor
 * calls InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for WriteHeadboardRegView.xaml
    /// </summary>
    public partial class WriteHeadboardRegView : UserControl
    {
        public WriteHeadboardRegView()
        {
            this.InitializeComponent();
        }
    }
}
