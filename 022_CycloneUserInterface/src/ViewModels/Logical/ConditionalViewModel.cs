/*
 * Shared base for operations that carry a title and a prompt, each of whose setters raises a
 * change notification. The constructor fills both from the passed configuration or the factory's
 * Conditional default. Subclasses supply CreateConfiguration, which receives the step's id and the
 * ids of the two operations to go to next.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Logical;

public abstract class ConditionalViewModel : LogicalViewModel, IConditionalViewModel
{
    protected readonly CancellationTokenSource TokenSource;

    private string _prompt;
    private string _title;

    protected ConditionalViewModel(OperationPrimitive primitive, CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null) : base(primitive, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
        // The factory lookup always uses the Conditional primitive, whatever primitive the
        // subclass passed. A configuration that is not an IConditionalConfiguration leaves both
        // values null.
        var configuration = opConfiguration == null
                    ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.Conditional) as IConditionalConfiguration
                    : opConfiguration as IConditionalConfiguration;
        if (configuration != null)
        {
            Title = configuration.Title;
            Prompt = configuration.Prompt;
        }

        // Kept as given. CheckMachineRestrictionsViewModel passes a new source of its own.
        TokenSource = tokenSource;
    }

    public string Prompt
    {
        get => _prompt;
        set
        {
            _prompt = value;
            NotifyPropertyChanged("", nameof(Prompt));
        }
    }
    public string Title
    {
        get => _title;
        set
        {
            _title = value;
            NotifyPropertyChanged("", nameof(Title));
        }
    }

    public abstract IOperationConfiguration CreateConfiguration(int id, int okOperationId, int notOkOperationId);

}
