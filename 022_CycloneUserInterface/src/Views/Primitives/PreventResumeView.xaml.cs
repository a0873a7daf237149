/*
 * Code-behind adding no behaviour; the constructor just loads the XAML layout.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class PreventResumeView : UserControl
{
    public PreventResumeView()
    {
        InitializeComponent();
    }
}
