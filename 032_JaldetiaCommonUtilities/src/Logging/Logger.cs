using System;
using System.Diagnostics;
using System.Reflection;
using Jaldetia.Common.Utilities.Logging.Interfaces;

namespace Jaldetia.Common.Utilities.Logging
{
    /// <summary>
    /// Application-wide log entry point. Messages at or above <see cref="LoggerSettings.LogLevel"/>
    /// are published to the loggers of <see cref="Manager"/>; while none is added they go to NLog.
    /// </summary>
    public sealed class Logger : LoggerSettings
    {
        private Logger()
        {
        }

        public static LoggerManager Manager { get; } = new LoggerManager();

        public static void Log(string message)
        {
            Write(LogLevel.Info, message);
        }

        public static void Log(Exception exception)
        {
            Write(LogLevel.Error, exception?.ToString());
        }

        public static void Log(LogLevel level, string message)
        {
            Write(level, message);
        }

        public static void Log(LogLevel level, string format, params object[] args)
        {
            Write(level, args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public static void Debug(string message)
        {
            Write(LogLevel.Debug, message);
        }

        private static void Write(LogLevel level, string text)
        {
            if (level < LoggerSettings.LogLevel)
            {
                return;
            }

            // Frame 0 is Write, 1 the public overload, 2 the caller.
            var frame = new StackFrame(2, true);
            MethodBase method = frame.GetMethod();
            Type type = method?.DeclaringType;
            string methodName = method?.Name;

            // Lambdas, iterators and async methods run in compiler-made types named "<Method>d__N".
            while (type != null && type.Name.StartsWith("<") && type.DeclaringType != null)
            {
                methodName = type.Name.Substring(1, Math.Max(0, type.Name.IndexOf('>') - 1));
                type = type.DeclaringType;
            }

            var message = new LogMessage(level, text, type?.Name, methodName, frame.GetFileLineNumber());
            ILogger[] loggers = Manager.Loggers;
            if (loggers.Length == 0)
            {
                NLog.LogManager.GetLogger(type?.FullName ?? nameof(Logger)).Log(ToNLogLevel(level), text);
                return;
            }

            foreach (ILogger logger in loggers)
            {
                logger.Publish(message);
            }
        }

        private static NLog.LogLevel ToNLogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Trace:
                    return NLog.LogLevel.Trace;
                case LogLevel.Debug:
                    return NLog.LogLevel.Debug;
                case LogLevel.Info:
                    return NLog.LogLevel.Info;
                case LogLevel.Warn:
                    return NLog.LogLevel.Warn;
                case LogLevel.Error:
                    return NLog.LogLevel.Error;
                default:
                    return NLog.LogLevel.Fatal;
            }
        }
    }

    /// <summary>
    /// Holds the level threshold of <see cref="Logger"/>; kept in a base class so that
    /// "using static Logger" does not import a LogLevel member that hides the LogLevel type.
    /// </summary>
    public abstract class LoggerSettings
    {
        /// <summary>Lowest level that is written.</summary>
        public static LogLevel LogLevel { get; set; } = LogLevel.Trace;
    }
}
