/*
 * Shows a modal cartridge information dialog for a simulated cartridge picked by a command
 * parameter. A lazily created command calls CartridgeGmInformation. That method reads position and
 * slot from the parameter text, fixes the reservoir at 0, stores all three in one shared
 * CartridgeGmInformationViewModel, and opens a themed dialog bound to it.
 */
using System.Windows.Input;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.Simulation
{
    using System;
    using Cyclone.UserInterface.Interfaces.Factories;
    using Cyclone.UserInterface.ViewModels;
    using Cyclone.UserInterface.Views.Dialog;

    public class GmTmbSolvato4KGSimulatedViewModel : ViewModelBase
    {
        #region Fields
        private readonly IViewFactory _viewFactory;
        /// <summary>
        /// Shared across all dialogs opened here, so each call replaces the previously set
        /// position.
        /// </summary>
        private readonly CartridgeGmInformationViewModel _cartridgeGmInformationViewModel;
        private IDelegateCommand _cartridgeGmInformationCommand;
        #endregion

        #region Constructor

        public GmTmbSolvato4KGSimulatedViewModel(IViewFactory viewFactory)
            : base("GmTmbSolvato4KGSimulatedViewModel")
        {
            if (viewFactory == null)
                throw new ArgumentNullException("viewFactory");

            _viewFactory = viewFactory;
            _cartridgeGmInformationViewModel = new CartridgeGmInformationViewModel();
        }
        #endregion

        #region Commands
        public ICommand CartridgeGmInformationCommand
        {
            get
            {
                if (_cartridgeGmInformationCommand == null)
                {
                    // Built once on first read and cached for later bindings.
                    _cartridgeGmInformationCommand = new DelegateCommand<object>(CartridgeGmInformation);
                }
                return _cartridgeGmInformationCommand;
            }
        }
        #endregion
        #region Implementation

        public void CartridgeGmInformation(object parameter)
        {
            // Position comes from the first character and slot from characters 2 and 3. For
            // example, "2A04" gives position 2 and slot 4. Text shorter than four characters
            // throws ArgumentOutOfRangeException, and non-digits throw FormatException.
            int position = int.Parse(parameter.ToString().Substring(0, 1));
            int slot = int.Parse(parameter.ToString().Substring(2, 2));
            // Character 1 of the parameter is never read, so every cartridge opened here reports
            // reservoir 0.
            int reservoir = 0;

            _cartridgeGmInformationViewModel.SetCartridgePosition(position, reservoir, slot);
            DialogView dialog = _viewFactory.CreateThemedDialog("Cartridge Information", 200, 200);
            dialog.DialogContent = new CartridgeGmInformationView();
            dialog.DataContext = _cartridgeGmInformationViewModel;

            // Blocks until the dialog is closed.
            dialog.ShowDialog();
        }

        #endregion
    }
}
