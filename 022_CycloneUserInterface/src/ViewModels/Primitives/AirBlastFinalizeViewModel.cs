/*
 * Presents the editable settings of an air blast finalize step, a single Timeout, and keeps them
 * in step with a stored configuration. The constructor seeds Timeout from the given configuration
 * or, when none is given, from the factory's default for this primitive. CreateConfiguration then
 * builds a new configuration from the current value and stores it as the baseline that HasChanges
 * compares against and Cancel restores from.
 */
using System;
using System.Threading;
using Cyclone.Models.v2.Resources;
using Cyclone.UserInterface.Factories;
using OperationConfigFactory = Common.Business.Interfaces.Factories.IOperationConfigurationFactory;
using OperationConfig = Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration;
using AirBlastFinalizeOperationConfig = Common.Business.Interfaces.Configuration.Primitives.IAirBlastFinalizeConfiguration;
using IAirBlastFinalize = Common.Business.Interfaces.Operations.IAirBlastFinalize;
using Cyclone.UserInterface.Interfaces;
using System.Windows.Controls;
using System.Windows;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
	public class AirBlastFinalizeViewModel : PrimitiveViewModel, IAirBlastFinalize
	{
		private TimeSpan _timeout;

		public AirBlastFinalizeViewModel(CancellationTokenSource tokenSource, OperationConfigFactory operationConfigurationFactory, OperationConfig opConfiguration = null) : base(OperationPrimitive.AirBlastFinalize, tokenSource, operationConfigurationFactory, opConfiguration, null)
		{
			// A configuration of another type casts to null here, which leaves Timeout at
			// TimeSpan.Zero.
			var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.AirBlastFinalize) as AirBlastFinalizeOperationConfig : opConfiguration as AirBlastFinalizeOperationConfig;
			if (configuration != null)
			{
				Timeout = configuration.Timeout;
			}
		} 

		[System.ComponentModel.DisplayName("Timeout")]
		public TimeSpan Timeout
		{
			get { return _timeout; }
			set 
			{ 
				_timeout = value;
				NotifyPropertyChanged("", "Timeout");
			}
		}

		public override OperationConfig CreateConfiguration(int id = 1, int nextId = -1)
		{
			Configuration = OperationConfigurationFactory.CreateAirBlastFinalizeConfiguration(Alias, id, nextId, Timeout);
			return Configuration;
		}

		public override bool HasChanges
		{
			get
			{
				var config = Configuration as AirBlastFinalizeOperationConfig;
				// If Configuration is null or not this type, config?.Timeout is null and the
				// lifted comparison yields true, so the step counts as changed.
				bool anyChanges = base.HasChanges ? true : Timeout != config?.Timeout;
				return anyChanges; 
			}
		}

		public override void Cancel()
		{
			if (HasChanges)
			{
				base.Cancel();
				var configuration = Configuration as AirBlastFinalizeOperationConfig;
				if(configuration != null)
				{
					Timeout = configuration.Timeout;
				}
			}
		}

	}
}
