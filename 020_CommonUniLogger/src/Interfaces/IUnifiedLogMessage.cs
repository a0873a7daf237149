using Common.UniLogger.Logging;
using Jaldetia.Common.Utilities.Logging;
using System;

namespace Common.UniLogger.Interfaces
{
    /// <summary>
    /// ILogMessage interface to be implemented by all Log messages
    /// </summary>
    public interface IUnifiedLogMessage
    {
        DateTime DateTime { get; set; }
        LogLevel Level    { get; set; }
        string   Text     { get; set; }
        LogRecordCategory Category      { get; set; }
    }
}
