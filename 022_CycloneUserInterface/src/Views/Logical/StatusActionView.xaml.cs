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
    /// Loads the XAML layout for the status action.
    /// </summary>
    public StatusActionView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The Status tab (the first) makes Add and Delete work on rule rows, the other tabs on expressions.
    /// </summary>
    private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (this.DataContext is StatusActionViewModel viewModel)
            viewModel.IsStatusSelected = ((TabControl)sender).SelectedIndex == 0;
    }

    /// <summary>
    /// Passes the status tree selection to the view model.
    /// </summary>
    private void OnStatusTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if (this.DataContext is StatusActionViewModel viewModel)
            viewModel.SelectedTreeStatusItem = e.NewValue as StatusItem;
    }

    /// <summary>
    /// Passes the expression tree selection to the view model.
    /// </summary>
    private void OnExpressionTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if (this.DataContext is StatusActionViewModel viewModel)
            viewModel.SelectedTreeExpressionItem = e.NewValue as StatusItem;
    }

    /// <summary>
    /// Passes the extended-expression tree selection to the view model.
    /// </summary>
    private void OnExtendedExpressionTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if (this.DataContext is StatusActionViewModel viewModel)
            viewModel.SelectedTreeExtendedExpressionItem = e.NewValue as StatusItem;
    }
}
