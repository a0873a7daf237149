using System;
using System.Runtime.CompilerServices;

namespace Common.LoggerWrapper
{
    /// <summary>
    /// Logging calls of the programs and services; StampStart and StampEnd mark where the calling
    /// method begins and ends.
    /// </summary>
    public interface ICommonLoggerWrapper
    {
        void Debug(string message, params object[] args);

        void Info(string message, params object[] args);

        void Error(string message);

        void Fatal(Exception ex);

        void Fatal(string message, Exception ex);

        void StampStart([CallerMemberName] string caller = "");

        void StampEnd([CallerMemberName] string caller = "");
    }
}
