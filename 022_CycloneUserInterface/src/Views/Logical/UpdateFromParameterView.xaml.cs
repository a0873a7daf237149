/*
 * Code-behind that hands the tree's newly selected item to
 * UpdateFromParameterViewModel.SelectedTreeItem whenever DataContext is that view model.
 */
using System.Windows;
using System.Windows.Controls;
using Cyclone.UserInterface.ViewModels.Logical;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for UpdateFromParameterView.xaml
/// </summary>
public partial class UpdateFromParameterView : UserControl
{
    public UpdateFromParameterView()
    {
        this.InitializeComponent();
    }
    private void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        var viewModel = this.DataContext as UpdateFromParameterViewModel;

        // Only ParameterTypeViewModel nodes are forwarded; any other node, or a null selection,
        // leaves SelectedTreeItem unchanged.
        if ( viewModel != null )
            if ( e.NewValue is ParameterTypeViewModel )
            {
                var item = e.NewValue as ParameterTypeViewModel;
                viewModel.SelectedTreeItem = item;
            }
    }
}
