/*
 * Code-behind for a WPF control that just initializes its XAML.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MoveServiceStationAxisView : UserControl
{
    public MoveServiceStationAxisView()
    {
        InitializeComponent();
    }
}
