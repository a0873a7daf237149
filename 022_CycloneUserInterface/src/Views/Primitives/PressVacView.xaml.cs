/*
 * WPF user control with a constructor that just loads its markup.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class PressVacView : UserControl
{
    public PressVacView()
    {
        InitializeComponent();
    }
}
