/*
 * Edits a HOWMain operation step: which of eight HOW stages to run, and whether the step must get
 * data. Eight boolean flags form a radio group over one stage field and set MustGetData by stage,
 * and NotifyStageChanged refreshes all eight after any pick. The constructor and Cancel take the
 * stage from a configuration, and HasChanges compares it with Configuration. CreateConfiguration
 * builds a new configuration from the stage plus Write, SourceSequencePrimitive, WriteType,
 * ReadType and MustGetData, then stores it as Configuration and returns it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.DataAccess.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Primitives;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class HowMainViewModel : PrimitiveViewModel, IHowMainViewModel, IHowMain
  {
    /// <summary>
    /// Shared by HowStage and the eight flags; CreateConfiguration and HasChanges read it directly.
    /// </summary>
    private HowStage _selectedHowStage;

    public HowMainViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, 
      IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
      : base(OperationPrimitive.HOWMain, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      // Uses the passed configuration, else the factory's stored HOWMain one; a configuration of
      // another type leaves the stage at its default.
      var op = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.HOWMain)) as IHowMainConfiguration;
      if (op != null)
      {
        HowStage = op.HowStage;
      }
    }
    #region Overrides of Operation
    public override bool HasChanges
    {
      get
      {
        var changes = false;
        var op = Configuration as IHowMainConfiguration;
        if (op != null)
        {
          // Only the stage is compared in this override; MustGetData is not part of the comparison
          // here.
          changes = _selectedHowStage != op.HowStage;
        }
        return base.HasChanges || changes;
      }
    }
    public override void Cancel()
    {
      if (HasChanges)
      {
        base.Cancel();
        var op = Configuration as IHowMainConfiguration;
        if (op != null)
        {
          // Restoring through HowStage leaves MustGetData as it was and does not notify the eight
          // flags.
          HowStage = op.HowStage;
        }
      }
    }
    #endregion

    /// <summary>
    /// Each stage flag selects its stage when true is written; false is ignored. Init, finalize,
    /// clear and check-previous stages set MustGetData false; the three Vpp stages and the weight
    /// checks set it true.
    /// </summary>
    public bool HowInit
    {
      get { return _selectedHowStage == HowStage.HowInit; }
      set { if (!value) return; _selectedHowStage = HowStage.HowInit; MustGetData = false; NotifyStageChanged(); }
    }

    public bool SetFirstVpp
    {
      get { return _selectedHowStage == HowStage.SetFirstVpp; }
      // Picking SetFirstVpp sets MustGetData true and picking HowInit afterwards sets it false
      // again, so after a flag pick MustGetData matches that stage.
      set { if (!value) return; _selectedHowStage = HowStage.SetFirstVpp; MustGetData = true; NotifyStageChanged(); }
    }

    public bool SetSecondVpp
    {
      get { return _selectedHowStage == HowStage.SetSecondVpp; }
      set { if (!value) return; _selectedHowStage = HowStage.SetSecondVpp; MustGetData = true; NotifyStageChanged(); }
    }

    public bool SetThirdVpp
    {
      get { return _selectedHowStage == HowStage.SetThirdVpp; }
      set { if (!value) return; _selectedHowStage = HowStage.SetThirdVpp; MustGetData = true; NotifyStageChanged(); }
    }

    public bool WtChecksAndCalculations
    {
      get { return _selectedHowStage == HowStage.WtChecksAndCalculations; }
      set { if (!value) return; _selectedHowStage = HowStage.WtChecksAndCalculations; MustGetData = true; NotifyStageChanged(); }
    }

    public bool HowFinalize
    {
      get { return _selectedHowStage == HowStage.HowFinalize; }
      set { if (!value) return; _selectedHowStage = HowStage.HowFinalize; MustGetData = false; NotifyStageChanged(); }
    }

    public bool HowClear
    {
      get { return _selectedHowStage == HowStage.HowClear; }
      set { if (!value) return; _selectedHowStage = HowStage.HowClear; MustGetData = false; NotifyStageChanged(); }
    }

    public bool HowCheckPrevious
    {
      get { return _selectedHowStage == HowStage.HowCheckPrevious; }
      set { if (!value) return; _selectedHowStage = HowStage.HowCheckPrevious; MustGetData = false; NotifyStageChanged(); }
    }

    public HowStage HowStage
    {
      get { return _selectedHowStage; }
      set
      {
        _selectedHowStage = value;
        // Notifies only for HowStage itself; the flag properties are refreshed only by
        // NotifyStageChanged.
        NotifyPropertyChanged(HowStage.ToString(), "HowStage");
      }
    }

    /// <summary>
    /// Overrides the base to do nothing for this step.
    /// </summary>
    public override void InitializeData()
    {
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // Passes MustGetData as last set, which may come from an earlier flag pick rather than from
      // the stage loaded by the constructor.
      Configuration = OperationConfigurationFactory.CreateHOWMainConfiguration(Alias, id, nextId, _selectedHowStage, Write, SourceSequencePrimitive, WriteType, ReadType, MustGetData);
      return Configuration;
    }

    /// <summary>
    /// Neither list is read by CreateConfiguration or HasChanges in this class; each holds whatever
    /// the caller assigns and is null by default.
    /// </summary>
    [DisplayName("Measured Weight")]
    public IList<IFloatCoreValue> MeasuredWeight { get; set; }

    [DisplayName("Number of Missing Nozzles")]
    public IList<IIntegerCoreValue> NumMissingNozzles { get; set; }

    /// <summary>
    /// Raises one notification per flag so that every radio updates, both the newly checked one and
    /// the one that was unchecked.
    /// </summary>
    private void NotifyStageChanged()
    {
      NotifyPropertyChanged("HowInit", "NotifyStageChanged");
      NotifyPropertyChanged("SetFirstVpp", "NotifyStageChanged");
      NotifyPropertyChanged("SetSecondVpp", "NotifyStageChanged");
      NotifyPropertyChanged("SetThirdVpp", "NotifyStageChanged");
      NotifyPropertyChanged("WtChecksAndCalculations", "NotifyStageChanged");
      NotifyPropertyChanged("HowFinalize", "NotifyStageChanged");
      NotifyPropertyChanged("HowClear", "NotifyStageChanged");
      NotifyPropertyChanged("HowCheckPrevious", "NotifyStageChanged");
    }
  }
}
