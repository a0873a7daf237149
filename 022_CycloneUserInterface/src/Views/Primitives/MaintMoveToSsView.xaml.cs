/*
 * Code-behind for a WPF control; construction only loads its XAML.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MaintMoveToSsView:UserControl
{
    public MaintMoveToSsView()
    {
        InitializeComponent();
    }
}
