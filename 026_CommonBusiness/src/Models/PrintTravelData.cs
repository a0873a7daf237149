/*
 * Collects the machine state for one travel and renders it as a log block in ToString: axis speeds
 * and movements, UV intensity, drop counts, temperatures, material levels, pump counters and fan
 * speeds. The job-based constructor takes roller and platter speeds, the Z start offset and UV
 * intensity from PrintJobData. It sizes the per-channel arrays from the machine configuration. The
 * parameterless one sizes them to six channels and leaves every value at zero. Other code fills
 * the remaining values after construction, through the setters and array elements.
 */
using System;
using Common.Business.Interfaces.Managers;
using Common.Hardware;
using Common.Services;

namespace Common.Business.Models
{
    public class PrintTravelData
    {
        #region Axis Numbers
        /// <summary>
        /// Values index the outer dimension of AxisActivationData. NumberOfTypes is only the count
        /// (five) used to size it.
        /// </summary>
        public enum AxisType
        {
            Radial,
            Theta,
            Zrelative,
            Roller,
            UvLamp,
            NumberOfTypes
        }
        /// <summary>
        /// Values index the two-element inner array of each axis: slot 0 holds the direction or
        /// movement value, slot 1 the speed.
        /// </summary>
        private enum AxisData
        {
            Direction,
            Speed,
            NumOfData 
        }
        #endregion

        /// <summary>
        /// Jagged [axis][data] table of 5 x 2 floats. The field is readonly but its inner arrays
        /// are not, so entries can still be written after construction.
        /// </summary>
        public readonly float[][] AxisActivationData;
       
        protected readonly IParameterManager ParameterManager;

        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// Fixed sizes that do not depend on the machine configuration, used for FanSpeed,
        /// PrintBlockTemperature and EnvironmentTemperature.
        /// </summary>
        private const int NumberOfFans = 7;
        private const int NumberOfBlockHeaters = 2;

        public PrintTravelData(PrintJobData jobData, IParameterManager parameterManager, IMachineConfiguration machineConfiguration, int travelNumber = 0)
        {
            // All three checks run before any field is set.
            if (jobData == null) throw new ArgumentNullException("jobData");
            if (parameterManager == null) throw new ArgumentNullException("parameterManager");
            if (machineConfiguration == null) throw new ArgumentNullException("machineConfiguration");

            TravelNumber = travelNumber;
            ParameterManager = parameterManager;
            _machineConfiguration = machineConfiguration;

            // Every axis starts at direction 0 and speed 0. Radial and UvLamp keep those zeros
            // here.
            AxisActivationData = new float[(int)AxisType.NumberOfTypes][];
            for (int i = 0; i < (int)AxisType.NumberOfTypes; i++)
            {
                AxisActivationData[i] = new float[(int)AxisData.NumOfData];
                AxisActivationData[i][(int)AxisData.Direction] = 0;
                AxisActivationData[i][(int)AxisData.Speed] = 0;
            }
           
            AxisActivationData[(int)AxisType.Roller][(int)AxisData.Speed] = jobData.RollerSpeedRps;
            AxisActivationData[(int)AxisType.Theta][(int)AxisData.Speed] = jobData.PlatterSpeedRps;
            // The Zrelative axis stores the job's start height offset in its Direction slot, which
            // ToString prints under Movement.
            AxisActivationData[(int)AxisType.Zrelative][(int)AxisData.Direction] = jobData.StartHeightOffsetMicrons; 
            UvIntensity = jobData.UvIntensityFactor;

            // Per-channel arrays take their length from the configuration. With 8 channels,
            // DropsPerChannel, MaterialTemperatures, MaterialLevelThermistors and
            // MaterialPumpCount each get 8 zeroed entries.
            var numberOfChannels = _machineConfiguration.NumberOfChannels;
            DropsPerChannel = new int[numberOfChannels];
            PrintBlockTemperature = new float[NumberOfBlockHeaters];
            MaterialTemperatures = new float[numberOfChannels];
            // EnvironmentTemperature uses the block-heater count of two, matching the [Build,
            // Upper] label in ToString.
            EnvironmentTemperature = new float[NumberOfBlockHeaters];
            PreHeaterTemperature = 0;

            MaterialLevelThermistors = new int[numberOfChannels];
            MaterialPumpCount = new int[numberOfChannels];
            FanSpeed = new float[NumberOfFans];
        }

