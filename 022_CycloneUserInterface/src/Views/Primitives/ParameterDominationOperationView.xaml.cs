/*
 * Code-behind with no logic of its own; it only loads its XAML.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class ParameterDominationOperationView:UserControl
{
    public ParameterDominationOperationView()
    {
        InitializeComponent();
    }
}
