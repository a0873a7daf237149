/*
 * Code-behind for a WPF user control that only builds its XAML-declared component.
 */
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views;

public partial class FileLogView : UserControl
{
    public FileLogView()
    {
        InitializeComponent();
    }
}
