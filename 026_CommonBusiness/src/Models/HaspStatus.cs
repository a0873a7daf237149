/*
 * Observable status of the HASP dongle: connection state, validity and error flags,
 * production-line and restart-needed flags, and two plain flags for V2C loading and wizard bypass.
 * Most setters compare the new value with the current one and skip the write when they are equal.
 * The constructor sets the starting state: connected, no data valid and no errors.
 */
using Common.Business.Interfaces.Models;
using Jaldetia.Common.Utilities.MVVM;
using SecurityApi;
using System.ComponentModel;

namespace Common.Business.Models
{
  public class HaspStatus : ModelBase, IHaspStatus 
  {
    private TDongleConnectionStatus _status;
    private bool _haspCycloneVersionIsValid;
    private bool _haspAllDataIsValid;
    private bool _haspVersionError;
    private bool _haspFileError;
    private bool _haspSerialNotFoundError;
    private bool _haspSerialMismatchError;
    private bool _isProductionLine;
    private bool _restartNeeded;

    public HaspStatus()
    {
      // Whether this raises a notification depends on HsConnected differing from the enum's zero
      // value, which the field holds before this line.
      Status = TDongleConnectionStatus.HsConnected;
      // Each flag below is set to false, which its field already holds. These assignments
      // therefore take the early return, notify nothing and only restate the starting state.
      HaspCycloneVersionIsValid = false;
      HaspAllDataIsValid = false;
      HaspVersionError = false;
      HaspFileError = false;
      HaspSerialNotFoundError = false;
      HaspSerialMismatchError = false;
      IsProductionLine = false;
      RestartNeeded = false;
    }

    [Description("Connection status")]
    public TDongleConnectionStatus Status
    {
      get
      {
        return _status;
      }
      set
      {
        // Equal values return early, so writing the current status again raises no notification.
        if (_status == value)
          return;

        _status = value;
        this.NotifyPropertyChanged();
      }
    }

    [Description("Cyclone Version Is Valid")]
    public bool HaspCycloneVersionIsValid 
    { 
      get
      {
        return _haspCycloneVersionIsValid;
      }
      set
      {
        if (_haspCycloneVersionIsValid == value)
          return;

        _haspCycloneVersionIsValid = value;
        this.NotifyPropertyChanged();
      }
    }

    [Description("All Data Is Valid")]
    public bool HaspAllDataIsValid
    {
      get
      {
        return _haspAllDataIsValid;
      }
      set
      {
        if (_haspAllDataIsValid == value)
          return;

        _haspAllDataIsValid = value;
        this.NotifyPropertyChanged();
      }
    }

    [Description("Version Error")]
    public bool HaspVersionError 
    {
      get {
        return _haspVersionError;
      }
      set 
      {
        if (_haspVersionError == value)
          return;

        _haspVersionError = value;
        this.NotifyPropertyChanged();
      }
    }


    [Description("File Error")]
    public bool HaspFileError 
    {
      get 
      {
        return _haspFileError;
      }

      set 
      {
        if (_haspFileError == value)
          return;

        _haspFileError = value;
        this.NotifyPropertyChanged();
      }
    }


    [Description("Serial Not Found Error")]
    public bool HaspSerialNotFoundError 
    {
      get
      {
        return _haspSerialNotFoundError;
      }

      set
      {
        if (_haspSerialNotFoundError == value)
          return;

        _haspSerialNotFoundError = value;
        this.NotifyPropertyChanged();
      }
    }

    [Description("Serial Mismatch Error")]
    public bool HaspSerialMismatchError 
    { 
      get 
      {
        return _haspSerialMismatchError;
      }

      set 
      {
        if (_haspSerialMismatchError == value)
          return;

        _haspSerialMismatchError = value;
        this.NotifyPropertyChanged();
      }
    }

    /// <summary>
    /// HaspLoadV2CSuccessful and BypassWizards are auto-properties, so setting them raises no
    /// PropertyChanged event.
    /// </summary>
    [Description("Load V2C Sucessful")]
    public bool HaspLoadV2CSuccessful { get; set; }
    public bool BypassWizards { get; set; }

    [Description("Check if the machine is in the production line")]
    public bool IsProductionLine
    {
      get
      {
        return _isProductionLine;
      }
      set
      {
        if (_isProductionLine == value)
          return;

        _isProductionLine = value;
      }
    }

    [Description("Restart Needed")]
    public bool RestartNeeded
    {
      get
      {
        return _restartNeeded;
      }
      set
      {
        if (_restartNeeded == value)
          return;

        _restartNeeded = value;
        NotifyPropertyChanged();
      }
    }
  }
}
