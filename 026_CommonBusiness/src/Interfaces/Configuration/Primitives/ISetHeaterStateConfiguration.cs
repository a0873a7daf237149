using Common.Hardware;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the set heater state primitive.
    /// </summary>
    public interface ISetHeaterStateConfiguration : IPrimitiveConfiguration
    {
        HeaterState State { get; set; }
    }
}
