using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;
/// <summary>
/// Interaction logic for MoveThetaAxisView.xaml
/// </summary>
public partial class MoveThetaAxisView:UserControl
{
    public MoveThetaAxisView()
    {
        // Connects markup elements to fields; they are null until it runs.
        InitializeComponent();
    }
}
