/*
 * Runs Logger against an in-memory NLog target and a list logger. With no logger added, messages
 * at or above the Debug threshold reach NLog under their base level, named after the test class.
 * Once a logger is added, NLog receives nothing more, and the logger gets the message with its
 * caller class and method.
 */
using System.Collections.Generic;
using System.Linq;
using FluentAssertions;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Logging.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NLog.Config;
using NLog.Targets;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class LoggerTests
    {
        private class ListLogger : ILogger
        {
            public readonly List<ILogMessage> Messages = new List<ILogMessage>();

            public void Publish(ILogMessage message) => this.Messages.Add(message);
        }

        // One test, because the loggers added to Logger.Manager stay for the whole run.
        [TestMethod]
        public void Log_GoesToNLogUntilALoggerIsAdded_AtOrAboveTheSetLevel()
        {
            var memory = new MemoryTarget { Layout = "${level}|${logger}|${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(memory);
            NLog.LogManager.Configuration = config;

            Logger.LogLevel = LogLevel.Debug;
            // Trace is below the Debug threshold, so this message is dropped before any output.
            Logger.Log(LogLevel.Trace, "dropped");
            // Dbg is 0x200 | Debug; masking to the low byte leaves Debug, which passes the
            // threshold and becomes the first NLog line.
            Logger.Log(LogLevel.Dbg, "debug {0}", 1);
            Logger.Log(LogLevel.Warning, "warning");
            // Critical masks to Fatal, which ToNLogLevel maps to NLog's Fatal.
            Logger.Log(LogLevel.Critical, "critical");
            Logger.Log(new System.InvalidOperationException("boom"));

            memory.Logs.Should().HaveCount(4);
            memory.Logs[0].Should().Be($"Debug|{typeof(LoggerTests).FullName}|debug 1");
            memory.Logs[1].Should().StartWith("Warn|");
            memory.Logs[2].Should().StartWith("Fatal|");
            memory.Logs[3].Should().StartWith("Error|").And.Contain("boom");

            var logger = new ListLogger();
            Logger.Manager.AddLogger(logger);
            Logger.Log(LogLevel.Information, "to the logger");

            memory.Logs.Should().HaveCount(4);
            ILogMessage message = logger.Messages.Single();
            message.Level.Should().Be(LogLevel.Info);
            message.Text.Should().Be("to the logger");
            message.CallingClass.Should().Be(nameof(LoggerTests));
            message.CallingMethod.Should().Be(nameof(this.Log_GoesToNLogUntilALoggerIsAdded_AtOrAboveTheSetLevel));
            // Restores the default threshold so later tests see Trace again.
            Logger.LogLevel = LogLevel.Trace;
        }
    }
}
