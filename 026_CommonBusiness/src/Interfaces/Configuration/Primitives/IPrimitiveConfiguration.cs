using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of a primitive: a step that acts on the printer.
    /// </summary>
    public interface IPrimitiveConfiguration : IOperationConfiguration
    {
    }
}
