using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Adds the default value to the string core value for parameters.
    /// </summary>
    public interface IStringParameter : IParameter, IStringCoreValue
    {
        string DefaultValue { get; set; }
    }
}
