/*
 * Checks that JsonErrorMessage turns the simulated firmware's active error into one ErrorData with
 * defaults filled in, drops an entry marked cleared, and gives no errors for an object without an
 * errors list.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Hardware.Messages;
using Common.Hardware.Simulation.Devices;
using Common.Services.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Tests
{
    [TestClass]
    public class JsonErrorMessageTests
    {
        [TestMethod]
        public void ActiveErrorsOfTheSimulatedFirmware_BecomeErrorData_ClearedOnesAndNoListSkipped()
        {
            var message = new SimulatedFirmwareErrors(new Dictionary<uint, Error>()).GetActiveErrorJsonMessage(0x10700003, "axis");
            var response = (JObject)message["response"];
            ((JArray)response["errors"]).Add(new JObject { ["code"] = 7, ["cleared"] = true });

            // Single also proves that the cleared entry with code 7 was skipped.
            var error = new JsonErrorMessage(response).Errors.Single();

            (error.Code, error.TimesThrown, error.Line, error.IsFwTimeStampSupported).Should().Be((0x10700003u, 1, 430u, true));
            error.Function.Should().Be("_devices_thread_entry");
            // An empty object has no errors member, so it takes the early return.
            new JsonErrorMessage(new JObject()).Errors.Should().BeEmpty();
        }
    }
}
