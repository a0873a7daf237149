using System.Windows;
using System.Windows.Controls;
using Cyclone.UserInterface.ViewModels.Primitives;

namespace Cyclone.UserInterface.Views.Primitives
{
    /// <summary>
    /// Interaction logic for BitSampleView.xaml
    /// </summary>
    public partial class BitSampleView : UserControl
    {
        public BitSampleView()
        {
            // Builds the controls from the XAML; sample values come through bindings.
            this.InitializeComponent();
        }

        /// <summary>
        /// The Status tab (the first) makes Add and Delete work on rule rows, the other tabs on expressions.
        /// </summary>
        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataContext is BitSampleViewModel viewModel)
                viewModel.IsStatusSelected = ((TabControl)sender).SelectedIndex == 0;
        }

        /// <summary>
        /// Passes the status tree selection to the view model.
        /// </summary>
        private void OnStatusTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.DataContext is BitSampleViewModel viewModel)
                viewModel.SelectedTreeBitSampleItem = e.NewValue as BitSampleItem;
        }

        /// <summary>
        /// Passes the expression tree selection to the view model.
        /// </summary>
        private void OnExpressionTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.DataContext is BitSampleViewModel viewModel)
                viewModel.SelectedTreeExpressionItem = e.NewValue as BitSampleItem;
        }

        /// <summary>
        /// Passes the extended-expression tree selection to the view model.
        /// </summary>
        private void OnExtendedExpressionTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.DataContext is BitSampleViewModel viewModel)
                viewModel.SelectedTreeExtendedExpressionItem = e.NewValue as BitSampleItem;
        }
    }
}
