using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Adds the range and the default value to the float core value for parameters.
    /// </summary>
    public interface IFloatParameter : IParameter, IFloatCoreValue
    {
        float MinValue { get; set; }
        float MaxValue { get; set; }
        float DefaultValue { get; set; }
    }
}
