/*
 * WPF control with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MaintMoveToWipeInView : UserControl
{
    public MaintMoveToWipeInView()
    {
        InitializeComponent();
    }
}
