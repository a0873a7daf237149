/*
 * Code-behind that only runs the generated XAML initialization when constructed.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class PreheaterFlushingOnOffView : UserControl
{
    public PreheaterFlushingOnOffView()
    {
        InitializeComponent();
    }
}
