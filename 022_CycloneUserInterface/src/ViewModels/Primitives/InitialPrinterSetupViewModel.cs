/*
 * Edits the stage the initial printer setup wizard is at, and exposes that stage both as a value
 * and as three mutually exclusive boolean flags for radio-style binding. The constructor reads the
 * stage from the supplied configuration, or from the factory's InitialPrinterSetup default when it
 * is null, and then sets the display name. Every stage change goes through NotifyStageChanged so
 * that all three flags refresh together. CreateConfiguration stores the stage in a new
 * Configuration, which HasChanges compares with and Cancel restores from.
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
  public class InitialPrinterSetupViewModel : PrimitiveViewModel, IInitialPrinterSetup
  {
    #region members

    /// <summary>
    /// Holds the current stage, and each flag getter compares against it.
    /// </summary>
    private InitialPrinterSetupWizardStage _wizardStage;

    #endregion

    #region constructor

    public InitialPrinterSetupViewModel(CancellationTokenSource tokenSource,
      IOperationConfigurationFactory operationConfigurationFactory,
      IOperationConfiguration opConfiguration,
      IDragCanvas dragCanvas = null) :
      base(OperationPrimitive.InitialPrinterSetup, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      if ((opConfiguration != null
        ? opConfiguration as IInitialPrinterSetupConfiguration
        : operationConfigurationFactory.GetConfiguration(OperationPrimitive.InitialPrinterSetup) as IInitialPrinterSetupConfiguration
        ) is IInitialPrinterSetupConfiguration configuration)
      {
        _wizardStage = configuration.WizardStage;
      }

      // Assigned last in the constructor, so it overrides any name set before it.
      Name = "Initial Printer Setup";
    }

    #endregion

    #region properties

    [DisplayName("Initial Printer Setup wizard stage")]
    public InitialPrinterSetupWizardStage WizardStage
    {
      get { return _wizardStage; }
      // The setter is private, so outside code changes the stage only through the flags.
      private set
      {
        _wizardStage = value;
        NotifyStageChanged();
      }
    }

    /// <summary>
    /// Raises notifications for all three flags, because one stage change can flip two of them.
    /// </summary>
    private void NotifyStageChanged()
    {
      NotifyPropertyChanged(nameof(Stage_1_VacuumSensorsCalibrationFailed), nameof(NotifyStageChanged));
      NotifyPropertyChanged(nameof(Stage_2_HeadFillingCalibrationFailed), nameof(NotifyStageChanged));
      NotifyPropertyChanged(nameof(Stage_3_AllSucceeded), nameof(NotifyStageChanged));
    }

    public bool Stage_1_VacuumSensorsCalibrationFailed
    {
      get => _wizardStage == InitialPrinterSetupWizardStage.VacuumSensorsCalibrationFailed;
      // Assigning true selects this stage; false, as written by an unchecked radio, is ignored, so
      // the flags act like a radio group.
      set
      {
        // Example: with the stage at HeadFillingCalibrationFailed, setting this to true moves it
        // to VacuumSensorsCalibrationFailed, and Stage_2 then reads false.
        if (!value) return;
        _wizardStage = InitialPrinterSetupWizardStage.VacuumSensorsCalibrationFailed;
        NotifyStageChanged();
      }
    }
    public bool Stage_2_HeadFillingCalibrationFailed
    {
      get => _wizardStage == InitialPrinterSetupWizardStage.HeadFillingCalibrationFailed;
      set
      {
        if (!value) return;
        _wizardStage = InitialPrinterSetupWizardStage.HeadFillingCalibrationFailed;
        NotifyStageChanged();
      }
    }
    public bool Stage_3_AllSucceeded
    {
      get => _wizardStage == InitialPrinterSetupWizardStage.AllSucceded;
      set
      {
        if (!value) return;
        _wizardStage = InitialPrinterSetupWizardStage.AllSucceded;
        NotifyStageChanged();
      }
    }

    public override bool HasChanges
    {
      get
      {
        var changes = false;
        // Without a typed Configuration the stage is not compared, and the result falls to
        // base.HasChanges.
        if (Configuration is IInitialPrinterSetupConfiguration configuration)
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
      // The revert runs even when HasChanges is false.
      base.Cancel();
      if (Configuration is IInitialPrinterSetupConfiguration configuration)
      {
        // The field is written directly, so NotifyStageChanged is called explicitly to refresh the
        // flags.
        _wizardStage = configuration.WizardStage;
        NotifyStageChanged();
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      Configuration =
        OperationConfigurationFactory.CreateInitialPrinterSetupConfiguration(Alias, id, nextId, _wizardStage);
      return Configuration;
    }

    #endregion
  }
}
