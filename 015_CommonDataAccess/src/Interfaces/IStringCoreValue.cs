using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Typed value shared by string counters and string parameters.
    /// </summary>
    public interface IStringCoreValue : ICoreValue
    {
        string Value { get; set; }
    }
}
