using System;

namespace Common.Services.Interfaces
{
    /// <summary>Definition of a thermistors monitor.</summary>
    public interface IThermistorsMonitorActuatorDefinition : IMonitorActuatorDefinition
    {
        String DisplayName { get; }
    }
}
