/*
 * Connects the maintenance editor's controls to a MaintenanceEditorViewModel and forwards UI
 * events to it. On the first Loaded where DataContext is that view model, it passes over the drag
 * canvas and the sequence tree, calls Initialize and scrolls right. Combo box picks, tree
 * selection and check box clicks become view-model properties or a CheckForChanges call. Key
 * presses reaching the scroll viewer are raised again on the drag canvas, and a shared flag lets
 * the re-raised event pass through without being sent a second time.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyclone.UserInterface.Enums;
using Cyclone.UserInterface.ViewModels;
using Xceed.Wpf.Toolkit;

namespace Cyclone.UserInterface.Views;

/// <summary>
/// Interaction logic for MaintenanceEditorView.xaml
/// </summary>
public partial class MaintenanceEditorView : UserControl
{
    /// <summary>
    /// Set only once the view model is wired, so a repeated Loaded does no second setup; if
    /// DataContext is not the view model yet, a later Loaded tries again.
    /// </summary>
    private bool _isLoaded;
    /// <summary>
    /// True between re-raising a key event on dragCanvas and that event tunnelling back through the
    /// scroll viewer's preview handlers; key down and key up share it.
    /// </summary>
    private bool _handlingKeyEvent = false;

    public MaintenanceEditorView()
    {
        InitializeComponent();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if(_isLoaded) return;
        if(DataContext is MaintenanceEditorViewModel vm)
        {
            vm.DragCanvas = dragCanvas;
            vm.SequenceTree = sequenceTree;
            vm.Initialize();
            // Starts the editor scrolled 500 units to the right.
            scrollViewer.ScrollToHorizontalOffset(500);
            _isLoaded = true;
        }
    }

    private void OnMenuItemClick(object sender, RoutedEventArgs e)
    {
        // Closes the add button's drop-down after one of its menu items is clicked.
        addButton.IsOpen = false;
    }

    private void SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if(DataContext is MaintenanceEditorViewModel vm)
        {
            if(e.Source is ComboBox)
            {
                // The combo box position maps directly onto SortedPrimitives; for example, index 2
                // takes the third element and pairs its Primitive with its Name in a tuple.
                var idx = (e.Source as ComboBox).SelectedIndex;
                // An out-of-range index is ignored instead of throwing.
                if(idx >= 0 && vm.SortedPrimitives != null && idx < vm.SortedPrimitives.Count())
                {
                    var primitive = vm.SortedPrimitives.ToArray()[idx];
                    vm.SelectedPrimitiveOperation = new System.Tuple<Common.Business.Operations.OperationPrimitive, string>(primitive.Primitive, primitive.Name);
                }
            }
        }
    }

    private void SelectedSequenceChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if(DataContext is MaintenanceEditorViewModel vm)
        {
            // A node whose item is not a SequenceHelper, or has a null ViewModel, leaves the
            // current selection unchanged.
            if((e.NewValue as SequenceHelper)?.ViewModel != null)
            {
                vm.SelectedMaintenanceSequence = (e.NewValue as SequenceHelper)?.ViewModel;
            }
        }
    }

    private void CheckBoxClicked(object sender, RoutedEventArgs e)
    {
        if(DataContext is MaintenanceEditorViewModel vm)
        {
            var cb = sender as CheckBox;
            // The check box's DataContext is its tree row; without a SequenceHelper no search is
            // done, but CheckForChanges still runs.
            var sqh = cb?.DataContext as SequenceHelper;

            if(sqh != null)
            {
                // Only top-level items and their direct children are searched. ContainerFromItem
                // returns null for items whose containers were not generated, so those parents are
                // skipped.
                foreach(var item in sequenceTree.Items)
                {
                    //  Generate container for sequence
                    var treeViewItem = sequenceTree.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                    if(treeViewItem != null && treeViewItem.Items != null)
                    {
                        //  Find item in provided tree
                        //  OfType will prevent a cast exception if we have bound the tree to a different type (see runtime move sequences)
                        if(treeViewItem.Items.Count > 0)
                        {
                            var list = new System.Collections.Generic.List<SequenceHelper>();
                            list.AddRange(treeViewItem.Items.OfType<SequenceHelper>());
                            var found = list.FirstOrDefault(i => i.ViewModel != null && i.ViewModel == sqh.ViewModel);
                            //  if we found the sequence in the tree, we use the container to expand the imidiate parent
                            //  otherwise we'll get an 'cant find container error'
                            if(found != null)
                            {
                                var index = treeViewItem.Items.IndexOf(found);
                                if(index != -1)
                                {
                                    var foundContainer = treeViewItem.ItemContainerGenerator.ContainerFromItem(treeViewItem.Items[index]) as TreeViewItem;
                                    if(foundContainer != null)
                                    {
                                        // The clicked row becomes the tree's selected item, and
                                        // the search stops at the first match.
                                        foundContainer.IsSelected = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs on every click while the view model is the DataContext, whether or not a
            // matching row was found.
            vm.CheckForChanges();
        }
    }

    private void ScrollViewerPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Handled)
            return;

        // The event re-raised on dragCanvas tunnels back through this handler, so the flag is
        // cleared and it is not forwarded again; without this it would be raised endlessly.
        if (_handlingKeyEvent)
        {
            _handlingKeyEvent = false;
        }
        else
        {
            //pass on the event to the designer
            _handlingKeyEvent = true;
            // Passing the same KeyEventArgs gives the canvas handlers the original key and
            // modifiers.
            dragCanvas.RaiseEvent(e);
        }
    }
    
    private void ScrollViewerPreviewKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Handled)
            return;

        // Same one-shot forwarding as key down, using the shared flag.
        if (_handlingKeyEvent)
        {
            _handlingKeyEvent = false;
        }
        else
        {
            //pass on the event to the designer
            _handlingKeyEvent = true;
            dragCanvas.RaiseEvent(e);
        }
    }
}
