/*
 * Checks that upgrading a configuration at schema "1.0" applies every migration in turn, up to
 * "1.32". Afterwards it asserts settings that are expected once the upgrade has run.
 */
using System;
using System.Collections.Generic;
using Common.Business.Configuration;
using Common.Hardware;
using Common.Hardware.Configuration;
using Cyclone.Business.Configurations;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Business.Tests
{
    [TestClass]
    public class SystemConfigurationTests
    {
        [TestMethod]
        public void Upgrade_FromOneZero_RunsEveryMigrationToTheCurrentVersion()
        {
            // Both boards are present, so steps that change board settings have objects to work
            // on.
            var configuration = new SystemConfiguration
            {
                SchemaVersion = "1.0",
                HardwareConfiguration = new HardwareConfiguration
                {
                    MainBoardConfiguration = new MainBoardConfiguration(),
                    HeadBoardConfiguration = new HeadBoardConfiguration(),
                },
            };
            var messages = new List<string>();

            // Upgrade returns true here and can append to the list passed by ref.
            configuration.Upgrade(ref messages).Should().BeTrue();

            configuration.SchemaVersion.Should().Be("1.32");
            configuration.HardwareConfiguration.MainBoardConfiguration.PauseCancelTimeout.Should().Be(TimeSpan.FromSeconds(180));
            // Every sort category must carry "General" as its second item, and the list must not
            // be empty.
            configuration.PrimitiveSortCategories.Should().NotBeEmpty().And.OnlyContain(c => c.Item2 == "General");
            configuration.StateTransitionTimeout.Should().Be(TimeSpan.FromSeconds(120));
            configuration.GmEngineType.Should().Be(GmEngineType.Golden);
        }
    }
}
