/*
 * Primitive combining IEnableStop with a stage id and a timeout, both settable.
 */
using System;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IEnableStopConfiguration : IEnableStop, IPrimitiveConfiguration
    {
        EnableStopStageId EnableStopStage { get; set; }

        TimeSpan Timeout { get; set; }
    }
}
