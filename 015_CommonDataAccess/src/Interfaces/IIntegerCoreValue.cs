using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Typed value shared by integer counters and integer parameters.
    /// </summary>
    public interface IIntegerCoreValue : ICoreValue
    {
        int Value { get; set; }
    }
}
