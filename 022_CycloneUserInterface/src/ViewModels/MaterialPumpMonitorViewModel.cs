/*
 * Controls and displays the material pump of one cartridge. Two commands start the pump at the
 * set-point speed or stop it. Update feeds in the measured speed that PumpSpeed exposes.
 */
using System;
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
  public class MaterialPumpMonitorViewModel : ViewModelBase, IMaterialPumpMonitorViewModel
  {
    private readonly ICommandHandlerAdapter _commandHandlerAdapter;
    private IMaterialPumpStatus _data;
    private ICommand _moveMaterialPumpCommand;
    private ICommand _stopMaterialPumpCommand;
    private int _pumpSpeedSetPoint;

    public MaterialPumpMonitorViewModel(int cartridge)
      : base("MaterialPumpMonitorViewModel")
    {
       _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>() ?? throw new NullReferenceException(nameof(_commandHandlerAdapter));

      // The adapter is not kept; this lookup only makes construction fail when none is registered.
      IMaterialManagerAdapter materialManagerAdapter =
        InterfaceRepository.Get<IMaterialManagerAdapter>() ?? throw new NullReferenceException(nameof(materialManagerAdapter));
      
      Cartridge = cartridge;
    }

    public ICommand MoveMaterialPumpCommand
    {
      get { return _moveMaterialPumpCommand ?? (_moveMaterialPumpCommand = new DelegateCommand(MoveMaterialPump)); }
    }


    public ICommand StopMaterialPumpCommand
    {
      get { return _stopMaterialPumpCommand ?? (_stopMaterialPumpCommand = new DelegateCommand(StopMaterialPump)); }
    }

    private void MoveMaterialPump()
    {
      _commandHandlerAdapter.MoveMaterialPump(Cartridge, PumpSpeedSetPoint);
    }

    private void StopMaterialPump()
    {
      // Stopping is a move at speed 0, not a separate adapter call.
      _commandHandlerAdapter.MoveMaterialPump(Cartridge, 0);
    }

    public int Cartridge { get; }

    /// <summary>
    /// Reads 0 until Update supplies status.
    /// </summary>
    public int PumpSpeed => _data?.PumpSpeed ?? 0;

    public int PumpSpeedSetPoint
    {
      get
      {
        return _pumpSpeedSetPoint;
      }
      // The setter raises no change notification; the value is read only when
      // MoveMaterialPumpCommand runs.
      set
      {
        _pumpSpeedSetPoint = value;
      }
    }

    public void Update(IMaterialPumpStatus data)
    {
      _data = data;
      NotifyPropertyChanged("PumpSpeed", "Update");
    }
  }
}
