/*
 * Gathers one service-control snapshot: four linear and two rotational axes, the main UV lamp,
 * doors, waste curing, environment, press/vac, print block, lists of fans, LED strips and material
 * pumps, wet waste pumps, and a few flags. Since it is a struct holding interface-typed members, a
 * copy carries the same references, so the parts it points to stay shared.
 */
using System;
using System.Collections.Generic;
using Common.Services.Interfaces;

namespace Common.Services
{
    public struct ServiceControlData: IServiceControlData
    {
        public ILinearAxisData RAxis { get; set; }
        public ILinearAxisData ZAxis { get; set; }
        public ILinearAxisData UvAxis { get; set; }
        public ILinearAxisData ServiceStationAxis { get; set; }
        public IRotationalAxisData ThetaAxis { get; set; }
        public IRotationalAxisData RollerAxis { get; set; }

        public IMainUvLampData MainUv { get; set; }
        public bool SsLed { get; set; }

        public IDoorData Doors { get; set; }
        public IWasteCuringData WasteCuring { get; set; }
        public IEnvironmentData Environment { get; set; }
        public IPressvacData PressVac { get; set; }

        public IPrintBlockData PrintBlock { get; set; }

        /// <summary>
        /// In a default instance these lists are null.
        /// </summary>
        public IList<IFanData> Fans { get; set; }
        public IList<IRgbLedStripData> RgbLedStrips { get; set; }
        public IWetWastePumpsData WetWastePumps { get; set; }
        public IList<IMaterialPumpStatus> MaterialsPumpsStatuses { get; set; }


        public bool CabinetFloodOk { get; set; }

        public bool PurgeUnitInPlace { get; set; }

    }
}
