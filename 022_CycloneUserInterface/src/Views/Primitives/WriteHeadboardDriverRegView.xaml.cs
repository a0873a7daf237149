/*
 * Code-behind for a WPF user control; its only code is the constructor, which runs
 * InitializeComponent to build the control from XAML.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for WriteHeadboardDriverRegView.xaml
    /// </summary>
    public partial class WriteHeadboardDriverRegView : UserControl
    {
        public WriteHeadboardDriverRegView()
        {
            this.InitializeComponent();
        }
    }
}
