/*
 * Static logger that sends each message, tagged with a fixed prefix, to the bootstrapper engine's
 * log at the chosen level.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace BootstrapperApp
{
    static class Log
    {
        static BootstrapperApplication _app;

        /// <summary>
        /// Must run before any other method: until then _app is null and every log call throws
        /// NullReferenceException.
        /// </summary>
        public static void Init(BootstrapperApplication app)
        {
            _app = app;
        }

        static void _Log(LogLevel level, string str)
        {
            _app.Engine.Log(level, "<Brisavia> " + str);
        }

        public static void Standard(string str)
        {
            _Log(LogLevel.Standard, str);
        }

        /// <summary>
        /// Exception overloads write two entries: the message with the exception text, then its
        /// stack trace.
        /// </summary>
        public static void Standard(string str, Exception e)
        {
            _Log(LogLevel.Standard, $"{str}: {e.Message}");
            _Log(LogLevel.Standard, e.StackTrace);
        }

        public static void Error(string str)
        {
            _Log(LogLevel.Error, str);
        }

        public static void Error(string str, Exception e)
        {
            _Log(LogLevel.Error, $"{str}: {e.Message}");
            _Log(LogLevel.Error, e.StackTrace);
        }

        public static void Verbose(string str)
        {
            _Log(LogLevel.Verbose, str);
        }

        public static void Debug(string str)
        {
            _Log(LogLevel.Debug, str);
        }
    }
}
