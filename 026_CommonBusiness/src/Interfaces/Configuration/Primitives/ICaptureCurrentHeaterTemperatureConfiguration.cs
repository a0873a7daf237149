/*
 * Primitive choosing which heater to read and which capture logic type to apply.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ICaptureCurrentHeaterTemperatureConfiguration : IPrimitiveConfiguration
    {
        Heaters CurrentHeater { get; set; }
        CaptureHeaterTemperatureLogicTypes CaptureHeaterTemperatureLogic { get; set; }
    }
}
