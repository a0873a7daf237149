/*
 * Code-behind whose only work is loading the control's XAML-declared content.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MoveMaterialPumpView : UserControl
{
    public MoveMaterialPumpView()
    {
        InitializeComponent();
    }
}
