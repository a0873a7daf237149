/*
 * Presents one UV lamp. Enable and IntensityPercent are combined into one power percentage and
 * pushed to the command handler adapter whenever either changes. Update supplies the lamp data
 * from which Ready is read.
 */
using System;
using Cyclone.UserInterface.Interfaces;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
  public class MainUvLampViewModel : ViewModelBase, IMainUvLampViewModel
  {
    private readonly ICommandHandlerAdapter _commandHandlerAdapter;
    private bool _enable;
    private int _intensityPercent;
    private IMainUvLampData _mainUvLampData;

    public MainUvLampViewModel(string name)
      : base("MainUvLampViewModel")
    {
      if (string.IsNullOrEmpty(name))
        throw new ArgumentNullException(nameof(name));

      _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>() ?? throw new NullReferenceException(nameof(_commandHandlerAdapter));

      Name = name;
    }

    public string Name { get; set; }

    /// <summary>
    /// False until Update has supplied data.
    /// </summary>
    public bool Ready => _mainUvLampData?.Ready ?? false;

    public bool Enable
    {
      get { return _enable; }
      set
      {
        if (_enable == value)
          return;

        _enable = value;
        // The hardware is updated before listeners are notified, and a change sends a value even
        // when the lamp stays off.
        UpdateUvLamp();
        NotifyPropertyChanged();
      }
    }

    public int IntensityPercent
    {
      get { return _intensityPercent; }
      set
      {
        if (_intensityPercent == value)
          return;

        _intensityPercent = value;
        UpdateUvLamp();
        NotifyPropertyChanged();
      }
    }

    public void Update(IMainUvLampData data)
    {
      _mainUvLampData = data;
      NotifyPropertyChanged("Ready", "Update");
    }

    /// <summary>
    /// Example: intensity 60 with Enable true sends 60 and with Enable false sends 0. Changing the
    /// intensity while disabled therefore sends 0 again.
    /// </summary>
    private void UpdateUvLamp()
    {
      var powerPercent = IntensityPercent;
      Logger.Log(LogLevel.Debug, $"Updating Uv Lamp {Name}: Enable={Enable}, Intensity={IntensityPercent}");

      if (!Enable)
        powerPercent = 0;

      _commandHandlerAdapter.EnableUv(powerPercent);
    }
  }
}