        /// <summary>
        /// Builds a neutral instance without job data or configuration: travel 0, all axes zero, UV
        /// intensity zero.
        /// </summary>
        public PrintTravelData()
        {
            TravelNumber = 0;
            AxisActivationData = new float[(int)AxisType.NumberOfTypes][];
            for (int i = 0; i < (int)AxisType.NumberOfTypes; i++)
            {
                AxisActivationData[i] = new float[(int)AxisData.NumOfData];
                AxisActivationData[i][(int)AxisData.Direction] = 0;
                AxisActivationData[i][(int)AxisData.Speed] = 0;
            }

            UvIntensity = 0; 

            // Six channels is fixed here, so these arrays may differ in length from those built
            // for a configured machine.
            var numberOfChannels = 6; // Static default value
            DropsPerChannel = new int[numberOfChannels];
            PrintBlockTemperature = new float[NumberOfBlockHeaters];
            MaterialTemperatures = new float[numberOfChannels];
            EnvironmentTemperature = new float[NumberOfBlockHeaters];
            PreHeaterTemperature = 0;

            MaterialLevelThermistors = new int[numberOfChannels];
            MaterialPumpCount = new int[numberOfChannels];
            FanSpeed = new float[NumberOfFans];
        }

        public int TravelNumber { get; set; }

        public int[] DropsPerChannel { get; set; }

        public float UvIntensity { get; set; }

        public float PreHeaterTemperature { get; set; }

        public float[] PrintBlockTemperature { get; set; }

        public float[] MaterialTemperatures { get; set; }

        public float[] EnvironmentTemperature { get; set; }

        public int[] MaterialLevelThermistors { get; set; }

        public int[] MaterialPumpCount { get; set; }

        public float[] FanSpeed { get; set; }

        /// <summary>
        /// Builds a tab-indented, multi-line block in which each array is comma-joined. Eight
        /// channels of drops print as eight comma-separated numbers. PreHeaterTemperature uses the
        /// F fixed-point format with the culture's default decimal digits.
        /// </summary>
        public override string ToString()
        {
            return
                $"\t\tTravel {TravelNumber} complete\n" +
                $"\t\tUvIntensity = {UvIntensity}\n" +
                $"\t\tSpeed: Roller = {AxisActivationData[(int)AxisType.Roller][(int)AxisData.Speed]}\t" +
                $"Theta = {AxisActivationData[(int)AxisType.Theta][(int)AxisData.Speed]}\n" +
                $"\t\tMovement: Zrelative = {AxisActivationData[(int)AxisType.Zrelative][(int)AxisData.Direction]}\tUvLamp = {AxisActivationData[(int)AxisType.UvLamp][(int)AxisData.Direction]}\t" +
                $"PH Radial = {AxisActivationData[(int)AxisType.Radial][(int)AxisData.Direction]}\n" +
                $"\t\tDrops per channel: {string.Join(",", DropsPerChannel)}\n" +
                $"\t\tTemperature(deg): PreHeater {PreHeaterTemperature:F}  Environment[Build, Upper] {string.Join(",", EnvironmentTemperature)}\n" +
                $"\t\t                  Material {string.Join(",", MaterialTemperatures)}\n" +
                $"\t\t                  PrintBlock {string.Join(",", PrintBlockTemperature)}\n" +
                $"\t\tMaterial level thermistors: {string.Join(",", MaterialLevelThermistors)}\n" +
                $"\t\tMaterial pump turn on counter: {string.Join(",", MaterialPumpCount)}\n" +
                $"\t\tFans speed: {string.Join(",", FanSpeed)}";
        }
    }
}
