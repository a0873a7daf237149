using System.Threading;

using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Primitives;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using static Common.Business.Operations.OperationPrimitive;

namespace Cyclone.UserInterface.ViewModels.Primitives;

/// <summary>
/// Print-start step whose only value is SequenceName, and that value is compared for changes.
/// </summary>
public class StartMrwPrintViewModel : PrimitiveViewModel, IStartMrwPrint, IRunPrintJob, IRunPrintJobViewModel
{
	#region Constructor

	public StartMrwPrintViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas? dragCanvas = null) 
		: base(Common.Business.Operations.OperationPrimitive.StartMrwPrint, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
	{
		// The saved name is the baseline HasChanges compares against.
		SequenceName = (opConfiguration as IStartMrwPrintConfiguration)?.SequenceName;
	}
	
	/// <summary>
	/// True when SequenceName differs from the one in the stored IStartMrwPrintConfiguration.
	/// </summary>
	public override bool HasChanges
	{
		get
		{
			bool hasChanges = false;
			
			var configuration = Configuration as IStartMrwPrintConfiguration;
			
			if (configuration != null)
			{
				hasChanges = configuration.SequenceName != SequenceName;
			}

			return base.HasChanges || hasChanges;
		}
	}

	#endregion //Constructor

	#region Methods

	public override void Cancel()
	{
		base.Cancel();
	}

	public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
	{
		// SequenceName is passed as is and may still be null if it was never set.
		Configuration = OperationConfigurationFactory.CreateStartMrwPrintConfiguration(Alias, id, nextId, SequenceName);
		return Configuration;
	}
	public string SequenceName { get; set; }

	#endregion //Methods
}
