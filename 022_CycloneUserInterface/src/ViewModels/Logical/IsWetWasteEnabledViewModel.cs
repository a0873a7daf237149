using System;
using System.Linq;

using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Logical;

namespace Cyclone.UserInterface.ViewModels.Logical
{
	/// <summary>
	/// Editor for a step that branches on whether wet waste handling is enabled; apart from the
	/// alias, index, title and prompt handled by the base, it has nothing else to set.
	/// </summary>
	public class IsWetWasteEnabledViewModel : ConditionalViewModel, IIsWetWasteEnabledViewModel
	{
		public IsWetWasteEnabledViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null) :
										  base(OperationPrimitive.IsWetWasteEnabled, new System.Threading.CancellationTokenSource(), operationConfigurationFactory, opConfiguration)
		{
			// If an existing configuration is being passed into this ViewModel then we want to initialize the class with the
			// members of that configuration
			if (opConfiguration == null)
			{
				// This is being created new -- we need to create a default configuration
				ILogicalConfiguration config = operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.IsWetWasteEnabled) as ILogicalConfiguration;

				// Only the prompt is copied from the default configuration; the title is left as
				// it was.
				if (config is IIsWetWasteEnabledConfiguration)
				{
					// The config is being passed from the control panel mode selector -- what are its values
					Prompt = (config as IIsWetWasteEnabledConfiguration).Prompt;
				}
			}
			else if (opConfiguration is IIsWetWasteEnabledConfiguration)
			{
				Prompt = (opConfiguration as IIsWetWasteEnabledConfiguration).Prompt;
			}
		}
		
		public override IOperationConfiguration CreateConfiguration(Int32 id, Int32 trueIndex, Int32 falseIndex)
		{
			// The stored prompt and title are the ones the base holds when this is called.
			Configuration = OperationConfigurationFactory.CreateIsWetWasteEnabledConfiguration(Alias, id, trueIndex, falseIndex, Title, Prompt);
			return Configuration;
		}
	}
}
