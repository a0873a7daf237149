/*
 * Defines the plain state holders that the simulated main board keeps for its heaters, cartridges,
 * environment, fans, maintenance station, pressure and vacuum system, safety interlocks, level
 * sensing, pumps, printheads, axes and queued travels. Most are mutable property bags with no
 * logic of their own. PressVac is the exception: it produces a moving flood sensor reading, packs
 * valve states into a bit field and combines two enable flags. SimAxisStatus implements
 * IAxisStatus so simulated axes can appear where real axis status is expected, but its Update
 * ignores incoming JSON.
 */
using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Hardware.Resources;
using Common.Hardware.Simulation.Factories;
using Common.Hardware.Simulation.Interfaces;
using Common.Services.Errors;
using Common.Services.Helpers;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Collections.Concurrent;
using System.Net.Mail;

namespace Common.Hardware.Simulation.Devices
{
  public partial class SimulatedMainBoardDevice : DisposableModelBase, ISimulatedMainBoardDevice, IPollingUsbDevice
  {
    /// <summary>
    /// Holds a simulated heater's target and current temperature, whether it is at temperature, and
    /// its PWM value.
    /// </summary>
    private class Heater
    {
      public float SetTemperature { get; set; }

      public float CurrentTemperature { get; set; }

      public bool AtTemperature { get; set; }

      public int Pwm { get; set; }
    }

    /// <summary>
    /// Public so cartridge state can be seen outside the device; it records the channel, bay,
    /// presence, active flag and raw load cell A/D count.
    /// </summary>
    public class FwCartridge
    {
      public int Channel { get; set; }

      public int Bay { get; set; }

      public bool InPlace { get; set; }

      public uint LoadCellAtoD { get; set; }

      public bool Active { get; set; }
    }

    private class Environment
    {
      public int Slope { get; set; }

      public float CurrentTemperature { get; set; }

      public float SetTemperature { get; set; }

      public bool AtTemperature { get; set; }
    }

    /// <summary>
    /// Holds one fan zone's temperatures, usage flag, duty cycle and RPM.
    /// </summary>
    private class Fan
    {
      public int Zone { get; set; }

      public float CurrentTemperature { get; set; }

      public float SetTemperature { get; set; }

      public bool InUse { get; set; }

      public int DutyCycle { get; set; }

      public int Rpm { get; set; }
    }

    private class Maintenance
    {
      public bool ServiceStationOpen { get; set; }

      public bool WasteContainerPresent { get; set; }

      public int WasteContainerLevel { get; set; }

      public int WasteContainerReferenceLower { get; set; }

      public int WasteContainerReferenceUpper { get; set; }

      public int WasteLedDutyCycleSides { get; set; }

      public int WasteLedDutyCycleTop { get; set; }

      public bool WetWasteContainerFull { get; set; }

      public bool WetWasteContainerSync { get; set; }

      public bool WetWasteDoorOpen { get; set; }

      public int WetWasteLoadcell { get; set; }
    }

    /// <summary>
    /// Holds the simulated pressure and vacuum state and produces the synthetic flood sensor
    /// signal.
    /// </summary>
    private class PressVac
    {
      /// <summary>
      /// Backing value for the flood sensor reading; the flag next to it gives the current sweep
      /// direction.
      /// </summary>
      private int _blockFloodSensorReading = 640;

      private bool _blockFloodSensorUp = true;

      public bool EnabledParam { get; set; }

      public bool EnabledFlag { get; set; }

      public float SetpointMiliInH2O { get; set; }

      public float VaccumSensorMilliInH2O { get; set; }

      public float PressureSensorMilliPsi { get; set; }

      public bool Valve1 { get; set; }

      public bool Valve2 { get; set; }

      public float PumpRps { get; set; }

      public float ManualRps { get; set; }

      /// <summary>
      /// Every read changes the value, stepping by one toward the current direction. Starting at
      /// 640 going up, reads return 641, 642 and so on up to 1441; the next read sees 1441 &gt;
      /// 1440, turns down and returns 1440. Going down, a read at 639 returns 638, and the next
      /// read turns up again, so reads sweep between 638 and 1441. Setting the value does not
      /// change direction.
      /// </summary>
      public int BlockFloodSensorReading
      {
        get
        {
          if (_blockFloodSensorReading > 1440) _blockFloodSensorUp = false;

          if (_blockFloodSensorReading < 639) _blockFloodSensorUp = true;

          return _blockFloodSensorUp ? ++_blockFloodSensorReading : --_blockFloodSensorReading;
        }
        set => _blockFloodSensorReading = value;
      }

