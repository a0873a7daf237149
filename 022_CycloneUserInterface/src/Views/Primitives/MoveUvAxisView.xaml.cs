using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MoveUvAxisView:UserControl
{
    /// <summary>
    /// InitializeComponent builds this control's visual tree from its compiled XAML.
    /// </summary>
    public MoveUvAxisView()
    {
        InitializeComponent();
    }
}
