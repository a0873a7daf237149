/*
 * Gives a table view model lazily built commands for save, add, delete, cancel, load and cell
 * change, each bound to an abstract method the subclass implements. CurrentCellChanged asks the
 * guarded commands to re-query CanExecute. This is how edits in the rows turn Save, Cancel and
 * Delete on and off.
 */
using Jaldetia.Common.Utilities.MVVM;
using System.ComponentModel;
using System.Windows.Input;

namespace Cyclone.UserInterface.ViewModels;

public abstract class SaveableViewModelBase : ViewModelBase
{
	private DelegateCommand _currentCellChangeCommand;
	private DelegateCommand _saveCommand;

	private DelegateCommand _addCommand;

	private DelegateCommand _deleteCommand;

	private DelegateCommand _cancelCommand;

	private DelegateCommand _loadedCommand;

	public abstract bool HasChanges { get; }

	/// <summary>
	/// Each command is created on its first read and reused after that, so every binding gets the
	/// same instance.
	/// </summary>
	public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new DelegateCommand(Save, CanSave));

	public ICommand AddCommand => _addCommand ?? (_addCommand = new DelegateCommand(Add));

	public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete, CanDelete));

	/// <summary>
	/// Cancel uses CanSave as its guard, so it is enabled exactly when Save is.
	/// </summary>
	public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new DelegateCommand(Cancel, CanSave));

	public ICommand LoadedCommand => _loadedCommand ?? (_loadedCommand = new DelegateCommand(Loaded));

	public ICommand CurrentCellChangedCommand => _currentCellChangeCommand ?? (_currentCellChangeCommand = new DelegateCommand(CurrentCellChanged));

	protected SaveableViewModelBase(string name)
		: base(name)
	{
	}

	private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		CurrentCellChanged();
	}

	/// <summary>
	/// The command fields are null until their properties are first read. Calling this before the
	/// view binds Save, Delete and Cancel skips the commands that do not exist yet.
	/// </summary>
	protected void CurrentCellChanged()
	{
		_saveCommand?.RaiseCanExecuteChanged();
		_deleteCommand?.RaiseCanExecuteChanged();
		_cancelCommand?.RaiseCanExecuteChanged();
	}

	public abstract void Save();

	public abstract void Cancel();

	public abstract void Add();

	public abstract void Delete();

	public abstract bool CanSave(object o);

	public abstract bool CanDelete(object o);

	public abstract void Loaded();
}
