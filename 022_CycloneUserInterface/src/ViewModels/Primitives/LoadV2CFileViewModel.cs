/*
 * Edits where the LoadV2CFile operation primitive reads its V2C file from, as a folder path and a
 * flag for loading from USB. The constructor reads both from the supplied configuration, or from
 * the factory's LoadV2CFile default when that is null. CreateConfiguration saves both into a new
 * Configuration, which HasChanges compares against and Cancel restores from.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class LoadV2CFileViewModel : PrimitiveViewModel, ILoadV2CFile
  {
    #region members
    /// <summary>
    /// Cleared to null whenever LoadFromUsb is set to false.
    /// </summary>
    private string _folderPath;
    private bool _loadFromUsb;
    #endregion

    #region constructor

    public LoadV2CFileViewModel(CancellationTokenSource tokenSource,
      IOperationConfigurationFactory operationConfigurationFactory,
      IOperationConfiguration opConfiguration,
      IDragCanvas dragCanvas = null) :
      base(OperationPrimitive.LoadV2CFile, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      if ((opConfiguration != null
        ? opConfiguration as ILoadV2CFileConfiguration
        : operationConfigurationFactory.GetConfiguration(OperationPrimitive.LoadV2CFile) as ILoadV2CFileConfiguration
        ) is ILoadV2CFileConfiguration configuration)
      {
        _folderPath = configuration.FolderPath;
        _loadFromUsb = configuration.LoadFromUsb;
      }
    }
    #endregion

    #region properties

    [DisplayName("V2C Folder Path")]
    public string FolderPath
    {
      get
      {
        return _folderPath;
      }
      set
      {
        // There is no equality check, so every assignment raises a notification.
        _folderPath = value;
        NotifyPropertyChanged(string.Empty, nameof(FolderPath));
      }
    }

    [DisplayName("Load from USB")]
    public bool LoadFromUsb
    {
      get
      {
        return _loadFromUsb;
      }
      set
      {
        _loadFromUsb = value;
        // Goes through FolderPath, so its notification fires too. Example: switching from true to
        // false clears the path, and HasChanges then reports true from both comparisons if the
        // stored path was not null.
        if(!value) FolderPath = null;
        NotifyPropertyChanged(string.Empty, nameof(LoadFromUsb));
      }
    }

    /// <summary>
    /// A plain auto-property with no notification; HasChanges and CreateConfiguration do not use
    /// it.
    /// </summary>
    [DisplayName("Input Path")]
    public string InputPath { get; set; }

    public override bool HasChanges
    {
      get
      {
        var changes = false;
        // Compared through the properties; a null or differently typed Configuration counts as
        // changed.
        if (Configuration is ILoadV2CFileConfiguration configuration)
        {
          if (FolderPath != configuration.FolderPath)
            changes = true;
          if (LoadFromUsb != configuration.LoadFromUsb)
            changes = true;
        }
        else
          changes = true;

        return changes || base.HasChanges;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Reverts through the properties, so both settings raise notifications. LoadFromUsb is
    /// restored first, so the path that its setter clears is then replaced by the stored one.
    /// </summary>
    public override void Cancel()
    {
      base.Cancel();
      if (Configuration is ILoadV2CFileConfiguration configuration)
      {
        LoadFromUsb = configuration.LoadFromUsb;
        FolderPath = configuration.FolderPath;
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // Only FolderPath and LoadFromUsb are saved, along with the alias and ids.
      Configuration =
        OperationConfigurationFactory.CreateLoadV2CFileConfiguration(Alias, id, nextId, FolderPath, LoadFromUsb);
      return Configuration;
    }

    #endregion
  }
}
