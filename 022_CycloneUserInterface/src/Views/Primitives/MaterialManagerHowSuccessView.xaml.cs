using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MaterialManagerHowSuccessView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see
    ///     cref="MaterialManagerHowSuccessView" /> class.
    /// </summary>
    public MaterialManagerHowSuccessView()
    {
        // Loads the markup-defined layout; any setup touching its named elements must come after.
        this.InitializeComponent();
    }
}
