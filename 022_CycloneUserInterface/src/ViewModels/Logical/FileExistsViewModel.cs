/*
 * View model for a conditional FileExists operation that edits whether to look on a USB drive and
 * which file path to check, along with the inherited title and prompt. It loads these values from
 * a file-exists configuration and compares them with the stored Configuration to report
 * HasChanges. Cancel restores them, and CreateConfiguration writes them into a new configuration
 * through the factory.
 */
using System.IO;
using System.Threading;
using Common.Business;
using System.ComponentModel;
using Common.Business.Interfaces.Configuration.Cartridge.Payloads;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Managers;
using Common.Hardware.LVDM.Operations;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.ViewModels.Logical;    

public class FileExistsViewModel : ConditionalViewModel, IFileExists
{
    public FileExistsViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null) 
        : base(OperationPrimitive.FileExists, new CancellationTokenSource(), operationConfigurationFactory, opConfiguration)
    {
        // A supplied configuration takes priority over the factory default. If the chosen one is
        // not a file-exists configuration, the cast yields null and the fields keep their
        // defaults, false and null.
        var ifeConfiguration = opConfiguration is null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.FileExists) as IFileExistsConfiguration : opConfiguration as IFileExistsConfiguration;

        if (ifeConfiguration != null)
        {
            Prompt = ifeConfiguration.Prompt;
            Title = ifeConfiguration.Title;
            // Backing fields are written directly, so no property-change notification is raised
            // for these two during construction.
            _onUsbDrive = ifeConfiguration.OnUsbDrive;
            _filePath = ifeConfiguration.FilePath;
        }
    }

    private bool _onUsbDrive;
    [DisplayName("On USB Drive")]  
    public bool OnUsbDrive
    {
        get => _onUsbDrive;
        set
        {
            _onUsbDrive = value;
            NotifyPropertyChanged();
        }
    }

    private string _filePath;
    [DisplayName("File Path")]  
    public string FilePath
    {
        get => _filePath;
        set
        {
            _filePath = value;
            NotifyPropertyChanged();
        }
    }


    [DisplayName("Input Path")]  
    public string InputPath { get; set; }

    public override bool HasChanges
    {
        get
        {
            var dirty = false;

            if (Configuration is IFileExistsConfiguration ifeConfiguration)
            {
                if (Prompt != ifeConfiguration.Prompt)
                    dirty = true;

                if (!dirty && Title != ifeConfiguration.Title)
                    dirty = true;
            }   

            // When Configuration is not a file-exists configuration, both null-conditional reads
            // yield null. A bool compared with a null bool? is always unequal, so HasChanges is
            // then always true.
            return base.HasChanges ||
                   dirty ||
                   FilePath != (Configuration as IFileExistsConfiguration)?.FilePath || 
                   OnUsbDrive != (Configuration as IFileExistsConfiguration)?.OnUsbDrive;
        }
    }

    public override void Cancel()
    {
        // The base is restored first. The four file-exists values are then set through their
        // properties so that bound views are notified.
        base.Cancel();
        
        if (Configuration is IFileExistsConfiguration ifeConfiguration)
        {
            Prompt = ifeConfiguration.Prompt;
            Title = ifeConfiguration.Title;
            FilePath = ifeConfiguration.FilePath;
            OnUsbDrive = ifeConfiguration.OnUsbDrive;
        }
    }

    public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex)
    {
        // The new configuration becomes Configuration, so later HasChanges checks compare against
        // these just-saved values.
        Configuration = OperationConfigurationFactory.CreateFileExistsConfiguration(OnUsbDrive, FilePath, Alias, id,
            trueIndex, falseIndex, Title, Prompt);
        return Configuration;
    }
}
