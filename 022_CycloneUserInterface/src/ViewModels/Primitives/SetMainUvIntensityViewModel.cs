/*
 * Edits a SetMainUvIntensity step holding one integer Intensity. The value is loaded from the
 * passed configuration or, when none is passed, from the factory's stored one. HasChanges compares
 * it with the stored ISetMainUvIntensityConfiguration, and Cancel copies it back when there are
 * changes. CreateConfiguration builds a new configuration from it, and that configuration replaces
 * the baseline.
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

public class SetMainUvIntensityViewModel : PrimitiveViewModel, ISetMainUvIntensity
{
	#region Constructor

	public SetMainUvIntensityViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration? opConfiguration = null, IDragCanvas? dragCanvas = null) 
		: base(Common.Business.Operations.OperationPrimitive.SetMainUvIntensity, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
	{
		// A configuration of another type casts to null, and Intensity stays 0.
		var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(Operation) as ISetMainUvIntensityConfiguration : opConfiguration as ISetMainUvIntensityConfiguration;

		if (configuration != null)
		{
			Intensity = configuration.Intensity;
		}
	}

	public override bool HasChanges
	{
		get
		{
			var configuration = Configuration as ISetMainUvIntensityConfiguration;

			// Intensity is compared with a nullable value, so a missing stored configuration
			// counts as a change.
			return base.HasChanges || (Intensity != configuration?.Intensity);
		}
	}

	#endregion //Constructor
	#region Properties
	
	private int _intensity;

	[DisplayName("Intensity")]
	public int Intensity
	{
		get => _intensity;
		set
		{
			// Notifies on every assignment, even when the value is unchanged.
			_intensity = value;
			NotifyPropertyChanged();
		}
	}
	
	#endregion //Properties

	#region Methods

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		Configuration = OperationConfigurationFactory.CreateSetMainUvIntensityConfiguration(Alias, id, nextId, Intensity);
		return Configuration;
	}

	public override void Cancel()
	{
		if (HasChanges)
		{
			// Only reached when something differs; otherwise the step is left untouched.
			base.Cancel();
			var configuration = Configuration as ISetMainUvIntensityConfiguration;
		
			if (configuration != null)
			{
				Intensity = configuration.Intensity;
			}
		}
	}

	#endregion //Methods
}
