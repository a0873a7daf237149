using System.Collections.Specialized;

namespace Common.Shared.Settings
{
    /// <summary>
    /// The application's appSettings, behind an interface.
    /// </summary>
    public interface IConfigurationWrapper
    {
        NameValueCollection AppSettings { get; }
    }
}
