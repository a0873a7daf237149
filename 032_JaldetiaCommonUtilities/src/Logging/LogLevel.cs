namespace Jaldetia.Common.Utilities.Logging
{
    /// <summary>
    /// Severity of a log message, from the most detailed to the most severe; the other names used
    /// across the code are aliases of these levels.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>Raw traffic, written as bare text by the unified log.</summary>
        Sniff = -1,
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5,

        Verbose = Trace,
        Fine = Trace,
        Details = Trace,
        Diagnostic = Trace,
        LOW = Trace,
        DEBUG = Debug,
        Dbg = Debug,
        Deb = Debug,
        Internal = Debug,
        Cyclone = Debug,
        Alg = Debug,
        INFO = Info,
        Information = Info,
        Sys = Info,
        System = Info,
        Minimal = Info,
        Warning = Warn,
        Wrn = Warn,
        ERROR = Error,
        Err = Error,
        Exception = Error,
        Critical = Fatal,
        Alert = Fatal
    }
}
