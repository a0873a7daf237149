/*
 * WPF control; its constructor only creates the content declared in XAML.
 */
using System.Windows.Controls;
namespace Cyclone.UserInterface.Views.Primitives;

public partial class PostPrintUvScanningView : UserControl
{
    public PostPrintUvScanningView()
    {
        InitializeComponent();
    }
}
