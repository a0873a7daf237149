using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Adds the range and the default value to the integer core value for parameters.
    /// </summary>
    public interface IIntegerParameter : IParameter, IIntegerCoreValue
    {
        int MinValue { get; set; }
        int MaxValue { get; set; }
        int DefaultValue { get; set; }
    }
}
