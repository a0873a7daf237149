/*
 * Snapshot of one system-status report: overall state, heater state, power button, bootloader
 * flag, on-time, accessory and flood flags, scale weight and a firmware timestamp. The raw JSON it
 * came from is kept alongside. All values are fixed at construction, since every setter is private
 * or absent.
 */
using Common.Hardware.Interfaces.Resources;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Resources
{
    internal class SystemStatusResource : Resource, ISystemStatusResource
    {
        #region Constructors

        /// <summary>
        /// Every property comes from its parameter. The inherited Error is not among them and stays
        /// 0 unless it is set afterwards.
        /// </summary>
        public SystemStatusResource(PrinterStatus status, HeaterState heaterState,
                                    bool powerButtonPressed, uint timestamp, bool isFwTimestampSupported, bool runningBootloader, int onTime, JObject jObject, 
                                    bool bofaIsInstalled, bool rollerBathIsInPlace, float scaleWeight, bool cabinetFloodOk, bool scaleSimulatedHardware)
        {
            Status = status;
            HeaterState = heaterState;
            PowerButtonPressed = powerButtonPressed;
            RunningBootloader = runningBootloader;
            OnTime = onTime;
            // The raw JObject is kept by reference, so consumers can read fields not broken out
            // here. Mutating it changes what every holder of this snapshot sees.
            JObject = jObject;
            BofaIsInstalled = bofaIsInstalled;
            RollerBathIsInPlace = rollerBathIsInPlace;
            ScaleWeight = scaleWeight;
            CabinetFloodOk = cabinetFloodOk;
            ScaleSimulatedHardware = scaleSimulatedHardware;
            Timestamp = timestamp;
            IsFwTimestampSupported = isFwTimestampSupported;
        }

        #endregion Constructors

        #region Methods

        #region Properties

        public PrinterStatus Status { get; private set; }

        public HeaterState HeaterState { get; private set; }

        public bool PowerButtonPressed { get; private set; }

        public bool RunningBootloader { get; private set; }

        public int OnTime { get; }
        
        public JObject JObject { get; private set; }

        public bool BofaIsInstalled { get; private set; }

        public bool RollerBathIsInPlace { get; private set; }

        public bool CabinetFloodOk { get; private set; }

        public float ScaleWeight { get; private set; }

        public bool ScaleSimulatedHardware { get; private set; }
        
        public uint Timestamp { get; }

        public bool IsFwTimestampSupported { get; }

        #endregion Properties

        #endregion Methods
    }
}
