/*
 * Carries one firmware log message with level and timestamp, optionally with the source file,
 * function and line it came from.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  internal class LogResource : Resource, ILogResource
  {
    public LogResource(FirmwareLogLevel level, string message, long timestamp) : 
      this(level, message, timestamp, "", "", 0)
    {
      // The chained constructor runs first and sets HasDetails to true, so it must be reset here
      // afterwards. Without this, messages without a source location would report empty file and
      // function names as real details.
      HasDetails = false;
    }

    public LogResource(FirmwareLogLevel level, string message, long timestamp, string file, string function, int line)
    {
      Level = level;
      Message = message;
      Timestamp = timestamp;
      File = file;
      Function = function;
      Line = line;
      HasDetails = true;
    }

    public FirmwareLogLevel Level { get; private set; }

    public string Message { get; private set; }

    public bool HasDetails { get; private set; }

    public string File { get; private set; }

    public string Function { get; private set; }

    public int Line { get; private set; }

    public long Timestamp { get; private set; }
  }
}
