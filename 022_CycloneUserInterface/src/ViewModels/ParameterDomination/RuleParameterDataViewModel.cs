/*
 * Wraps one rule parameter record, a name and its DominationRule, in an editable copy. The
 * constructor loads both values through Cancel, and the setters notify only on real changes. Save
 * writes both back, and HasChanges reports whether either value differs from the record.
 */
using System;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.Services.Interfaces;
using Common.Services;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination;

public class RuleParameterDataViewModel : ViewModelBase, IRuleParameterDataViewModel
{
	private readonly IRuleParameterData _ruleParameterData;

	private string _parameterName;

	private DominationRule _rule;

	public IRuleParameterData RuleParameterData => _ruleParameterData;

	public string ParameterName
	{
		get
		{
			return _parameterName;
		}
		set
		{
			if (!(value == _parameterName))
			{
				_parameterName = value;
				NotifyPropertyChanged("", "ParameterName");
			}
		}
	}

	public DominationRule Rule
	{
		get
		{
			return _rule;
		}
		set
		{
			if (value != _rule)
			{
				_rule = value;
				NotifyPropertyChanged("", "Rule");
			}
		}
	}

	/// <summary>
	/// Compares with the record each time it is read, so after Cancel it stays false until one of
	/// the two values is edited again.
	/// </summary>
	public bool HasChanges => ParameterName != _ruleParameterData.ParameterName || !(Rule == _ruleParameterData.Rule);

	public RuleParameterDataViewModel(IRuleParameterData ruleParameterData)
		: base("RuleParameterDataViewModel")
	{
		if (ruleParameterData == null)
		{
			throw new ArgumentNullException("ruleParameterData");
		}
		_ruleParameterData = ruleParameterData;
		Cancel();
	}

	public void Save()
	{
		_ruleParameterData.ParameterName = ParameterName;
		_ruleParameterData.Rule = Rule;
	}

	public void Cancel()
	{
		ParameterName = _ruleParameterData.ParameterName;
		Rule = _ruleParameterData.Rule;
	}
}
