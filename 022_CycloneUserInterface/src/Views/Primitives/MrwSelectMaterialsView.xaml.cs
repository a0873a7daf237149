/*
 * WPF user control whose constructor does nothing besides load its XAML.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MrwSelectMaterialsView : UserControl
{
    public MrwSelectMaterialsView()
    {
        InitializeComponent();
    }
}
