/*
 * Shows the rule parameter records as editable rows and implements the commands of
 * SaveableViewModelBase for them. Loaded reads the records from the parameter domination adapter
 * and wraps each one through the factory. Save copies the row edits into the records and sends
 * them all to the adapter at once, while Cancel reverts the rows. Add and Delete change the list
 * directly, and the _added and _deleted flags keep Save and Cancel enabled until the next Save or
 * Cancel.
 */
using Jaldetia.Common.Utilities.MVVM;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Common.Services;
using Common.Services.Models;
using Common.Services.Interfaces;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination;

public class RuleParameterTableViewModel : SaveableViewModelBase, IRuleParameterTableViewModel
{
	private readonly IViewModelFactory _viewModelFactory;


	private readonly IParameterDominationAdapter _parameterDominationAdapter;

	/// <summary>
	/// Records list changes that the rows' HasChanges cannot report, since a removed row is no
	/// longer in the list that HasChanges walks.
	/// </summary>
	private bool _deleted;
	private bool _added;

	private IRuleParameterDataViewModel _selectedRuleData;
	public string Name { get; }

	public ObservableCollection<IRuleParameterDataViewModel> RuleParameterDataList { get; set; }

	public IRuleParameterDataViewModel SelectedRule
	{
		get
		{
			return _selectedRuleData;
		}
		set
		{
			if (_selectedRuleData != value)
			{
				_selectedRuleData = value;
				NotifyPropertyChanged("", "SelectedRule");
			}
		}
	}

	public RuleParameterTableViewModel(IViewModelFactory viewModelFactory)
		: base("RuleParameterTableViewModel")
	{
		if (viewModelFactory == null)
		{
			throw new ArgumentNullException("viewModelFactory");
		}
		_parameterDominationAdapter = InterfaceRepository.Get<IParameterDominationAdapter>();
		if (_parameterDominationAdapter == null)
		{
			throw new NullReferenceException("_parameterDominationAdapter");
		}
		_deleted = false;
		_added = false;
		Name = "Parameter Rule Table";
		_viewModelFactory = viewModelFactory;
		RuleParameterDataList = new ObservableCollection<IRuleParameterDataViewModel>();
	}

	public override void Save()
	{
		foreach (IRuleParameterDataViewModel ruleParameterData in RuleParameterDataList)
		{
			ruleParameterData.Save();
		}
		// Called after every row's Save, so each record already holds its edits. The full list is
		// sent, unchanged rows included.
		_parameterDominationAdapter.AddUpdateRuleParameter((from viewModel in RuleParameterDataList
		                                                    select viewModel.RuleParameterData).ToArray());
		CurrentCellChanged();
		_added = false;
		_deleted = false;
	}

	/// <summary>
	/// Reverts the field edits and drops added rows by reloading the table. Deleted rows stay
	/// deleted, even though both flags reset.
	/// </summary>
	public override void Cancel()
	{
		foreach (IRuleParameterDataViewModel ruleParameterData in RuleParameterDataList)
		{
			ruleParameterData.Cancel();
		}
		if (_added) Loaded();
		CurrentCellChanged();
		_added = false;
		_deleted = false;
	}

	public override void Add()
	{
		// A new row named NewRuleParameterData with default(DominationRule). It exists only in the
		// list until Save sends it to the adapter.
		RuleParameterData ruleParameterData = new RuleParameterData("NewRuleParameterData", default(DominationRule));
		RuleParameterDataList.Add(_viewModelFactory.CreateRuleParameterDataViewModel(ruleParameterData));
		NotifyPropertyChanged("RuleParameterDataList", "Add");
		SelectedRule = RuleParameterDataList.LastOrDefault();
		// No PropertyChanged handler is attached to this row, so this flag is what keeps Save
		// enabled for it.
		_added = true;
	}

	/// <summary>
	/// The delete goes to the adapter immediately rather than waiting for Save. It uses the row's
	/// last saved ParameterName.
	/// </summary>
	public override void Delete()
	{
		if (_selectedRuleData != null)
		{
			SelectedRule = _selectedRuleData;
			// Reverting first puts the record's ParameterName back into the row, which is how the
			// stored name is obtained. Any unsaved edits to this row are discarded with it.
			SelectedRule.Cancel();
			_parameterDominationAdapter.DeleteRuleParameter(SelectedRule.ParameterName);
			RuleParameterDataList.Remove(_selectedRuleData);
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
			foreach (IRuleParameterDataViewModel ruleParameterData in RuleParameterDataList)
			{
				if (ruleParameterData.HasChanges)
				{
					return true;
				}
			}
			return false;
		}
	}

	public override void Loaded()
	{
		RuleParameterDataList.Clear();
		IRuleParameterData[] ruleParameters = _parameterDominationAdapter.GetRuleParameters();
		// A null result leaves the list cleared and skips the notifications below.
		if (ruleParameters == null)
		{
			return;
		}
		IRuleParameterData[] array = ruleParameters;
		foreach (IRuleParameterData ruleParameterData in array)
		{
			RuleParameterDataViewModel ruleParameterDataViewModel = _viewModelFactory.CreateRuleParameterDataViewModel(ruleParameterData);
			RuleParameterDataList.Add(ruleParameterDataViewModel);
			// Routes row edits to CurrentCellChanged so the command buttons re-query CanSave.
			ruleParameterDataViewModel.PropertyChanged += OnPropertyChanged;
		}
		NotifyPropertyChanged("RuleParameterDataList", "Loaded");
		CurrentCellChanged();
	}

	private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		CurrentCellChanged();
	}
}
