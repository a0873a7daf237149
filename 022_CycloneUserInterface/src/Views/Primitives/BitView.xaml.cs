using System.Windows;
using System.Windows.Controls;
using Cyclone.UserInterface.ViewModels.Primitives;
using Cyclone.UserInterface.ViewModels.Logical;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BitView.xaml
    /// </summary>
    public partial class BitView : UserControl
    {
        public BitView()
        {
            // Builds the controls from the XAML; values come through bindings.
            this.InitializeComponent();
        }

        /// <summary>
        /// The Status tab (the first) makes Add and Delete work on rule rows, the other tabs on expressions.
        /// </summary>
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataContext is BitViewModel viewModel)
                viewModel.IsStatusSelected = ((TabControl)sender).SelectedIndex == 0;
        }

        /// <summary>
        /// Passes the status tree selection to the view model.
        /// </summary>
        private void OnStatusTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.DataContext is BitViewModel viewModel)
                viewModel.SelectedTreeStatusItem = e.NewValue as StatusItem;
        }

        /// <summary>
        /// Passes the expression tree selection to the view model.
        /// </summary>
        private void OnExpressionTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.DataContext is BitViewModel viewModel)
                viewModel.SelectedTreeExpressionItem = e.NewValue as StatusItem;
        }

        /// <summary>
        /// Passes the extended-expression tree selection to the view model.
        /// </summary>
        private void OnExtendedExpressionTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.DataContext is BitViewModel viewModel)
                viewModel.SelectedTreeExtendedExpressionItem = e.NewValue as StatusItem;
        }
    }
}
