/*
 * WPF user control whose constructor just builds the markup-defined visuals.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class LoopFromListView : UserControl
{
    public LoopFromListView()
    {
        InitializeComponent();
    }
}
