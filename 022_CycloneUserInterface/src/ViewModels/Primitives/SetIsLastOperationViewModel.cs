/*
 * Edits a SetIsLastOperation step, a single flag for whether this is the last operation. The flag
 * is loaded from the passed configuration or the factory's stored one. HasChanges compares it,
 * Cancel restores it, and CreateConfiguration writes it into a new configuration that then becomes
 * the baseline for the other two.
 */
using System.ComponentModel;
using System.Threading;

using Cyclone.UserInterface.Interfaces;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using static Common.Business.Operations.OperationPrimitive;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class SetIsLastOperationViewModel : PrimitiveViewModel, ISetIsLastOperation
{
	#region Member Variables

	private bool _lastOperation;

	#endregion //Member Variables
	#region Constructor

	public SetIsLastOperationViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas? dragCanvas = null)
		: base(Common.Business.Operations.OperationPrimitive.SetIsLastOperation, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas )
	{
		var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(Operation) as ISetIsLastOperationConfiguration : opConfiguration as ISetIsLastOperationConfiguration;
		
		if (configuration != null)
		{
			IsLastOperation = configuration.IsLastOperation;
		}
	}

	#endregion //Constructor
	#region Properties
	[DisplayName("true if last operation")]
	public bool IsLastOperation
	{
		get => _lastOperation;
		set
		{
			// No equality guard, so every assignment notifies, including the restore in Cancel.
			_lastOperation = value;
			NotifyPropertyChanged();
		}
	}

	public override bool HasChanges
	{
		get
		{
			bool hasChanges = false;

			var configuration = Configuration as ISetIsLastOperationConfiguration;

			// With no stored ISetIsLastOperationConfiguration, the flag is never counted as
			// changed and only base.HasChanges decides the result.
			if (configuration != null)
			{
				if(_lastOperation != configuration.IsLastOperation) hasChanges = true;
			}

			return base.HasChanges || hasChanges;
		}
	}

	#endregion //Properties
	#region Methods

	public override void Cancel()
	{
		// Runs unconditionally, with no HasChanges check first.
		base.Cancel();
		var configuration = Configuration as ISetIsLastOperationConfiguration;

		if (configuration != null)
		{
			IsLastOperation = configuration.IsLastOperation;
		}
	}

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		// Reads the field directly, which holds the same value that IsLastOperation returns.
		Configuration = OperationConfigurationFactory.CreateSetIsLastOperationConfiguration(Alias, id, nextId, _lastOperation);
		return Configuration;
	}
	#endregion //Methods
}
