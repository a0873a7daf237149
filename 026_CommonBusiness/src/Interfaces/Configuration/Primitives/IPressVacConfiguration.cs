/*
 * Read-only PressVac settings built on IOperationConfiguration directly, not on a primitive base.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IPressVacConfiguration : IOperationConfiguration
    {
        bool Enable { get; }
    }
}
