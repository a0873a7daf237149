/*
 * Edits a SetHeaterState step. The chosen HeaterState is exposed both as the enum State and as the
 * string SelectedHeaterState, which binds to a list of the enum's names. The two properties set
 * each other, and their equality guards stop the loop after one round. HasChanges compares State
 * with the stored configuration, Cancel always restores it, and CreateConfiguration builds a new
 * baseline from State.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using Cyclone.UserInterface.Interfaces;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;

using Common.Hardware; 
using static Common.Business.Operations.OperationPrimitive;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class SetHeaterStateViewModel : PrimitiveViewModel, ISetHeaterState
{
	#region Properties

	public ObservableCollection<string> HeaterStatesString { get; set; }

	#endregion //Properties
	#region Constructor

	public SetHeaterStateViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas? dragCanvas = null) 
		: base(Common.Business.Operations.OperationPrimitive.SetHeaterState, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
	{
		// Holds one string per HeaterState member, in the order Enum.GetValues returns them; these
		// are the names SelectedHeaterState can parse.
		HeaterStatesString = new ObservableCollection<string>(Enum.GetValues(typeof(HeaterState)).Cast<HeaterState>().Select(state => state.ToString()));

		var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(Operation) as ISetHeaterStateConfiguration : opConfiguration as ISetHeaterStateConfiguration;

		if (configuration != null)
		{
			// Setting the string parses it into State, which keeps both properties in step from
			// the start.
			SelectedHeaterState = configuration.State.ToString();
		}
	}
	
	public override bool HasChanges
	{
		get
		{
			var configuration = Configuration as ISetHeaterStateConfiguration;

			return base.HasChanges || (State != configuration?.State);
		}
	}

	#endregion //Constructor
	#region Methods

	public override void Cancel()
	{
		// Runs without a HasChanges check, so base.Cancel is always called and State is always
		// restored.
		base.Cancel();
		var configuration = Configuration as ISetHeaterStateConfiguration;

		if (configuration != null)
		{
			State = configuration.State;
		}
	}

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		Configuration = OperationConfigurationFactory.CreateSetHeaterStateConfiguration(Alias, id, nextId, State);
		return Configuration;
	}
	#endregion //Methods

	#region Member Variables

	private HeaterState _state;
	private string _selectedHeaterState;

	#endregion //Member Variables

	#region Public Properties
	public string SelectedHeaterState
	{
		get => _selectedHeaterState;
		set
		{
			if (_selectedHeaterState != value)
			{
				_selectedHeaterState = value;
				// Enum.Parse throws for a string that names no HeaterState. State's setter then
				// writes the same text back, which the inequality check above turns into a no-op.
				State = (HeaterState)Enum.Parse(typeof(HeaterState), value);
				NotifyPropertyChanged(nameof(SelectedHeaterState));
			}
		}
	}

	[DisplayName("State")]
	public HeaterState State
	{
		get => _state;
		set
		{
			if (_state == value) return;
			_state = value;
			// Updates the string side. Its setter parses back to the value _state already holds,
			// so this setter's guard returns early and the recursion ends.
			SelectedHeaterState = _state.ToString();
			NotifyPropertyChanged(nameof(State));
		}
	}
	#endregion //Public Properties
}
