/*
 * Code-behind adding nothing to the XAML beyond running component initialization.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class MaintWipeInView : UserControl
{
    public MaintWipeInView()
    {
        InitializeComponent();
    }
}
