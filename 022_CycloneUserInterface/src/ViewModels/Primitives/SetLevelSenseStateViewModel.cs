/*
 * Edits a SetLevelSenseState step whose MdsLevelSenseState is shown as four radio buttons: Off,
 * Printing, Standby and Maintenance. Each flag is derived from State, so at most one reads true.
 * NotifyRadioButtons refreshes all four whenever the selection may have moved. State is loaded
 * from the passed or factory-stored configuration, compared by HasChanges, restored by Cancel and
 * turned into a new baseline configuration by CreateConfiguration.
 */
using System.ComponentModel;
using System.Threading;

using Cyclone.UserInterface.Interfaces;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;

using Common.Hardware; 
using static Common.Business.Operations.OperationPrimitive;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class SetLevelSenseStateViewModel : PrimitiveViewModel, ISetLevelSenseState
{
	#region Constructor

	public SetLevelSenseStateViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration? opConfiguration = null, IDragCanvas? dragCanvas = null) 
		: base(Common.Business.Operations.OperationPrimitive.SetLevelSenseState, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
	{
		var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(Operation) as ISetLevelSenseStateConfiguration : opConfiguration as ISetLevelSenseStateConfiguration;

		if (configuration != null)
		{
			State = configuration.State;
		}
	}

	#endregion //Constructor
	#region Properties

	[DisplayName("Off")]
	public bool IsOff 
	{
		get => State == MdsLevelSenseState.Off;
		// Each radio setter selects its own state when it receives true, then refreshes all
		// four flags so the previous selection clears.
		set
		{
			if (value) State = MdsLevelSenseState.Off;
			NotifyRadioButtons();
		}
	}

	[DisplayName("Printing")]
	public bool IsPrinting 
	{
		get => State == MdsLevelSenseState.Printing;
		set
		{
			if (value) State = MdsLevelSenseState.Printing;
			NotifyRadioButtons();
		}
	}

	[DisplayName("Standby")]
	public bool IsStandby 
	{
		get => State == MdsLevelSenseState.Standby;
		set
		{
			if (value) State = MdsLevelSenseState.Standby;
			NotifyRadioButtons();
		}
	}

	[DisplayName("Maintenance")]
	public bool IsMaintenance 
	{
		get => State == MdsLevelSenseState.Maintenance;
		set
		{
			if (value) State = MdsLevelSenseState.Maintenance;
			NotifyRadioButtons();
		}
	}

	public override bool HasChanges
	{
		get
		{
			var configuration = Configuration as ISetLevelSenseStateConfiguration;

			// A null stored configuration makes the nullable comparison true, so the step counts
			// as changed.
			return base.HasChanges || (State != configuration?.State) ;
		}
	}
	#endregion //Properties

	#region Methods

	#region Member Variables

	private MdsLevelSenseState _state;

	#endregion //Member Variables
	
	public MdsLevelSenseState State
	{
		get => _state;
		set
		{
			// No equality guard, and only State is notified; the radio setters and Cancel raise
			// the four flags themselves.
			_state = value;
			NotifyPropertyChanged();
		}
	}

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		// The new configuration replaces Configuration and so becomes what HasChanges and Cancel
		// compare against.
		Configuration = OperationConfigurationFactory.CreateSetLevelSenseStateConfiguration(Alias, id, nextId, State);
		return Configuration;
	}

	public override void Cancel()
	{
		if (HasChanges)
		{
			base.Cancel();
			var configuration = Configuration as ISetLevelSenseStateConfiguration;
		
			if (configuration != null)
			{
				State = configuration.State;
				// Needed because the State setter does not notify the derived flags; without this
				// call the view would keep the old button checked.
				NotifyRadioButtons();
			}
		}
	}

	/// <summary>
	/// Raises all four flags so the view re-reads each one, and only the flag matching State reads
	/// true.
	/// </summary>
	private void NotifyRadioButtons()
	{
		NotifyPropertyChanged(nameof(IsOff));
		NotifyPropertyChanged(nameof(IsPrinting));
		NotifyPropertyChanged(nameof(IsStandby));
		NotifyPropertyChanged(nameof(IsMaintenance));
	}

	#endregion //Methods
}
