/*
 * Edits a SetHeadboardWaveform operation step made of a head number, a pulse count and seven
 * integer timing fields whose names end in TenNs. The constructor loads all nine values from the
 * passed configuration or, if none is passed, from the factory's stored one. HasChanges compares
 * each value with the stored ISetHeadboardWaveformConfiguration, and Cancel copies them back.
 * CreateConfiguration passes them in a fixed order to the factory and keeps the result as the new
 * baseline. These setters have no equality guard, so every assignment raises a change notification
 * even when the value is unchanged.
 */
using System.Threading;

using Cyclone.UserInterface.Interfaces;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;

using static Common.Business.Operations.OperationPrimitive;

namespace Cyclone.UserInterface.ViewModels.Primitives;

public class SetHeadboardWaveformViewModel : PrimitiveViewModel, ISetHeadboardWaveform
{
	#region Member Variables

	private int _head;
	private int _numPulses;
	private int _fall1TenNs;
	private int _dwell1TenNs;
	private int _delay1TenNs;
	private int _width2TenNs;
	private int _mn2TenNs;
	private int _hin2TenNs;
	private int _statesDelayTenNs;

	#endregion //Member Variables
	#region Constructor

	public SetHeadboardWaveformViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration? opConfiguration = null, IDragCanvas? dragCanvas = null) 
		: base(Common.Business.Operations.OperationPrimitive.SetHeadboardWaveform, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
	{
		// If the configuration is not an ISetHeadboardWaveformConfiguration, the cast gives null
		// and every field keeps its default of 0.
		var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(Operation) as ISetHeadboardWaveformConfiguration : opConfiguration as ISetHeadboardWaveformConfiguration;
		
		if (configuration != null)
		{
			Head = configuration.Head;
			NumPulses = configuration.NumPulses;
			Fall1TenNs = configuration.Fall1TenNs;
			Dwell1TenNs = configuration.Dwell1TenNs;
			Delay1TenNs = configuration.Delay1TenNs;
			Width2TenNs = configuration.Width2TenNs;
			Mn2TenNs = configuration.Mn2TenNs;
			Hin2TenNs = configuration.Hin2TenNs;
			StatesDelayTenNs = configuration.StatesDelayTenNs;
		}
	}

	public override bool HasChanges
	{
		get
		{
			var configuration = Configuration as ISetHeadboardWaveformConfiguration;

			// Each field is compared against a nullable value, so a null configuration makes the
			// Head comparison true. Any single differing field is enough; for example, NumPulses 3
			// against a stored 4 counts as a change.
			return (base.HasChanges || (Head != configuration?.Head) 
					|| (NumPulses != configuration?.NumPulses)
					|| (Fall1TenNs != configuration?.Fall1TenNs)
					|| (Dwell1TenNs != configuration?.Dwell1TenNs)
					|| (Delay1TenNs != configuration?.Delay1TenNs)
					|| (Width2TenNs != configuration?.Width2TenNs)
					|| (Mn2TenNs != configuration?.Mn2TenNs)
					|| (Hin2TenNs != configuration?.Hin2TenNs)
					|| (StatesDelayTenNs != configuration?.StatesDelayTenNs));
		}
	}

	#endregion //Constructor
	#region Properties

	[System.ComponentModel.DisplayName("Head")]
	public int Head
	{
		get => _head;
		set
		{
			// No equality check here: assigning the same value still notifies.
			_head = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("Number of Pulses")]
	public int NumPulses 
	{
		get => _numPulses;
		set
		{
			_numPulses = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("Fall1TenNs")]
	public int Fall1TenNs 
	{
		get => _fall1TenNs;
		set
		{
			_fall1TenNs = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("Dwell1TenNs")]
	public int Dwell1TenNs 
	{
		get => _dwell1TenNs;
		set
		{
			_dwell1TenNs = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("Delay1TenNs")]
	public int Delay1TenNs 
	{
		get => _delay1TenNs;
		set
		{
			_delay1TenNs = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("Width2TenNs")]
	public int Width2TenNs 
	{
		get => _width2TenNs;
		set
		{
			_width2TenNs = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("Mn2TenNs")]
	public int Mn2TenNs 
	{
		get => _mn2TenNs;
		set
		{
			_mn2TenNs = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("Hin2TenNs")]
	public int Hin2TenNs 
	{
		get => _hin2TenNs;
		set
		{
			_hin2TenNs = value;
			NotifyPropertyChanged();
		}
	}

	[System.ComponentModel.DisplayName("StatesDelayTenNs")]
	public int StatesDelayTenNs 
	{
		get => _statesDelayTenNs;
		set
		{
			_statesDelayTenNs = value;
			NotifyPropertyChanged();
		}
	}

	#endregion //Properties

	#region Methods

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		// The argument order must match the factory method's parameter list. Swapping two of these
		// int values would still compile but would store them in the wrong fields.
		Configuration = OperationConfigurationFactory.CreateSetHeadboardWaveformConfiguration(Alias, id, nextId, Head, NumPulses, Fall1TenNs, Dwell1TenNs, Delay1TenNs, Width2TenNs, Mn2TenNs, Hin2TenNs, StatesDelayTenNs);
		return Configuration;
	}

	public override void Cancel()
	{
		// A step with no changes is left as it is, and base.Cancel is not called.
		if (HasChanges)
		{
			base.Cancel();

			var configuration = Configuration as ISetHeadboardWaveformConfiguration;

			if (configuration != null)
			{
				// Restores the values in the same order as the constructor, and each assignment
				// raises its own notification.
				Head = configuration.Head;
				NumPulses = configuration.NumPulses;
				Fall1TenNs = configuration.Fall1TenNs;
				Dwell1TenNs = configuration.Dwell1TenNs;
				Delay1TenNs = configuration.Delay1TenNs;
				Width2TenNs = configuration.Width2TenNs;
				Mn2TenNs = configuration.Mn2TenNs;
				Hin2TenNs = configuration.Hin2TenNs;
				StatesDelayTenNs = configuration.StatesDelayTenNs;
			}			
		}
	}
	#endregion //Methods
}
