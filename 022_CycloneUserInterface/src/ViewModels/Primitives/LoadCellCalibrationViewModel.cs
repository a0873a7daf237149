/*
 * Edits the stage the load cell calibration wizard is at, and exposes that stage as one enum value
 * and as six mutually exclusive boolean flags, one per stage, for radio-style binding. The
 * constructor reads the stage from the supplied configuration, or from the factory's
 * LoadCellCalibration default when that is null, and then sets the display name. Every stage
 * change calls NotifyStageChanged so that all six flags refresh. CreateConfiguration stores the
 * current stage in a new Configuration; HasChanges compares the stage against it, and Cancel
 * copies it back.
 */
using Common.Business;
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
  public class LoadCellCalibrationViewModel : PrimitiveViewModel, ILoadCellCalibration
  {
    #region members

    /// <summary>
    /// Holds the current stage; every flag getter and the private WizardStage setter read or write
    /// only this field.
    /// </summary>
    private LoadCellCalibWizardStage _wizardStage;

    #endregion

    #region constructor

    public LoadCellCalibrationViewModel(CancellationTokenSource tokenSource,
      IOperationConfigurationFactory operationConfigurationFactory,
      IOperationConfiguration opConfiguration,
      IDragCanvas dragCanvas = null) :
      base(OperationPrimitive.LoadCellCalibration, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      if ((opConfiguration != null
        ? opConfiguration as ILoadCellCalibrationConfiguration
        : operationConfigurationFactory.GetConfiguration(OperationPrimitive.LoadCellCalibration) as ILoadCellCalibrationConfiguration
        ) is ILoadCellCalibrationConfiguration configuration)
      {
        _wizardStage = configuration.WizardStage;
      }

      // Assigned last in the constructor, so it overrides any name set before it.
      Name = "Load Cell Calibration";
    }

    #endregion

    #region properties

    [DisplayName("Load Cell Calibration wizard stage")]
    public LoadCellCalibWizardStage WizardStage
    {
      get { return _wizardStage; }
      private set
      {
        _wizardStage = value;
        NotifyStageChanged();
      }
    }

    /// <summary>
    /// A stage change can turn one flag off and another on, so all six are raised rather than only
    /// the new one.
    /// </summary>
    private void NotifyStageChanged()
    {
      NotifyPropertyChanged(nameof(Stage_1_SelectItemsBeforeRemovingFromLoadCell), nameof(NotifyStageChanged));
      NotifyPropertyChanged(nameof(Stage_2_TakeMeasurementsWhenLoadCellEmpty), nameof(NotifyStageChanged));
      NotifyPropertyChanged(nameof(Stage_3_SelectItemsBeforeFullCartridgesPlacement), nameof(NotifyStageChanged));
      NotifyPropertyChanged(nameof(Stage_4_TakeMeasurementsWhenLoadCellFull), nameof(NotifyStageChanged));
      NotifyPropertyChanged(nameof(Stage_5_Calculate), nameof(NotifyStageChanged));
      NotifyPropertyChanged(nameof(FinalizeStage), nameof(NotifyStageChanged));
    }

    public bool Stage_1_SelectItemsBeforeRemovingFromLoadCell
    {
      get => _wizardStage == LoadCellCalibWizardStage.SelectItemsBeforeRemovingFromLoadCell;
      // Assigning true selects this stage; false, as written by an unchecked radio, is ignored, so
      // the flags behave like a radio group.
      set
      {
        // Example: at TakeMeasurementsWhenLoadCellEmpty, setting this to true selects
        // SelectItemsBeforeRemovingFromLoadCell; Stage_2 then reads false, and a false written
        // back by its radio is ignored.
        if (!value) return;
        _wizardStage = LoadCellCalibWizardStage.SelectItemsBeforeRemovingFromLoadCell;
        NotifyStageChanged();
      }
    }
    public bool Stage_2_TakeMeasurementsWhenLoadCellEmpty
    {
      get => _wizardStage == LoadCellCalibWizardStage.TakeMeasurementsWhenLoadCellEmpty;
      set
      {
        if (!value) return;
        _wizardStage = LoadCellCalibWizardStage.TakeMeasurementsWhenLoadCellEmpty;
        NotifyStageChanged();
      }
    }
    public bool Stage_3_SelectItemsBeforeFullCartridgesPlacement
    {
      get => _wizardStage == LoadCellCalibWizardStage.SelectItemsBeforeFullCartridgesPlacement;
      set
      {
        if (!value) return;
        _wizardStage = LoadCellCalibWizardStage.SelectItemsBeforeFullCartridgesPlacement;
        NotifyStageChanged();
      }
    }
    public bool Stage_4_TakeMeasurementsWhenLoadCellFull
    {
      get => _wizardStage == LoadCellCalibWizardStage.TakeMeasurementsWhenLoadCellFull;
      set
      {
        if (!value) return;
        _wizardStage = LoadCellCalibWizardStage.TakeMeasurementsWhenLoadCellFull;
        NotifyStageChanged();
      }
    }
    public bool Stage_5_Calculate
    {
      get => _wizardStage == LoadCellCalibWizardStage.Calculate;
      set
      {
        if (!value) return;
        _wizardStage = LoadCellCalibWizardStage.Calculate;
        NotifyStageChanged();
      }
    }

    /// <summary>
    /// Named without a stage number but behaves like the others, selecting Finalizing.
    /// </summary>
    public bool FinalizeStage
    {
      get => _wizardStage == LoadCellCalibWizardStage.Finalizing;
      set
      {
        if (!value) return;
        _wizardStage = LoadCellCalibWizardStage.Finalizing;
        NotifyStageChanged();
      }
    }

    public override bool HasChanges
    {
      get
      {
        var changes = false;
        // When Configuration is null or of another type, the stage is not compared and only
        // base.HasChanges decides.
        if (Configuration is ILoadCellCalibrationConfiguration configuration)
        {
          if (_wizardStage != configuration.WizardStage)
            changes = true;
        }

        return changes || base.HasChanges;
      }
    }

    #endregion

    #region methods

    public override void Cancel()
    {
      // Runs on every call, without first checking HasChanges.
      base.Cancel();
      if (Configuration is ILoadCellCalibrationConfiguration configuration)
      {
        // The field is set directly, so the flags are refreshed by the explicit NotifyStageChanged
        // below.
        _wizardStage = configuration.WizardStage;
        NotifyStageChanged();
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // The current stage is saved as it is, and the result becomes the baseline for HasChanges
      // and Cancel.
      Configuration =
        OperationConfigurationFactory.CreateLoadCellCalibrationConfiguration(Alias, id, nextId, _wizardStage);
      return Configuration;
    }

    #endregion
  }
}
