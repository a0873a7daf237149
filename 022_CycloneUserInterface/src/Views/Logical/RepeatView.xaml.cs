/*
 * Code-behind that forwards parameter tree selections and the Loaded event to a RepeatViewModel
 * found in DataContext. With any other DataContext, both handlers do nothing.
 */
using Cyclone.UserInterface.ViewModels.Logical;
using System.Windows;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Views.Logical;

/// <summary>
///     Interaction logic for RepeatView.xaml
/// </summary>
public partial class RepeatView : UserControl
{
    public RepeatView()
    {
        this.InitializeComponent();
    }

    private void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        var viewModel = this.DataContext as RepeatViewModel;

        // Selections that are not ParameterTypeViewModel items are ignored, and so is a null
        // selection, so the view model keeps its previous SelectedTreeItem.
        if ( viewModel != null )
            if ( e.NewValue is ParameterTypeViewModel )
            {
                var item = e.NewValue as ParameterTypeViewModel;
                viewModel.SelectedTreeItem = item;
            }
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        var viewModel = this.DataContext as RepeatViewModel;
        viewModel?.CheckParameterValue();
    }
}
