/*
 * WPF user control; its constructor only instantiates the compiled XAML tree.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MaintWipeView : UserControl
{
    public MaintWipeView()
    {
        InitializeComponent();
    }
}
