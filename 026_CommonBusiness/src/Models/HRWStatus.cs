/*
 * Observable state of the head-replacement workflow: the current step, and whether the heads were
 * replaced as selected. The step is restored at construction from the stored HrwCurrentStep
 * parameter and logged. Both setters raise PropertyChanged only when the value actually changes.
 */
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System.ComponentModel;

namespace Common.Business.Models
{
  public class HRWStatus : ModelBase, IHRWStatus
  {
    private HRWStep _hrwStep;
    private bool _headsReplacedAccordingToSelection;

    public HRWStatus(IParameterManager parameterManager)
    {
      var hrwCurrentStep = parameterManager.GetIntegerValue(ParameterIDs.HrwCurrentStep, false);
      // The integer is cast straight to HRWStep with no range check, so a stored number that
      // matches no named step is kept as that raw value.
      HrwStep = (HRWStep)hrwCurrentStep;
      Logger.Log(LogLevel.Info, $"HRW; HrwCurrentStep parameter from DB is {hrwCurrentStep} - set HRW step to {HrwStep}");
      // The field already defaults to false, so this assignment hits the early return and raises
      // no notification.
      HeadsReplacedAccordingToSelection = false;
    }

    [Description("HRW Step")]
    public HRWStep HrwStep
    {
      get
      {
        return _hrwStep;
      }
      set
      {
        if (_hrwStep == value)
          return;

        _hrwStep = value;
        NotifyPropertyChanged();
      }
    }

    [Description("Heads Replaced According To Selection")]
    public bool HeadsReplacedAccordingToSelection
    {
      get
      {
        return _headsReplacedAccordingToSelection;
      }
      set
      {
        if (_headsReplacedAccordingToSelection == value)
          return;

        _headsReplacedAccordingToSelection = value;
        NotifyPropertyChanged();
      }
    }
  }
}