      public Random Random { get; }

      public PressVac()
      {
        Random = new Random();
      }

      /// <summary>
      /// Valve1 sets bit 0 and Valve2 sets bit 1. For example, both open gives 0x3, and only Valve2
      /// gives 0x2.
      /// </summary>
      public uint GetValveStatus()
      {
        var valveStatus = 0u;
        if (Valve2) valveStatus |= 0x2;
        if (Valve1) valveStatus |= 0x1;

        return valveStatus;
      }

      /// <summary>
      /// The system counts as enabled only when both the parameter and the flag are set.
      /// </summary>
      public bool IsEnabled()
      {
        return (EnabledParam && EnabledFlag);
      }
    }

    private class Safety
    {
      public bool LockPowered { get; set; }

      public bool LockActive { get; set; }

      /// <summary>
      /// DoorsOpen stays null until it is assigned, and its length sets how many doors are
      /// simulated.
      /// </summary>
      public bool[] DoorsOpen { get; set; }
    }

    private class LevelSense
    {
      public bool PumpOn { get; set; }

      public int PumpSpeedSps { get; set; }

      public int ThermistorCounts { get; set; }

      public int ThresholdCounts { get; set; }

      public bool IsFull { get; set; }

      public int PumpTurnOnCounter { get; set; }
    }

    private class PumpStatus
    {
      public int PumpId { get; set; }

      public bool PumpOn { get; set; }

      public int Speed { get; set; }
    }

    /// <summary>
    /// The waste pump keeps its own activation timer next to its on state and speed.
    /// </summary>
    private class WastePumpStatus
    {
      public bool PumpOn { get; set; }

      public int Speed { get; set; }

      public SaferTimer ActivationTimer { get; set; }
    }

    /// <summary>
    /// Names the two waste pumps, in the order roller pump then service station pump.
    /// </summary>
    private enum WastePumpIds_ForCyclone
    {
      RollerPump,
      ServiceStationPump
    }

    /// <summary>
    /// Ties a printhead channel to its status, heater and level sensing state.
    /// </summary>
    private class Printhead
    {
      public int Channel { get; set; }

      public PrintheadStatus Status { get; set; }

      public Heater Heater { get; set; }

      public LevelSense LevelSense { get; set; }
    }

    /// <summary>
    /// Position, speed, enabled, moving, home and rotation values can be changed after
    /// construction, but the name, units and error are fixed.
    /// </summary>
    private class SimAxisStatus : ModelBase, IAxisStatus
    {
      public SimAxisStatus(string name, string units, bool enabled, float position, bool moving, bool homeActive,
        int error, float speed, uint rotations)
      {
        Name = name;
        Units = units;
        Position = position;
        Enabled = enabled;
        Moving = moving;
        HomeActive = homeActive;
        Error = error;
        Speed = speed;
        Rotations = rotations;
      }

      public string Name { get; }

      public string Units { get; }

      public float Position { get; set; }

      public float Speed { get; set; }

      public bool Enabled { get; set; }

      public bool Moving { get; set; }

      public bool HomeActive { get; set; }

      public uint Rotations { get; set; }

      public int Error { get; }

      /// <summary>
      /// Does nothing, so simulated axis state changes only through the setters, never from a JSON
      /// token.
      /// </summary>
      public void Update(JToken axisToken)
      {
      }
    }

    /// <summary>
    /// Describes one queued travel: the printhead and UV axis targets in microns, a Z move in
    /// microns that may be fractional, and the UV intensity in percent.
    /// </summary>
    private class TravelInfo
    {
      public TravelInfo(int id, int phPosition, int uvPosition, float zMove, int uvIntensity)
      {
        Id = id;
        PhAxisPositionMicrons = phPosition;
        UvAxisPositionMicrons = uvPosition;
        ZAxisMoveMicrons = zMove;
        UvIntensityPercent = uvIntensity;
      }

      public int Id { get; }

      public float ZAxisMoveMicrons { get; }

      public int PhAxisPositionMicrons { get; }

      public int UvAxisPositionMicrons { get; }

      public int UvIntensityPercent { get; }
    }

  }

}
