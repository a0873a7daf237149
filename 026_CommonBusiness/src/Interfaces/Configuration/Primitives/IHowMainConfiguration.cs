/*
 * Data-sharing primitive carrying a settable How stage.
 */
using Common.Business.Interfaces.Operations;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IHowMainConfiguration : IPrimitiveConfiguration, IDataSharingPrimitive
    {
        HowStage HowStage { get; set; }
    }
}
