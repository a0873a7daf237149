/*
 * One firmware log record: level, message, source file, function and line, timestamp, and a
 * HasDetails flag.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface ILogResource : IResource
    {
        FirmwareLogLevel Level { get; }

        string Message { get; }

        bool HasDetails { get; }

        string File { get; }

        string Function { get; }

        int Line { get; }

        long Timestamp { get; }
    }
}
