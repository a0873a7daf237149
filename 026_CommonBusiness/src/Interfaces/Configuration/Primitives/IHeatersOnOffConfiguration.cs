using Common.Hardware;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the heaters on off primitive.
    /// </summary>
    public interface IHeatersOnOffConfiguration : IPrimitiveConfiguration
    {
        HeaterState State { get; set; }
        int BlockSetpointMillidegC { get; set; }
        int PreheatSetpointMillidegC { get; set; }
    }
}
