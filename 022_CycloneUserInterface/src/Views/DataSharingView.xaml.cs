/*
 * Code-behind for a WPF user control; its constructor only builds the component declared in XAML.
 */
using System.Windows.Controls;
using Cyclone.UserInterface.Helpers;
using Cyclone.UserInterface.ViewModels;

namespace Cyclone.UserInterface.Views;

public partial class DataSharingView : UserControl
{
    public DataSharingView()
    {
        InitializeComponent();
    }
}
