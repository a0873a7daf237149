/*
 * A read-only service screen snapshot built from the other data interfaces. It holds four linear
 * and two rotational axes, and the UV lamp, doors, waste curing, environment, pressure-vacuum,
 * print block and wet waste pump data. It also has lists of fans, LED strips and material pumps,
 * and three boolean status flags.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Readings shown by the service control screen.</summary>
    public interface IServiceControlData
    {
        ILinearAxisData RAxis { get; }
        ILinearAxisData ZAxis { get; }
        ILinearAxisData UvAxis { get; }
        ILinearAxisData ServiceStationAxis { get; }
        IRotationalAxisData ThetaAxis { get; }
        IRotationalAxisData RollerAxis { get; }
        IMainUvLampData MainUv { get; }
        Boolean SsLed { get; }
        IDoorData Doors { get; }
        IWasteCuringData WasteCuring { get; }
        IEnvironmentData Environment { get; }
        IPressvacData PressVac { get; }
        IPrintBlockData PrintBlock { get; }
        IList<IFanData> Fans { get; }
        IList<IRgbLedStripData> RgbLedStrips { get; }
        IWetWastePumpsData WetWastePumps { get; }
        IList<IMaterialPumpStatus> MaterialsPumpsStatuses { get; }
        Boolean CabinetFloodOk { get; }
        Boolean PurgeUnitInPlace { get; }
    }
}
