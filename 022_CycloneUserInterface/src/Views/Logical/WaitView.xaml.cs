/*
 * Code-behind that forwards parameter tree selections and the Loaded event to a WaitViewModel in
 * DataContext. It does nothing when DataContext holds anything else.
 */
using Cyclone.UserInterface.ViewModels.Logical;
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for WaitView.xaml
/// </summary>
public partial class WaitView : UserControl
{
    public WaitView()
    {
        this.InitializeComponent();
    }

    private void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        var viewModel = this.DataContext as WaitViewModel;

        if ( viewModel != null )
            if ( e.NewValue is ParameterTypeViewModel )
            {
                var item = e.NewValue as ParameterTypeViewModel;
                viewModel.SelectedTreeItem = item;
            }
    }

    /// <summary>
    /// Each Loaded event asks the view model to run CheckParameterTime; a null or different
    /// DataContext skips the call.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        var viewModel = this.DataContext as WaitViewModel;
        viewModel?.CheckParameterTime();
    }
}
