using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(string message)
        {
            Write(LogLevel.Info, message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(Exception exception)
        {
            Write(LogLevel.Error, exception?.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(LogLevel logLevel, string message)
        {
            Write(logLevel, message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(LogLevel logLevel, Func<string> message)
        {
            Write(logLevel, message?.Invoke());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(LogLevel level, string format, params object[] args)
        {
            Write(level, args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Debug(string message)
        {
            Write(LogLevel.Debug, message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write(LogLevel level, string text)
        {
            level = (LogLevel)((int)level & 0xFF);
            if (level < (LogLevel)((int)LoggerSettings.LogLevel & 0xFF))
            {
                return;
            }

            // Frame 0 is Write, 1 the public overload, 2 the caller.
            var frame = new StackFrame(2, true);
            MethodBase method = frame.GetMethod();
            Type type = method?.DeclaringType;
            string methodName = InnerName(method?.Name);

            // Lambdas, iterators and async methods run in compiler-made types: "<Method>d__5",
            // "<>c__DisplayClass5_0".
            while (type != null && type.Name.StartsWith("<") && type.DeclaringType != null)
            {
                if (!type.Name.StartsWith("<>"))
                {
                    methodName = InnerName(type.Name);
                }

                type = type.DeclaringType;
            }

            ILogger[] loggers = Manager.Loggers;
            if (loggers.Length == 0)
            {
                NLog.LogManager.GetLogger(type?.FullName ?? nameof(Logger)).Log(ToNLogLevel(level), text);
                return;
            }

            var message = new LogMessage(level, text, type?.Name, methodName, frame.GetFileLineNumber());
            foreach (ILogger logger in loggers)
            {
                logger.Publish(message);
            }
        }

        /// <summary>"&lt;Run&gt;b__0" gives "Run"; a plain name is returned as it is.</summary>
        private static string InnerName(string name)
        {
            return name != null && name.StartsWith("<") && name.IndexOf('>') > 1 ? name.Substring(1, name.IndexOf('>') - 1) : name;
        }

        private static NLog.LogLevel ToNLogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Sniff:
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
