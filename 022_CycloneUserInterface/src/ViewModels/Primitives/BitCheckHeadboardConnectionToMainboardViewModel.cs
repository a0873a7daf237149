/*
 * Edits the settings of the headboard-to-mainboard connection check: how many RW cycles to run and
 * how many failures are tolerated. The constructor seeds values from the given or default
 * configuration, and CreateConfiguration builds and stores a new configuration. HasChanges and
 * Cancel compare against and restore from that stored object. It also implements IAsyncPrimitive,
 * whose Timeout is kept apart from the configuration.
 */
using System;
using System.Threading;
using Cyclone.Models.v2.Resources;
using Cyclone.UserInterface.Infrastructure;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Factories;
using OperationConfigFactory = Common.Business.Interfaces.Factories.IOperationConfigurationFactory;
using OperationConfig = Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration;
using BitConnectionToMainboardOperationConfig = Common.Business.Interfaces.Configuration.Primitives.IBitCheckHeadboardConnectionToMainboardConfiguration;
using IBitCheckHeadboardConnectionToMainboard = Common.Business.Interfaces.Operations.IBitCheckHeadboardConnectionToMainboard;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
	public class BitCheckHeadboardConnectionToMainboardViewModel : PrimitiveViewModel, IBitCheckHeadboardConnectionToMainboard, Common.Business.Interfaces.Operations.IAsyncPrimitive
	{
		private int _numberOfRWCycles;
		private int _maxNumberOfAcceptableFailures;

		public BitCheckHeadboardConnectionToMainboardViewModel(CancellationTokenSource tokenSource, OperationConfigFactory operationConfigurationFactory, OperationConfig opConfiguration, IDragCanvas dragCanvas = null) : base(OperationPrimitive.BitCheckHeadboardConnectionToMainboard, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
		{
			var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.BitCheckHeadboardConnectionToMainboard) as BitConnectionToMainboardOperationConfig : opConfiguration as BitConnectionToMainboardOperationConfig;
			if (configuration != null)
			{
				NumberOfRWCycles = configuration.NumberOfRWCycles;
				MaxNumberOfAcceptableFailures = configuration.MaxNumberOfAcceptableFailures;
			}
		}

		/// <summary>
		/// This explicit interface implementation is reachable only through an IAsyncPrimitive
		/// reference. It is not seeded, saved by CreateConfiguration, compared in HasChanges or
		/// restored by Cancel, so it starts at TimeSpan.Zero.
		/// </summary>
		TimeSpan Common.Business.Interfaces.Operations.IAsyncPrimitive.Timeout { get;set; }

		public int NumberOfRWCycles
		{
			get { return _numberOfRWCycles; }
			set
			{ 
				_numberOfRWCycles = value;
				NotifyPropertyChanged("", "NumberOfRWCycles");
			}
		}

		public int MaxNumberOfAcceptableFailures
		{
			get { return _maxNumberOfAcceptableFailures; }
			set
			{ 
				_maxNumberOfAcceptableFailures = value;
				NotifyPropertyChanged("", "MaxNumberOfAcceptableFailures");
			}
		}

		public override bool HasChanges
        {
            get
            {
				var configuration = Configuration as BitConnectionToMainboardOperationConfig;
				// The two fields count only when Configuration is of this type; a null or foreign
				// Configuration leaves the answer to base.HasChanges.
				if (configuration != null)
				{
					if (configuration.NumberOfRWCycles != NumberOfRWCycles)
						return true;
					if (configuration.MaxNumberOfAcceptableFailures != MaxNumberOfAcceptableFailures)
						return true;
				}

				return base.HasChanges;
            }
        }

		public override void Cancel()
		{
			// Always runs, whether or not anything changed; the setters notify on every write, so
			// restoring raises both notices each time.
			base.Cancel();
			{
				var configuration = Configuration as BitConnectionToMainboardOperationConfig;
				if (configuration != null)
				{
					NumberOfRWCycles = configuration.NumberOfRWCycles;
					MaxNumberOfAcceptableFailures = configuration.MaxNumberOfAcceptableFailures;
				}
			}
		}

		public override OperationConfig CreateConfiguration(int id = 1, int nextId = -1)
		{
			// The result replaces Configuration and becomes the baseline for later HasChanges and
			// Cancel calls.
			Configuration = OperationConfigurationFactory.CreateBitCheckHeadboardConnectionToMainboardConfiguration(Alias, id, nextId, NumberOfRWCycles, MaxNumberOfAcceptableFailures);
			return Configuration;
		}
	}
}
