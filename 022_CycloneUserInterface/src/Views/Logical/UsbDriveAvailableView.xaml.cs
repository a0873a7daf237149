using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for UsbDriveAvailableView.xaml
/// </summary>
public partial class UsbDriveAvailableView : UserControl
{
    /// <summary>
    /// Holds no logic beyond loading its XAML layout for the USB check.
    /// </summary>
    public UsbDriveAvailableView()
    {
        this.InitializeComponent();
    }
}
