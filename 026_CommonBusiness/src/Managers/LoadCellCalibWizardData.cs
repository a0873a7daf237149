/*
 * Holds one item's state for a load cell calibration wizard: raw A2D readings for the empty load
 * cell and for a full container, the known full weight in grams, a slope and offset, a status, an
 * error bitmask and a selection flag. No calculation happens here, and slope and offset arrive
 * only through their setters. Every setter stores a new value and raises a change notification
 * through ModelBase, but returns early when the value is unchanged.
 */
using System.ComponentModel;
using Common.Utilities;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Business.Managers
{
  public class LoadCellCalibWizardData:ModelBase,Services.Interfaces.ILoadCellCalibWizardData
  {
    #region Privates
    private Services.LoadCellCalibStatus _loadCellCalibStatus;
    private bool _isItemSelectedInWizard;
    private int _weightA2DEmptyLoadCell;
    private int _weightA2DFullContainerLoadCell;
    private float _fullContainerWeighgtInGrams;
    private uint _loadCellCalibErrorsMask;
    private float _slope;
    private int _offset;
    private string _name;
    #endregion Privates


    /// <summary>
    /// A new item starts as NotStarted, not selected, with an error mask of zero and all readings,
    /// weight, slope and offset at zero; only the name comes from the caller.
    /// </summary>
    public LoadCellCalibWizardData(string name)
    {
      _loadCellCalibStatus = Services.LoadCellCalibStatus.NotStarted;
      _isItemSelectedInWizard = false;
      _weightA2DEmptyLoadCell = 0;
      _weightA2DFullContainerLoadCell = 0;
      _fullContainerWeighgtInGrams = 0;
      _loadCellCalibErrorsMask = 0;
      _slope = 0;
      _offset = 0;
      _name = name;
    }

    #region Properties
    [Description("Name")]
    [Units(Services.Units.Unspecified)]
    public string Name
    {
      get => _name;
      set
      {
        // Ordinal string comparison, so a change in letter case alone counts as a new name and
        // raises a notification.
        if (_name == value) return;
        _name = value;
        NotifyPropertyChanged("", nameof(Name));
      }
    }

    [Description("Load Cell Calibration status")]
    [Units(Services.Units.Unspecified)]
    public Services.LoadCellCalibStatus LoadCellCalibStatus
    {
      get => _loadCellCalibStatus;
      set
      {
        if(_loadCellCalibStatus==value) return;
        _loadCellCalibStatus = value;
        NotifyPropertyChanged("", nameof(LoadCellCalibStatus));
      }
    }

    [Description("Weight A2D when Load Cell is empty")]
    [Units(Services.Units.Unspecified)]
    public int WeightA2DEmptyLoadCell
    {
      get => _weightA2DEmptyLoadCell;
      set
      {
        if(_weightA2DEmptyLoadCell==value) return;
        _weightA2DEmptyLoadCell = value;
        NotifyPropertyChanged("", nameof(WeightA2DEmptyLoadCell));
      }
    }
    
    [Description("Weight A2D when Load Cell has full cartridge or waste container")]
    [Units(Services.Units.Unspecified)]
    public int WeightA2DFullContainerLoadCell
    {
      get => _weightA2DFullContainerLoadCell;
      set
      {
        if(_weightA2DFullContainerLoadCell==value) return;
        _weightA2DFullContainerLoadCell = value;
        NotifyPropertyChanged("", nameof(WeightA2DFullContainerLoadCell));
      }
    }
    
    [Description("Full container weight in grams")]
    [Units(Services.Units.Grams)]
    public float FullContainerWeightInGrams
    {
      get => _fullContainerWeighgtInGrams;
      set
      {
        // Exact float equality: 500.0 to 500.0001 counts as a change and notifies, while NaN never
        // equals itself, so assigning NaN notifies on every set.
        if(_fullContainerWeighgtInGrams==value) return;
        _fullContainerWeighgtInGrams = value;
        NotifyPropertyChanged("", nameof(FullContainerWeightInGrams));
      }
    }
    
    [Description("Calculated Slope")]
    [Units(Services.Units.Unspecified)]
    public float Slope
    {
      get => _slope;
      set
      {
        // Same exact float comparison as the weight, so tiny rounding differences in an assigned
        // slope still raise a notification.
        if(_slope==value) return;
        _slope = value;
        NotifyPropertyChanged("", nameof(Slope));
      }
    }
    
    /// <summary>
    /// Offset is stored as a whole number tagged in grams, while the slope is a float with
    /// unspecified units.
    /// </summary>
    [Description("Calculated Offset")]
    [Units(Services.Units.Grams)]
    public int Offset
    {
      get => _offset;
      set
      {
        if(_offset==value) return;
        _offset = value;
        NotifyPropertyChanged("", nameof(Offset));
      }
    }

    [Description("Is item selected in Load Cell Calibration wizard?")]
    [Units(Services.Units.Unspecified)]
    public bool IsItemSelectedInWizard
    {
      get => _isItemSelectedInWizard;
      set
      {
        // The log comes before the equality check, so every assignment is logged, including ones
        // that leave the value unchanged and raise no notification.
        Logger.Log(LogLevel.Debug,$"{Name} IsItemSelectedInWizard is set to: {value}");
        if(_isItemSelectedInWizard==value) return;
        _isItemSelectedInWizard = value;
        NotifyPropertyChanged("", nameof(IsItemSelectedInWizard));
      }
    }

    [Description("Load Cell Calibration Errors Mask")]
    [Units(Services.Units.Unspecified)]
    public uint LoadCellCalibErrorsMask
    {
      get => _loadCellCalibErrorsMask;
      set
      {
        if(_loadCellCalibErrorsMask==value) return;
        // Logged only on a real change and before the field is overwritten, so the message can
        // show both the old and new mask, e.g. 0 to 4.
        Logger.Log(LogLevel.Debug,$"{Name} LoadCellCalibErrorsMask changed from {_loadCellCalibErrorsMask} to: {value}");
        _loadCellCalibErrorsMask = value;
        NotifyPropertyChanged("", nameof(LoadCellCalibErrorsMask));
      }
    }
    #endregion Properties
  }
}
