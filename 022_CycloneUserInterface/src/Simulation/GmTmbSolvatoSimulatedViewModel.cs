/*
 * Opens a cartridge information dialog from a command whose parameter encodes a cartridge location
 * as text. The one CartridgeGmInformationViewModel made in the constructor is reused: each call
 * sets its location and binds it to a newly created themed dialog.
 */
using System;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Simulation;
using Cyclone.UserInterface.ViewModels;
using Cyclone.UserInterface.Views.Dialog;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.Simulation
{
    public class GmTmbSolvatoSimulatedViewModel : ViewModelBase
    {
        private readonly IViewFactory _viewFactory;
        private IDelegateCommand _cartridgeGmInformationCommand;
        private readonly CartridgeGmInformationViewModel _cartridgeGmInformationViewModel;

        public GmTmbSolvatoSimulatedViewModel(IViewFactory viewFactory)
            : base("GmTmbSolvatoSimulatedViewModel")
        {
            if (viewFactory == null) throw new ArgumentNullException("viewFactory");
            _viewFactory = viewFactory;
            _cartridgeGmInformationViewModel = new CartridgeGmInformationViewModel();
        }

        public System.Windows.Input.ICommand CartridgeGmInformationCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance.
                return _cartridgeGmInformationCommand ??
                       (_cartridgeGmInformationCommand = new DelegateCommand<object>(CartridgeGmInformation));
            }
        }

        public void CartridgeGmInformation(object parameter)
        {
            // The parameter's text is read by fixed index: index 0 is a one-digit position, index
            // 1 the rack letter, indexes 2 and 3 a two-digit column. For "1B07", pos is 1, rack is
            // 1 and col is 7.
            string position = parameter.ToString().Substring(0, 1);
            string column = parameter.ToString().Substring(2, 2);
            int pos = int.Parse(position);
            int col = int.Parse(column);
            int rack = 0;
            string rackTemp = parameter.ToString().Substring(1, 1).ToUpper();

            // The letter is upper-cased first, so case does not matter; any letter other than A or
            // B leaves rack at 0.
            if (rackTemp == "A")
                rack = 0;
            else if (rackTemp == "B")
                rack = 1;
            
            _cartridgeGmInformationViewModel.SetCartridgePosition(pos, rack, col);
            var cartridgeGmInformationDialog = _viewFactory.CreateThemedDialog("Cartridge Information", 200, 200);
            cartridgeGmInformationDialog.DialogContent = new CartridgeGmInformationView();
            cartridgeGmInformationDialog.DataContext = _cartridgeGmInformationViewModel;
            // ShowDialog blocks until the user closes the dialog.
            cartridgeGmInformationDialog.ShowDialog();
        }
    }
}
