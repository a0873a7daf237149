/*
 * View model for a channel-selection operation: it exposes an editable prompt, a single-selection
 * flag and a timeout, seeded from a given configuration or the factory's logical default.
 * HasChanges compares these fields with the current Configuration, and Cancel copies them back
 * from it. CreateConfiguration builds a new configuration from them and stores it as
 * Configuration, so afterwards these fields no longer count as changes.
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

public class SelectChannelsViewModel : LogicalViewModel, ISelectChannelsViewModel
{
    private string _prompt;
    private bool _selectSingle;
    private TimeSpan _timeout;

    public SelectChannelsViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
        IDragCanvas dragCanvas = null) : base(OperationPrimitive.SelectChannels, operationConfigurationFactory, opConfiguration,
        dragCanvas)
    {
        // Default prompt; it is kept only when no ISelectChannelsConfiguration is found, in which
        // case SelectSingle stays false and Timeout stays zero.
        Prompt = "Select Channels";

        // A passed configuration of another type yields null here rather than falling back to the
        // factory default.
        var opConfig = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.SelectChannels) as ISelectChannelsConfiguration : opConfiguration as ISelectChannelsConfiguration;
        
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
            // Unlike Prompt and SelectSingle, an unchanged Timeout raises no notification.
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

            // Without a channel configuration only the base class decides; otherwise any one of
            // the three fields differing counts as a change.
            if (Configuration is ISelectChannelsConfiguration opConfig)
            {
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
        // Base state is reset first, then the three fields are restored from the saved
        // configuration.
        base.Cancel();

        var opConfig = Configuration as ISelectChannelsConfiguration;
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
        // Passes the current Alias and Timeout together with the ids given by the caller.
        Configuration = OperationConfigurationFactory.CreateSelectChannelsConfiguration(_prompt, _selectSingle, Alias, Timeout, id, nextOperationId);

        return Configuration;
    }

    #endregion IOperationViewModel
}
