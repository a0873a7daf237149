/*
 * Holds one LED's on/off state for the UI. On and Off are two views of a single mode flag, and
 * setting either one copies the mode into Enable. Each real change of Enable is logged and sent to
 * the command handler adapter, which is taken from the interface repository when the object is
 * built. Update only stores the data it is given.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.ViewModels
{
  public class SSLedViewModel : ViewModelBase, ISSLedViewModel, ISSLedData
  {
    private readonly ICommandHandlerAdapter _commandHandlerAdapter;
    private bool _enable;
    private ISSLedData _ssLedData;
    private bool _selectedLedMode;

    //---------------------------------------
    public SSLedViewModel(string name) 
      : base("SSLedViewModel")
    {
      // A null or empty name is rejected because the name identifies the LED in the debug log
      // written by UpdateSsLed.
      if (string.IsNullOrEmpty(name))
        throw new ArgumentNullException(nameof(name));

      // The adapter must be registered in InterfaceRepository before any instance is built;
      // otherwise the next line throws.
      _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
      if (_commandHandlerAdapter == null) throw new NullReferenceException(nameof(_commandHandlerAdapter));

      Name = name;
    }

    //---------------------------------------
    public string Name { get; set; }
    //---------------------------------------
    public bool Enable
    {
      get
      {
        return (_enable);
      }
      set
      {
        // The equality guard means the adapter is called only on a real change, so setting On to
        // true twice sends one command.
        if (_enable == value) return;
        _enable = value;
        UpdateSsLed();
        NotifyPropertyChanged("", "Enable");
      }
    }
    //---------------------------------------
    public bool Off
    {
      get
      {
        return (!_selectedLedMode);
      }
      set
      {
        // Off stores the inverse of its value in the shared flag, so Off and On are always
        // opposite: setting Off to true makes On read false.
        _selectedLedMode = !value;
        NotifyModeChanged();
      }
    }
    //---------------------------------------
    public bool On
    {
      get
      {
        return (_selectedLedMode);
      }
      set
      {
        _selectedLedMode = value;
        NotifyModeChanged();
      }
    }
    //---------------------------------------
    private void NotifyModeChanged()
    {
      NotifyPropertyChanged(nameof(Off));
      NotifyPropertyChanged(nameof(On));
      // Both names are notified because either setter changes both properties. Assigning Enable
      // then reaches the adapter only if the mode differs from the current Enable.
      Enable = _selectedLedMode;
    }

    //---------------------------------------
    public void Update(ISSLedData data)
    {
      _ssLedData = data;
    }

    private void UpdateSsLed()
    {
      Logger.Log(LogLevel.Debug, $"Updating SS Led { Name }: Enable={ Enable }");
      // The current Enable value is sent to the device.
      _commandHandlerAdapter.SetSSLedOn(Enable);
    }
  }
}
