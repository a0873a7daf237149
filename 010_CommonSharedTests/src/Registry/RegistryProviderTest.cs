/*
 * Checks RegistryProvider.GetChildKeyNames against the live Windows registry. Blank paths must be
 * rejected as bad arguments, and the listed base keys other than HKEY_LOCAL_MACHINE must be
 * rejected as unsupported. A missing key under HKEY_LOCAL_MACHINE must raise
 * RegistryKeyNotFoundException, and HKEY_LOCAL_MACHINE itself must yield the same child names as
 * reading it through Microsoft.Win32 directly.
 */
using System;
using System.Linq;
using Common.Shared.Registry;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;

namespace Common.Shared.Tests.Registry
{
    [TestClass]
    public class RegistryProviderTest
    {
        [TestClass]
        public class WhenGettingChildKeys
        {
            [TestClass]
            public class AndKeyIsNullEmptyOrWhitespace
            {
                [TestMethod]
                public void ShouldThrow()
                {
                    // Given
                    var registryProvider = new RegistryProvider();

                    // Null, empty and whitespace-only paths must each throw.
                    // Throw<ArgumentException> also accepts derived types such as
                    // ArgumentNullException, but ParamName must be parentKeyFullPath in every
                    // case.
                    var paramValues = new[] { null, "", "   " };

                    // Expect + When + Then
                    foreach (var paramValue in paramValues)
                    {
                        Action action = () => registryProvider.GetChildKeyNames(paramValue);

                        action.Should().Throw<ArgumentException>().Where(x => x.ParamName == "parentKeyFullPath");
                    }
                }
            }

            [TestClass]
            public class AndKeyHasUnsupportedBaseKey
            {
                [TestMethod]
                public void ShouldThrow()
                {
                    // Given
                    var registryProvider = new RegistryProvider();

                    var paramValues = new[]
                    {
                        "HKEY_CLASSES_ROOT",
                        "HKEY_CURRENT_USER",
                        "HKEY_USERS",
                        "HKEY_CURRENT_CONFIG",
                        "NONEXISTENT_RANDOM_" + Guid.NewGuid().ToString("D").ToUpper()
                    };

                    // Expect + When + Then
                    foreach (var paramValue in paramValues)
                    {
                        Action action = () => registryProvider.GetChildKeyNames(paramValue);

                        // The message must match exactly, with the input echoed in quotes. A
                        // made-up hive name gets the same message as a real but rejected one.
                        action.Should().Throw<NotSupportedException>().Where(x => x.Message ==
                                                                                  $"The specified base registry key '{paramValue}' is not supported.");
                    }
                }
            }

            [TestClass]
            public class AndBaseKeyIsSupported
            {
                [TestClass]
                public class AndKeyDoesNotExist
                {
                    [TestMethod]
                    public void ShouldThrow()
                    {
                        // Given
                        var registryProvider = new RegistryProvider();

                        // A fresh GUID under HKEY_LOCAL_MACHINE names a key that should not exist.
                        Action action =
                            () => registryProvider.GetChildKeyNames($"HKEY_LOCAL_MACHINE\\{Guid.NewGuid()}");

                        action.Should().Throw<RegistryKeyNotFoundException>();
                    }
                }

                [TestClass]
                public class AndKeyExists
                {
                    [TestMethod]
                    public void ShouldReturnCorrectValues()
                    {
                        // Given
                        var registryProvider = new RegistryProvider();

                        // The expected names are read directly at test time, so the test does not
                        // depend on what the machine contains. BeEquivalentTo then compares them
                        // without regard to order.
                        var expectedKeyNames = Microsoft.Win32.Registry.LocalMachine.GetSubKeyNames();

                        // When
                        var keyNames = registryProvider.GetChildKeyNames("HKEY_LOCAL_MACHINE");

                        // Then
                        keyNames.Should().BeEquivalentTo(expectedKeyNames);
                    }
                }
            }
        }
    }
}
