/*
 * WPF user control; the constructor only loads its markup-defined layout.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MovePrintheadAxisView : UserControl
{
    public MovePrintheadAxisView()
    {
        InitializeComponent();
    }
}
