/*
 * Edits a SetHeadboardVpp operation step holding a head number, a voltage and a timeout. The
 * values come from the passed configuration or, when none is passed, from the factory's stored
 * configuration for this Operation. HasChanges compares all three with the stored
 * ISetHeadboardVppConfiguration, and Cancel copies them back. CreateConfiguration builds a new
 * configuration from them, and that configuration becomes the baseline.
 */
using System;
using System.ComponentModel;
using System.Threading;

using Cyclone.UserInterface.Interfaces;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Jaldetia.Common.Utilities.Helpers;
using static Common.Business.Operations.OperationPrimitive;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class SetHeadboardVppViewModel : PrimitiveViewModel, ISetHeadboardVpp
{
	#region Member Variables

	private int _head;
	private float _volts;
	private TimeSpan _timeout;

	#endregion //Member Variables
	#region Constructor

	public SetHeadboardVppViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration? opConfiguration = null, IDragCanvas? dragCanvas = null) 
		: base(Common.Business.Operations.OperationPrimitive.SetHeadboardVpp, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
	{
		var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(Operation) as ISetHeadboardVppConfiguration : opConfiguration as ISetHeadboardVppConfiguration;
		
		if (configuration != null)
		{
			Head = configuration.Head;
			Volts = configuration.Volts;
			Timeout = configuration.Timeout;
		}
	}

	#endregion //Constructor
	#region Properties

	public override bool HasChanges
	{
		get
		{
			var configuration = Configuration as ISetHeadboardVppConfiguration;

			// The order of the tests matters. With a null configuration, Head != null is true and
			// ends the evaluation, so the unconditional configuration.Volts is never reached.
			// Volts is compared with Equals7DigitPrecision instead of exact float equality.
			return (base.HasChanges || (Head != configuration?.Head) || (!configuration.Volts.Equals7DigitPrecision(Volts))
					|| (Timeout != configuration?.Timeout));
		}
	}

	[DisplayName("Head")]
	public int Head
	{
		get => _head;
		set
		{
			if (_head == value) return;
			_head = value;
			NotifyPropertyChanged();
		}
	}

	[DisplayName("Volts")]
	public float Volts
	{
		get => _volts;
		set
		{
			// The same Equals7DigitPrecision test suppresses the notification whenever that helper
			// reports a match, not only when the two values are exactly equal.
			if (value.Equals7DigitPrecision(_volts)) return;
			_volts = value;
			NotifyPropertyChanged();
		}
	}

	[DisplayName("Timeout")]
	public TimeSpan Timeout
	{
		get => _timeout;
		set
		{
			if (_timeout == value) return;
			_timeout = value;
			NotifyPropertyChanged();
		}
	}
	
	#endregion //Properties

	#region Methods

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		// The result replaces Configuration, so it becomes what HasChanges and Cancel compare
		// against.
		Configuration = OperationConfigurationFactory.CreateSetHeadboardVppConfiguration(Alias, id, nextId, Head, Volts, Timeout);
		return Configuration;
	}

	public override void Cancel()
	{
		// Without changes nothing is reset, and base.Cancel is not called either.
		if (HasChanges)
		{
			base.Cancel();
			var configuration = Configuration as ISetHeadboardVppConfiguration;

			if (configuration != null)
			{
				Head = configuration.Head;
				Volts = configuration.Volts;
				Timeout = configuration.Timeout;
			}			
		}
	}

	#endregion //Methods

}
