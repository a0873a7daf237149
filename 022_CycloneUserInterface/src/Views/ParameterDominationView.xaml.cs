/*
 * Code-behind for a WPF user control; its constructor only builds the component declared in its
 * XAML markup.
 */
using System.Diagnostics.Tracing;
using Cyclone.UserInterface.Helpers;
using System.Windows.Controls;
using System.Windows;
using Common.Business.Maintenance;
using Cyclone.UserInterface.ViewModels;

namespace Cyclone.UserInterface.Views;

public partial class ParameterDominationView : UserControl
{
    public ParameterDominationView()
    {
        InitializeComponent();
    }
}
