using System.Windows;
using System.Windows.Controls;
using Cyclone.UserInterface.ViewModels.Logical;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for StatusActionView.xaml
/// </summary>
public partial class StatusActionView : UserControl
{
    /// <summary>
    /// Holds no logic beyond loading its XAML layout for the status action.
    /// </summary>
    public StatusActionView()
    {
        this.InitializeComponent();
    }
}
