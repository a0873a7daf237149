using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Adds the default value to the string core value for counters.
    /// </summary>
    public interface IStringCounter : ICounter, IStringCoreValue
    {
        string DefaultValue { get; set; }
        new string Value { get; set; }
    }
}
