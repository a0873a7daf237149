/*
 * Code-behind that passes the tree's newly selected item to SetParameterViewModel.SelectedTreeItem
 * when DataContext holds that view model.
 */
using System.Windows;
using System.Windows.Controls;
using Cyclone.UserInterface.ViewModels.Logical;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for SetParameterView.xaml
/// </summary>
public partial class SetParameterView : UserControl
{
    public SetParameterView()
    {
        this.InitializeComponent();
    }

    private void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        var viewModel = this.DataContext as SetParameterViewModel;

        // Nodes of other types and a cleared selection are skipped, so an earlier SelectedTreeItem
        // stays set.
        if ( viewModel != null )
            if ( e.NewValue is ParameterTypeViewModel )
            {
                var item = e.NewValue as ParameterTypeViewModel;
                viewModel.SelectedTreeItem = item;
            }
    }
}
