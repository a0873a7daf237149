/*
 * WPF control code-behind; the constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class LockUnlockDoorView : UserControl
{
    public LockUnlockDoorView()
    {
        InitializeComponent();
    }
}
