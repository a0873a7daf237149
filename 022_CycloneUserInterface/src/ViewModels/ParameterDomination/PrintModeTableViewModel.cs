/*
 * Lists the print modes as editable row view models and implements the commands from
 * SaveableViewModelBase for them. Loaded fetches the records from the parameter domination adapter
 * and wraps each one. Add and Delete change the list, and Save pushes each row's edits into its
 * record before sending all records to the adapter in one call. The _added and _deleted flags keep
 * Save and Cancel enabled for list changes that the rows' HasChanges cannot see.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Services.Models;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Jaldetia.Common.Utilities.MVVM;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination;

public class PrintModeTableViewModel : SaveableViewModelBase, IPrintModeTableViewModel
{
	private readonly IViewModelFactory _viewModelFactory;


	private readonly IParameterDominationAdapter _parameterDominationAdapter;

	/// <summary>
	/// Set by Add and Delete and cleared by Save and Cancel. While either is set, CanSave returns
	/// true whatever the rows hold.
	/// </summary>
	private bool _deleted;
	private bool _added;

	private IPrintModeDataViewModel _selectedPrintMode;

	public string Name { get; }

	public ObservableCollection<IPrintModeDataViewModel> PrintModeDataList { get; set; }

	public IPrintModeDataViewModel SelectedPrintMode
	{
		get
		{
			return _selectedPrintMode;
		}
		set
		{
			if (_selectedPrintMode != value)
			{
				_selectedPrintMode = value;
				NotifyPropertyChanged("", "SelectedPrintMode");
			}
		}
	}

	public PrintModeTableViewModel(IViewModelFactory viewModelFactory)
		: base("PrintModeTableViewModel")
	{
		if (viewModelFactory == null)
		{
			throw new ArgumentException("viewModelFactory");
		}
		// The adapter comes from the shared InterfaceRepository, not a constructor argument, and a
		// missing registration stops construction here.
		_parameterDominationAdapter = InterfaceRepository.Get<IParameterDominationAdapter>();
		if (_parameterDominationAdapter == null)
		{
			throw new NullReferenceException("_parameterDominationAdapter");
		}
		_deleted = false;
		_added = false;
		Name = "Print Mode Table";
		_viewModelFactory = viewModelFactory;
		PrintModeDataList = new ObservableCollection<IPrintModeDataViewModel>();
	}

	public override void Save()
	{
		foreach (IPrintModeDataViewModel printModeData in PrintModeDataList)
		{
			printModeData.Save();
		}
		// Runs after every row's Save, so the array carries the edited values. The whole list goes
		// in one call, unchanged rows included.
		_parameterDominationAdapter.AddUpdatePrintMode((from viewModel in PrintModeDataList
		                                                select viewModel.PrintModeData).ToArray());
		CurrentCellChanged();
		_deleted = (_added = false);
	}

	/// <summary>
	/// Restores field edits and drops rows added since the last load or save by reloading the table.
	/// Deleted rows are not restored, although the flags are cleared.
	/// </summary>
	public override void Cancel()
	{
		foreach (IPrintModeDataViewModel printModeData in PrintModeDataList)
		{
			printModeData.Cancel();
		}
		if (_added) Loaded();
		CurrentCellChanged();
		_deleted = (_added = false);
	}

	public override void Add()
	{
		PrintModeData printModeData = new PrintModeData
		{
			Name = "NewCalibrationData"
		};
		_added = true;
		// Unlike rows from Loaded, this row gets no PropertyChanged handler, so its edits do not
		// refresh the command states. Instead, _added, set above, keeps Save enabled.
		PrintModeDataList.Add(_viewModelFactory.CreatePrintModeDataViewModel(printModeData));
		NotifyPropertyChanged("PrintModeDataList", "Add");
		SelectedPrintMode = PrintModeDataList.LastOrDefault();
	}

	/// <summary>
	/// Deletes in the adapter at once, before Save, using the stored name. If the name was
	/// edited but not saved, the stored name is what gets passed.
	/// </summary>
	public override void Delete()
	{
		if (_selectedPrintMode != null)
		{
			SelectedPrintMode = _selectedPrintMode;
			_parameterDominationAdapter.DeletePrintMode(SelectedPrintMode.PrintModeData.Name);
			PrintModeDataList.Remove(_selectedPrintMode);
			_deleted = true;
		}
	}

	public override bool CanSave(object o)
	{
		if (!_added && !_deleted)
		{
			return HasChanges;
		}
		return true;
	}

	public override bool CanDelete(object o)
	{
		return true;
	}

	public override bool HasChanges
	{
		get
		{
			foreach (IPrintModeDataViewModel printModeData in PrintModeDataList)
			{
				if (printModeData.HasChanges)
				{
					return true;
				}
			}
			return false;
		}
	}

	public override void Loaded()
	{
		PrintModeDataList.Clear();
		IPrintModeData[] printModes = _parameterDominationAdapter.GetPrintModes();
		// A null result leaves the list empty and returns before the notifications below, so the
		// command states are not refreshed.
		if (printModes == null)
		{
			return;
		}
		IPrintModeData[] array = printModes;
		foreach (IPrintModeData printModeData in array)
		{
			PrintModeDataViewModel printModeDataViewModel = _viewModelFactory.CreatePrintModeDataViewModel(printModeData);
			PrintModeDataList.Add(printModeDataViewModel);
			// Routes each row's property changes to CurrentCellChanged, so Save and Cancel
			// re-check CanSave as the user edits.
			printModeDataViewModel.PropertyChanged += OnPropertyChanged;
		}
		NotifyPropertyChanged("PrintModeDataList", "Loaded");
		CurrentCellChanged();
	}

	private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		CurrentCellChanged();
	}
}
