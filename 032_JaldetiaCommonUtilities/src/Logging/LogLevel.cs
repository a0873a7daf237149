namespace Jaldetia.Common.Utilities.Logging
{
    /// <summary>
    /// Severity of a log message, from the most detailed to the most severe. The other names that
    /// the code uses stand for one of these levels, which is their low byte; <see cref="Logger"/>
    /// writes every message under that level.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>Raw traffic, written as bare text by the unified log.</summary>
        Sniff = 0,
        Trace = 1,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Error = 5,
        Fatal = 6,

        Verbose = 0x100 | Trace,
        Fine = 0x200 | Trace,
        Details = 0x300 | Trace,
        Diagnostic = 0x400 | Trace,
        LOW = 0x500 | Trace,
        DEBUG = 0x100 | Debug,
        Dbg = 0x200 | Debug,
        Deb = 0x300 | Debug,
        Internal = 0x400 | Debug,
        Cyclone = 0x500 | Debug,
        Alg = 0x600 | Debug,
        INFO = 0x100 | Info,
        Information = 0x200 | Info,
        Sys = 0x300 | Info,
        System = 0x400 | Info,
        Minimal = 0x500 | Info,
        Warning = 0x100 | Warn,
        Wrn = 0x200 | Warn,
        ERROR = 0x100 | Error,
        Err = 0x200 | Error,
        Exception = 0x300 | Error,
        Critical = 0x100 | Fatal,
        Alert = 0x200 | Fatal
    }
}
