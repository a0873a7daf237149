/*
 * Primitive carrying an Error to simulate and a repeat count.
 */
using Common.Services.Errors;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IErrorSimulatorConfiguration : IPrimitiveConfiguration
    {
        Error Error { get; set; }
        int Repeats { get; set; }
    }
}
