/*
 * Holds the user's choice of one HRW stage for an HRWMain operation step and turns it into a
 * configuration through the factory. The constructor takes the stage from the given configuration,
 * or from the factory's stored one when none is given. The six boolean flags act as a radio group
 * over the single _selectedHrwStage field, and NotifyStageChanged refreshes all six after any
 * pick. HasChanges compares that field with the current Configuration, Cancel copies it back, and
 * CreateConfiguration replaces Configuration with a new one built from Alias and the selected
 * stage.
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

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class HRWMainViewModel : PrimitiveViewModel, IHRWMain
  {
    /// <summary>
    /// Backing field shared by HrwStage and the six flags; CreateConfiguration and HasChanges read
    /// it directly.
    /// </summary>
    private HRWStage _selectedHrwStage;
    public HRWMainViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null)
      : base(OperationPrimitive.HRWMain, tokenSource, operationConfigurationFactory, opConfiguration, null)
    {
      // A configuration of another type yields null here, which leaves the stage at its default
      // value.
      var op = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.HRWMain)) as IHRWMainConfiguration;
      if (op != null)
      {
        HrwStage = op.HrwStage;
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // The new object is stored as Configuration, so later HasChanges calls compare against it;
      // e.g. after creating with stage CloseRecord, this override reports no change until another
      // stage is picked.
      Configuration = OperationConfigurationFactory.CreateHRWMainConfiguration(Alias, id, nextId, _selectedHrwStage);
      return Configuration;
    }

    public override bool HasChanges
    {
      get
      {
        var changes = false;
        var op = Configuration as IHRWMainConfiguration;
        if (op != null)
        {
          changes = _selectedHrwStage != op.HrwStage;
        }
        return base.HasChanges || changes;
      }
    }
    public override void Cancel()
    {
      // When neither the base nor the stage reports a change, nothing is reverted, not even the
      // base part.
      if (HasChanges)
      {
        base.Cancel();
        var op = Configuration as IHRWMainConfiguration;
        if (op != null)
        {
          // Setting through HrwStage rather than the field raises its notification, but the six
          // flags are not notified here.
          HrwStage = op.HrwStage;
        }
      }
    }
    [DisplayName("Selected Heads")]
    public IList<IIntegerCoreValue> SelectedHeadsForReplace { get; set; }


    public HRWStage HrwStage
    {
      get { return _selectedHrwStage; }
      set
      {
        _selectedHrwStage = value;
        NotifyPropertyChanged(HrwStage.ToString(), "HrwStage");
      }
    }

    /// <summary>
    /// Writing true selects the stage; false, from an unchecked radio, is ignored.
    /// </summary>
    public bool Init
    {
      get { return _selectedHrwStage == HRWStage.Init; }
      // Picking any flag clears MustGetData for every HRW stage; setting HrwStage directly leaves
      // MustGetData untouched.
      set { if (!value) return; _selectedHrwStage = HRWStage.Init; MustGetData = false; NotifyStageChanged(); }
    }

    public bool SelectHeadsToReplace
    {
      get { return _selectedHrwStage == HRWStage.SelectHeadsToReplace; }
      set { if (!value) return; _selectedHrwStage = HRWStage.SelectHeadsToReplace; MustGetData = false; NotifyStageChanged(); }
    }

    public bool CheckInstalledHeads
    {
      get { return _selectedHrwStage == HRWStage.CheckInstalledHeads; }
      set { if (!value) return; _selectedHrwStage = HRWStage.CheckInstalledHeads; MustGetData = false; NotifyStageChanged(); }
    }

    public bool BeforeShutdown
    {
      get { return _selectedHrwStage == HRWStage.BeforeShutdown; }
      set { if (!value) return; _selectedHrwStage = HRWStage.BeforeShutdown; MustGetData = false; NotifyStageChanged(); }
    }

    public bool SaveInstalledHeadsData
    {
      get { return _selectedHrwStage == HRWStage.SaveInstalledHeadsData; }
      set { if (!value) return; _selectedHrwStage = HRWStage.SaveInstalledHeadsData; MustGetData = false; NotifyStageChanged(); }
    }

    public bool CloseRecord
    {
      get { return _selectedHrwStage == HRWStage.CloseRecord; }
      set { if (!value) return; _selectedHrwStage = HRWStage.CloseRecord; MustGetData = false; NotifyStageChanged(); }
    }

    private void NotifyStageChanged()
    {
      NotifyPropertyChanged("Init", "NotifyStageChanged");
      NotifyPropertyChanged("SelectHeadsToReplace", "NotifyStageChanged");
      NotifyPropertyChanged("CheckInstalledHeads", "NotifyStageChanged");
      NotifyPropertyChanged("BeforeShutdown", "NotifyStageChanged");
      NotifyPropertyChanged("SaveInstalledHeadsData", "NotifyStageChanged");
      NotifyPropertyChanged("CloseRecord", "NotifyStageChanged");
    }
  }
}
