/*
 * Code-behind that copies the tree's newly selected item into
 * SaveStatusToParameterViewModel.SelectedTreeItem when DataContext is that view model.
 */
using System.Windows;
using System.Windows.Controls;
using Cyclone.UserInterface.ViewModels.Logical;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for SaveStatusToParameterView.xaml
/// </summary>
public partial class SaveStatusToParameterView : UserControl
{
    public SaveStatusToParameterView()
    {
        this.InitializeComponent();
    }
    private void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        var viewModel = this.DataContext as SaveStatusToParameterViewModel;

        // Only ParameterTypeViewModel items are passed on; other node types and a cleared
        // selection leave SelectedTreeItem as it was.
        if ( viewModel != null )
            if ( e.NewValue is ParameterTypeViewModel )
            {
                var item = e.NewValue as ParameterTypeViewModel;
                viewModel.SelectedTreeItem = item;
            }
    }
}
