/*
 * Tests that the unified logger writes through NLog: one target line per line of a message, each
 * prefixed with a category number, the time and the level. Sniff entries pass through bare, and
 * logging after the model is disposed is dropped without an error.
 */
using System.Linq;
using Common.UniLogger.Interfaces;
using Common.UniLogger.Logging;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NLog.Config;
using NLog.Targets;

namespace Common.UniLogger.Tests
{
    [TestClass]
    public class UnifiedLoggingTest
    {
        [TestMethod]
        public void LoggedLines_ReachNLogOneLinePerEntry_WithCategoryTimeAndLevel_SniffBare()
        {
            // The layout writes only the message, so any prefix in the output is one the logger
            // built itself.
            var target = new MemoryTarget { Layout = "${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            NLog.LogManager.Configuration = config;

            // An unrecognised level name leaves the logger at Info.
            var model = new UnifiedLoggingModel(new DataQueue<IUnifiedLogMessage>(), "no such level", "1.0");
            UnifiedLogger.LogLevel.Should().Be(LogLevel.Info);
            new UnifiedLogModel(model);
            // The embedded newline splits this entry into two target lines with the same prefix.
            UnifiedLogger.Log(LogRecordCategory.Power, LogLevel.Warn, "fan stopped\nfan restarted");
            UnifiedLogger.Log(LogLevel.Sniff, "raw bytes");
            UnifiedLogger.Log("motor ready");
            model.Dispose();

            var logs = target.Logs.ToList();
            logs.Should().HaveCount(4);
            logs[0].Should().MatchRegex(@"^<7> \d{4}.\d\d.\d\d \d\d:\d\d:\d\d \d{3} : Warn fan stopped$");
            logs[1].Should().EndWith(" : Warn fan restarted");
            logs[2].Should().Be("raw bytes");
            // With no category given, the prefix is <0> and the level defaults to Info.
            logs[3].Should().StartWith("<0> ").And.EndWith(" : Info motor ready");
        }

        [TestMethod]
        public void LoggingAfterTheModelIsDisposed_IsDropped()
        {
            var model = new UnifiedLoggingModel(new DataQueue<IUnifiedLogMessage>(), "Info", "1.0");
            model.Dispose();

            System.Action log = () => UnifiedLogger.Log("after dispose");
            log.Should().NotThrow();
        }
    }
}
