using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MovePlatterAxisInTrayHeightAdjustmentView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="MovePlatterAxisInTrayHeightAdjustmentView"/> class.
    /// </summary>
    public MovePlatterAxisInTrayHeightAdjustmentView()
    {
        // Loads layout and bindings from markup; code using named elements belongs after this
        // call.
        InitializeComponent();
    }
}
