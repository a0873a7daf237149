/*
 * Edits one SetFirmwareState operation step. It holds a single PrinterStatus that the UI shows as
 * two radio buttons, Idle and Maintenance. The constructor loads State from the passed
 * configuration or, when none is passed, from the factory's stored configuration for this
 * Operation. HasChanges compares State with the stored ISetFirmwareStateConfiguration, and Cancel
 * copies the stored value back. CreateConfiguration builds a fresh configuration from State, and
 * that configuration becomes the new baseline for both HasChanges and Cancel.
 */
using System.ComponentModel;
using System.Threading;

using Cyclone.UserInterface.Interfaces;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;

using Common.Hardware;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class SetFirmwareStateViewModel : PrimitiveViewModel, ISetFirmwareState
{
	#region Member Variables

	/// <summary>
	/// Backing value for State; Idle and Maintenance are both derived from it, so they can never
	/// both read true.
	/// </summary>
	private PrinterStatus _state;

	#endregion //Member Variables
	#region Constructor

	public SetFirmwareStateViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration? opConfiguration = null, IDragCanvas? dragCanvas = null) 
		: base(Common.Business.Operations.OperationPrimitive.SetFirmwareState, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
	{
		// An `as` cast yields null when the configuration is of another type, and State then keeps
		// its default.
		var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(Operation) as ISetFirmwareStateConfiguration : opConfiguration as ISetFirmwareStateConfiguration;
		
		if (configuration != null)
		{
			State = configuration.State;
		}
	}

	#endregion //Constructor

	#region Properties
	[DisplayName("Idle State")]
	public bool Idle
	{
		get => State == PrinterStatus.Idle;
		// A radio button setter: true selects Idle (false is ignored), and the sibling
		// Maintenance flag is raised too to keep the pair in step.
		set
		{
			if (!value) return;
			State = PrinterStatus.Idle;
			NotifyPropertyChanged();
			NotifyPropertyChanged(nameof(Maintenance));
		}
	}

	[DisplayName("Maintenance State")]
	public bool Maintenance
	{
		get => State == PrinterStatus.Maintenance;
		// Like Idle, true selects Maintenance, and Idle is re-notified so only one button reads
		// true.
		set
		{
			if (!value) return;
			State = PrinterStatus.Maintenance;
			NotifyPropertyChanged();
			NotifyPropertyChanged(nameof(Idle));
		}
	}

	public override bool HasChanges
	{
		get
		{
			bool hasChanges = false;

			var configuration = Configuration as ISetFirmwareStateConfiguration;

			// Only Idle and Maintenance are compared, so any other State value adds nothing here.
			// With no stored configuration, configuration?.State is null, so a State of Idle or
			// Maintenance counts as a change.
			if ((_state == PrinterStatus.Idle) && (configuration?.State != PrinterStatus.Idle)) { hasChanges = true; } 
			else if ((_state == PrinterStatus.Maintenance) && (configuration?.State != PrinterStatus.Maintenance)) { hasChanges = true; }

			return base.HasChanges || hasChanges;
		}
	}

	public PrinterStatus State
	{
		get => _state;
		set
		{
			if (_state == value) return;
			_state = value;
			// Raises only State; the radio flags are notified by their own setters or by Cancel.
			NotifyPropertyChanged();
		}
	}
	#endregion //Properties

	#region Methods

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		// The new configuration replaces Configuration, so later HasChanges and Cancel calls
		// compare against these values.
		Configuration = OperationConfigurationFactory.CreateSetFirmwareStateConfiguration(Alias, id, nextId, State);
		return Configuration;
	}

	public override void Cancel()
	{
		// When nothing has changed, nothing is reset and base.Cancel is not called.
		if (HasChanges)
		{
			base.Cancel();
			var configuration = Configuration as ISetFirmwareStateConfiguration;
		
			if (configuration != null)
			{
				State = configuration.State;
				// The State setter notifies only State, so both radio flags are raised here for
				// the view to refresh.
				NotifyPropertyChanged(nameof(Idle));
				NotifyPropertyChanged(nameof(Maintenance));
			}
		}
	}
	
	#endregion //Methods
}
