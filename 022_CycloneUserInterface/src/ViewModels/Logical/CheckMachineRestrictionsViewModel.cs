/*
 * Edits one machine-restrictions check. It keeps a prompt, a title and a Restrictions value taken
 * from a stored configuration, and reports HasChanges by comparing them back to Configuration.
 * Cancel restores them, and CreateConfiguration builds a fresh configuration from them. The source
 * is the passed configuration or, when none is passed, the factory's one for this primitive.
 * CreateConfiguration replaces Configuration, so later change checks and Cancel compare against
 * the newly built one.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Logical;

public class CheckMachineRestrictionsViewModel : ConditionalViewModel, ICheckMachineRestrictions
{
    private Restrictions _restrictions;

    public CheckMachineRestrictionsViewModel(IOperationConfigurationFactory operationConfigurationFactory,
        IOperationConfiguration opConfiguration = null) :
        base(OperationPrimitive.CheckMachineRestrictions, new CancellationTokenSource(), operationConfigurationFactory, opConfiguration)
    {
        // A passed configuration of another type casts to null. The constructor then stops,
        // keeping the Title and Prompt set by ConditionalViewModel and leaving Restrictions unset.
        var configuration = opConfiguration == null
            ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CheckMachineRestrictions) as
                ICheckMachineRestrictionsConfiguration
            : opConfiguration as ICheckMachineRestrictionsConfiguration;
        if (configuration == null) return;
        
        Prompt = configuration.Prompt;
        Title = configuration.Title;
        // Written straight to the field, so no change notification is raised during construction.
        _restrictions = configuration.Restrictions;
    }

    [DisplayName("Restrictions")]
    public Restrictions Restrictions
    {
        get => _restrictions;
        set
        {
            _restrictions = value;
            NotifyPropertyChanged("", nameof(Restrictions));
        }
    }

    public override bool HasChanges
    {
        get
        {
            var changes = false;
            var configuration = Configuration as ICheckMachineRestrictionsConfiguration;
            if (configuration != null)
            {
                if (Prompt != configuration.Prompt) changes = true;
                if (!changes && Title != configuration.Title) changes = true;
            }

            // With no matching Configuration the comparison is against null, so any set
            // Restrictions counts as a change.
            return base.HasChanges || changes || Restrictions != configuration?.Restrictions;
        }
    }

    public override void Cancel()
    {
        // Base state is restored first. The three values then go through their setters so each one
        // raises a change notification.
        base.Cancel();
        var configuration = Configuration as ICheckMachineRestrictionsConfiguration;
        if (configuration != null)
        {
            Prompt = configuration.Prompt;
            Title = configuration.Title;
            Restrictions = configuration.Restrictions;
        }
    }

    public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex)
    {
        Configuration = OperationConfigurationFactory.CreateCheckMachineRestrictionsConfiguration(Restrictions, Alias, id, trueIndex, falseIndex, Title, Prompt);
        return Configuration;
    }
}
