/*
 * View model for a printhead-selection operation, built the same way as the channel one: a prompt,
 * a single-selection flag and a timeout, loaded from a given configuration or the factory's
 * SelectPrintheads default. It implements ISelectChannelsViewModel but reads and writes
 * ISelectPrintheadsConfiguration, so HasChanges and Cancel compare and restore against that type.
 * CreateConfiguration replaces Configuration with one built from the current fields.
 */
using System;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Services;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Resources;

namespace Cyclone.UserInterface.ViewModels.Logical;

public class SelectPrintheadsViewModel : LogicalViewModel, ISelectChannelsViewModel
{
    private string _prompt;
    private bool _selectSingle;
    private TimeSpan _timeout;

    public SelectPrintheadsViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
        IDragCanvas dragCanvas = null) : base(OperationPrimitive.SelectPrintheads, operationConfigurationFactory, opConfiguration,
        dragCanvas)
    {
        // Placeholder prompt that survives only when no ISelectPrintheadsConfiguration is
        // available; SelectSingle then stays false and Timeout stays TimeSpan.Zero.
        Prompt = "Select Printheads";

        // A supplied configuration is used as is; if it is not a printhead configuration, the cast
        // gives null and the defaults remain.
        var opConfig = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.SelectPrintheads) as ISelectPrintheadsConfiguration : opConfiguration as ISelectPrintheadsConfiguration;
        
        if (opConfig != null)
        {
            Prompt = opConfig.Prompt;
            SelectSingle = opConfig.SelectSingle;
            Timeout = opConfig.Timeout;
        }
    }


    public string Prompt
    {
        get { return _prompt; }
        set
        {
            _prompt = value;
            NotifyPropertyChanged(string.Empty, nameof(Prompt));
        }
    }

    public bool SelectSingle
    {
        get { return _selectSingle; }
        set
        {
            _selectSingle = value;
            NotifyPropertyChanged(string.Empty, nameof(SelectSingle));
        }
    }

    public TimeSpan Timeout
    {
        get { return _timeout; }
        set
        {
            // Equal timeouts return early, so reloading the same value in Cancel raises no
            // notification; Prompt and SelectSingle always notify.
            if (value == _timeout)
                return;
            _timeout = value;
            NotifyPropertyChanged(string.Empty, nameof(Timeout));
        }
    }

    #region IWorkspaceViewModel

    public override bool HasChanges
    {
        get
        {
            var bHasChanges = false;
           
            var opConfig = Configuration as ISelectPrintheadsConfiguration;
            if (opConfig != null)
            {
                // For example, editing the prompt and then typing the saved text back makes this
                // false again, since only current values are compared.
                if (_prompt != opConfig.Prompt ||
                    _selectSingle != opConfig.SelectSingle ||
                    _timeout != opConfig.Timeout)
                    bHasChanges = true;
            }

            return base.HasChanges || bHasChanges;
        }
    }

    public override void Cancel()
    {
        base.Cancel();

        // With no printhead configuration, only base.Cancel runs and the fields keep their edits.
        var opConfig = Configuration as ISelectPrintheadsConfiguration;
        if (opConfig != null)
        {
            Prompt = opConfig.Prompt;
            SelectSingle = opConfig.SelectSingle;
            Timeout = opConfig.Timeout;
        }
    }

    #endregion IWorkspaceViewModel

    #region IOperationViewModel

    public IOperationConfiguration CreateConfiguration(int id, int nextOperationId)
    {
        Configuration = OperationConfigurationFactory.CreateSelectPrintheadsConfiguration(_prompt, _selectSingle, Alias, Timeout, id, nextOperationId);

        return Configuration;
    }

    #endregion IOperationViewModel
}
