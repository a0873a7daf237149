/*
 * Primitive combining IHRWMain with a settable HRW stage.
 */
using Common.Business.Interfaces.Operations;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IHRWMainConfiguration : IHRWMain, IPrimitiveConfiguration
    {
        HRWStage HrwStage { get; set; }
    }
}
