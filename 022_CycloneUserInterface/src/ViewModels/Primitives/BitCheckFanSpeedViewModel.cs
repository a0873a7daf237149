/*
 * Edits the fan speed check settings: which fans to check, a retry limit and whether a failure
 * aborts the check. Fan selection is stored once in _fansToCheck but exposed twice, as FansToCheck
 * and as the two booleans AllFansSelection and ActiveFansOnlySelection. The constructor seeds the
 * values from the given or default configuration, and CreateConfiguration stores a new
 * configuration as the baseline. HasChanges and Cancel compare against and restore from that
 * baseline.
 */
using System.Threading;
using Cyclone.Models.v2.Resources;
using Cyclone.UserInterface.Infrastructure;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Factories;
using OperationConfigFactory = Common.Business.Interfaces.Factories.IOperationConfigurationFactory;
using OperationConfig = Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration;
using BitCheckFanSpeedOperationConfig = Common.Business.Interfaces.Configuration.Primitives.IBitCheckFanSpeedConfiguration;
using IBitCheckFanSpeed = Common.Business.Interfaces.Operations.IBitCheckFanSpeed;
using Common.Business;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
	public class BitCheckFanSpeedViewModel : PrimitiveViewModel, IBitCheckFanSpeed
	{
		private FansSelectionType _fansToCheck;
		private int _maxRetries;
		private bool _abortBitIfFail;

		/// <summary>
		/// opConfiguration has no default here but may still be null, in which case the factory's
		/// default configuration is used.
		/// </summary>
		public BitCheckFanSpeedViewModel(CancellationTokenSource tokenSource, OperationConfigFactory operationConfigurationFactory, OperationConfig opConfiguration, IDragCanvas dragCanvas = null) : base(OperationPrimitive.BitCheckFanSpeed, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
		{
			var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.BitCheckFanSpeed) as BitCheckFanSpeedOperationConfig : opConfiguration as BitCheckFanSpeedOperationConfig;
			if (configuration != null)
			{
				FansToCheck = configuration.FansToCheck;
				MaxRetries = configuration.MaxRetries;
				AbortBitIfFail = configuration.AbortBitIfFail;
			}
		}

		public FansSelectionType FansToCheck
		{
			get { return _fansToCheck; }
			// The setter is private, so outside code changes the selection only through the two
			// boolean properties.
			private set 
			{ 
				_fansToCheck = value;
				NotifyPropertyChanged("", "FansToCheck");
			}
		}

		public int MaxRetries
		{
			get { return _maxRetries; }
			set
			{ 
				_maxRetries = value;
				NotifyPropertyChanged("", "MaxRetries");
			}
		}

		public bool AbortBitIfFail
		{
			get { return _abortBitIfFail; }
			set
			{ 
				_abortBitIfFail = value;
				NotifyPropertyChanged("", "AbortBitIfFail");
			}
		}

		/// <summary>
		/// Raises notices for both booleans together, since a change of selection alters the value
		/// of each; FansToCheck itself gets no notice from this path.
		/// </summary>
		void FansSelectionTypeChanged()
		{
			NotifyPropertyChanged("AllFansSelection", "FansSelectionTypeChanged");
			NotifyPropertyChanged("ActiveFansOnlySelection", "FansSelectionTypeChanged");
		}

		public bool AllFansSelection
		{
			get
			{
				return _fansToCheck == FansSelectionType.All;
			}
			// The assigned value is not read; any write, true or false, selects All.
			set
			{
				_fansToCheck = FansSelectionType.All;
				FansSelectionTypeChanged();
			}
		}

		public bool ActiveFansOnlySelection
		{
			get
			{
				return _fansToCheck == FansSelectionType.ActiveOnly;
			}
			set
			{
				_fansToCheck = FansSelectionType.ActiveOnly;
				FansSelectionTypeChanged();
			}
		} 

		public override bool HasChanges
		{
			get
			{
				var configuration = Configuration as BitCheckFanSpeedOperationConfig;
				// Its own fields count only when Configuration is of this type; otherwise the
				// result is whatever base.HasChanges returns.
				if (configuration != null)
				{
					if (configuration.FansToCheck != FansToCheck ||
						configuration.MaxRetries != MaxRetries ||
						configuration.AbortBitIfFail != AbortBitIfFail)
						return true;
				}

				return base.HasChanges;
			}
		}

		public override void Cancel()
		{
			// Runs without checking HasChanges: base.Cancel is called and the fields are restored
			// every time.
			base.Cancel();
			{
				var configuration = Configuration as BitCheckFanSpeedOperationConfig;
				if (configuration != null)
				{
					FansToCheck = configuration.FansToCheck;
					MaxRetries = configuration.MaxRetries;
					AbortBitIfFail = configuration.AbortBitIfFail;
				}
			}
		}

		public override OperationConfig CreateConfiguration(int id = 1, int nextId = -1)
		{
			Configuration = OperationConfigurationFactory.CreateBitCheckFanSpeedConfiguration(Alias, id, nextId, FansToCheck, MaxRetries, AbortBitIfFail);
			return Configuration;
		}
	}
}
