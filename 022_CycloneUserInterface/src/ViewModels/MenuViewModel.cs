/*
 * Supplies the main menu with the shared commands view model and the list of tool view models. It
 * also offers a layout reset command that delegates to the dock layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
  /// <summary>
  /// Does not derive from ViewModelBase, so its properties, set once in the constructor, raise no
  /// change notifications.
  /// </summary>
  public class MenuViewModel : IMenuViewModel
  {
    private readonly IDockLayoutViewModel _dockLayoutViewModel;
    private ICommand _resetLayoutCommand;

    public MenuViewModel(ICommandsViewModel commandsViewModel, IList<IToolViewModel> tools, IDockLayoutViewModel dockLayoutViewModel)
    {
      if (commandsViewModel == null)
        throw new ArgumentNullException("commandsViewModel");

      if (tools == null)
        throw new ArgumentNullException("tools");

      if (dockLayoutViewModel == null)
        throw new ArgumentNullException("dockLayoutViewModel");

      _dockLayoutViewModel = dockLayoutViewModel;
      CommandsViewModel = commandsViewModel;
      Tools = tools;
    }

    public ICommand ResetLayoutCommand
    {
      get
      {
        return _resetLayoutCommand ??
               (_resetLayoutCommand = new DelegateCommand(ResetLayout));
      }
    }

    public ICommandsViewModel CommandsViewModel { get; private set; }
    public IList<IToolViewModel> Tools { get; private set; }

    private void ResetLayout()
    {
      // Forwards to the dock layout's own reset command with a null parameter, so the menu and the
      // dock share one reset behaviour.
      _dockLayoutViewModel.ResetLayoutCommand.Execute(null);
    }
  }
}
