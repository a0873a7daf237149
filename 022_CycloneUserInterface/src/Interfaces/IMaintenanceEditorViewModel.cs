/*
 * Tool pane for editing maintenance sequences on a drag canvas. It lists primitive operations with
 * their template titles and also sorted with category info, and holds the selected sequence,
 * control and operation view model. Its commands add and delete items, add, delete, save and clone
 * sequences, configure categories and open the errors list.
 */
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IMaintenanceEditorViewModel : Dock.IToolViewModel, IDisposable
    {
        /// <summary>
        /// The currently selected primitive and its tempate title for the drop-down list
        /// </summary>
        Tuple<OperationPrimitive, string> SelectedPrimitiveOperation { get; set; }

        /// <summary>
        /// The primitive operations plus their respective template titles for the drop-down list
        /// </summary>
        IEnumerable<Tuple<OperationPrimitive, string>> PrimitiveOperations { get; }
        
        IOperationSequenceViewModel SelectedMaintenanceSequence { get; set; }        

        UIElement SelectedControl { get; }

        /// <summary>
        /// Settable, so the canvas is supplied from outside; IDragCanvas.Initialize in turn accepts
        /// a MaintenanceEditorViewModel.
        /// </summary>
        IDragCanvas DragCanvas { get; set; }

        ICommand AddCommand { get; }

        ICommand DeleteCommand { get; }

        ICommand AddSequenceCommand { get; }

        ICommand DeleteSequenceCommand { get; }

        ICommand SaveSequenceCommand { get; }

        ICommand CloneSequenceCommand { get; }

        ICommand ConfigureCategoriesCommand { get; }

        ICommand ErrorsListCommand { get; }

        /// <summary>
        /// Sequences are shown through SequenceHelper wrappers, not through the
        /// IOperationSequenceViewModel type used for the selected sequence.
        /// </summary>
        ObservableCollection<SequenceHelper> DisplayMaintenanceSequences { get; }

        IOperationViewModel SelectedViewModel { get; }

        IEnumerable<PrimitivesWithCategoryInfo> SortedPrimitives { get; }

        /// <summary>
        /// Initialize and CheckForChanges are plain methods, not commands, so they are called
        /// directly rather than bound.
        /// </summary>
        void Initialize();

        void CheckForChanges();
    }
}
