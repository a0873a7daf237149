/*
 * Opens a modal cartridge information dialog for a simulated cartridge chosen by a command
 * parameter. The command is created lazily. Its handler decodes the parameter text into position,
 * reservoir and slot, stores them in one shared CartridgeGmInformationViewModel, and shows a
 * themed dialog bound to that view model.
 */
using System.Windows.Input;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.Simulation
{
    using System;
    using Cyclone.UserInterface.Interfaces.Factories;
    using Cyclone.UserInterface.ViewModels;
    using Cyclone.UserInterface.Views.Dialog;

    public class GmTmbArbelSimulatedViewModel : ViewModelBase
    {
        #region Fields
        private readonly IViewFactory _viewFactory;
        /// <summary>
        /// A single instance is reused for every dialog, so each call overwrites the position set
        /// by the previous one.
        /// </summary>
        private readonly CartridgeGmInformationViewModel _cartridgeGmInformationViewModel;
        private IDelegateCommand _cartridgeGmInformationCommand;
        #endregion

        #region Constructor

        public GmTmbArbelSimulatedViewModel(IViewFactory viewFactory)
            : base("GmTmbArbelSimulatedViewModel")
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
                    // Created on first access and cached, so every binding receives the same
                    // command instance.
                    _cartridgeGmInformationCommand = new DelegateCommand<object>(CartridgeGmInformation);
                }
                return _cartridgeGmInformationCommand;
            }
        }
        #endregion
        #region Implementation

        public void CartridgeGmInformation(object parameter)
        {
            // Expects at least four characters: a position digit, a reservoir letter, then a
            // two-digit slot. For example, "3B07" gives position 3, reservoir 1 and slot 7.
            // Shorter text throws ArgumentOutOfRangeException, and non-digits throw
            // FormatException.
            int position = int.Parse(parameter.ToString().Substring(0, 1));
            int slot = int.Parse(parameter.ToString().Substring(2, 2));
            int reservoir = 0;
            string reservoirPos = parameter.ToString().Substring(1,1).ToUpper();

            // Any letter other than A or B leaves reservoir at 0, the same as A. ToUpper makes a
            // lowercase "b" count as B.
            if (reservoirPos == "A")
                reservoir = 0;
            else if (reservoirPos == "B")
                reservoir = 1;

            _cartridgeGmInformationViewModel.SetCartridgePosition(position, reservoir, slot);
            DialogView dialog = _viewFactory.CreateThemedDialog("Cartridge Information", 200, 200);
            dialog.DialogContent = new CartridgeGmInformationView();
            dialog.DataContext = _cartridgeGmInformationViewModel;

            // ShowDialog blocks until the user closes the dialog.
            dialog.ShowDialog();
        }

        #endregion
    }
}
