/*
 * Checks that JSON written and read with a shared settings object restores concrete classes behind
 * interface-typed members. Each test serializes an object graph and reads it back through
 * RoundTrip. It then asserts that the runtime types and chosen values came back. One check also
 * feeds hand-written JSON with an unknown sequence type and expects a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Configuration;
using Common.Business.Configuration.Logical;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;
using Common.Services;
using Common.Services.Configurations;
using Common.Services.Interfaces;
using Common.Services.Models;
using Cyclone.Business.Configurations;
using Cyclone.Business.Configurations.Converters;
using Cyclone.Business.Interfaces.Configurations;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Cyclone.Business.Tests
{
    [TestClass]
    public class CycloneJsonConverterTests
    {
        /// <summary>
        /// Both directions use these settings, so enums are written and read as camel-case strings.
        /// The custom converter takes part in both passes.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter { NamingStrategy = new CamelCaseNamingStrategy() }, new CycloneJsonConverter() }
        };

        /// <summary>
        /// Serializes and then deserializes with the same settings, so an assertion sees only what
        /// survived the JSON text.
        /// </summary>
        private static T RoundTrip<T>(object value) =>
            JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, Settings), Settings);

        [TestMethod]
        public void SystemConfiguration_InterfacesAreReadIntoTheirClasses()
        {
            var converter = new CycloneJsonConverter();
            // The converter claims the interface but not the concrete class. The default
            // serializer therefore builds SystemConfiguration itself and hands only
            // interface-typed members to the converter.
            converter.CanConvert(typeof(ISystemConfiguration)).Should().BeTrue();
            converter.CanConvert(typeof(SystemConfiguration)).Should().BeFalse();

            var read = RoundTrip<SystemConfiguration>(new SystemConfiguration
            {
                HardwareConfiguration = new HardwareConfiguration { MainBoardConfiguration = new MainBoardConfiguration() },
                ApplicationConfiguration = new ApplicationConfiguration { JsonInitialDirectory = "json" },
                TcpConfiguration = new TcpConfiguration { Port = 50051 },
            });

            // BeOfType proves the interface-typed board property was built as the concrete class,
            // not left null or given another type.
            read.HardwareConfiguration.MainBoardConfiguration.Should().BeOfType<MainBoardConfiguration>();
            read.ApplicationConfiguration.JsonInitialDirectory.Should().Be("json");
            read.TcpConfiguration.Port.Should().Be(50051);
        }

        [TestMethod]
        public void Sequences_AreReadBySequenceTypeAndOperationsByPrimitive()
        {
            // The list mixes two operation classes, so reading it back must pick each element's
            // class separately.
            var operations = new List<IOperationConfiguration>
            {
                new RollerConfiguration("roll", 1, 2, 1.5f, TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(4), true, false),
                new SelectionConfiguration(),
            };
            var maintenance = new MaintenanceSequenceConfiguration(new List<IOperationSequenceConfiguration>
            {
                new WizardSequenceConfiguration("wizard", Guid.NewGuid(), "", true, 0, 3, operations),
            });

            // Single also asserts that exactly one sequence came back.
            var sequence = RoundTrip<MaintenanceSequenceConfiguration>(maintenance).OperationSequenceConfigurations.Single();

            sequence.Should().BeOfType<WizardSequenceConfiguration>().Which.Name.Should().Be("wizard");
            sequence.OperationConfigurations[0].Should().BeOfType<RollerConfiguration>().Which.Rps.Should().Be(1.5f);
            sequence.OperationConfigurations[1].Should().BeOfType<SelectionConfiguration>();

            // The sequence type names nothing known. The read must throw
            // InvalidOperationException, and the wildcard pattern requires the message to end with
            // that name.
            Action unknownType = () => JsonConvert.DeserializeObject<OperationSequenceConfigurationWrapper>(
                "{\"OperationSequenceConfiguration\":{\"SequenceType\":\"nosuch\"}}", Settings);
            unknownType.Should().Throw<InvalidOperationException>().WithMessage("*nosuch");
        }

        [TestMethod]
        public void ValueArrays_ElementsAreReadByValueType()
        {
            // The elements are typed only by the interface. Each one must come back as its own
            // class with its value: 5 and "a".
            var read = RoundTrip<IParameterValue[]>(new IParameterValue[]
            {
                new IntegerParameterValue(ParameterIDs.ActiveChannelNumber, 5),
                new StringParameterValue(ParameterIDs.ActiveChannelNumber, "a"),
            });

            read[0].Should().BeOfType<IntegerParameterValue>().Which.Value.Should().Be(5);
            read[1].Should().BeOfType<StringParameterValue>().Which.Value.Should().Be("a");
        }
    }
}
