/*
 * Checks that CSOTP.CreateSignature turns a token into a six-character code drawn only from the
 * listed characters, gives the same code each time for the same token, and gives a different code
 * for another token.
 */
using System.Linq;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CSPasswordGenerator.Tests
{
    [TestClass]
    public class CSOTPTest
    {
        private const string Dictionary = "ABCDEFHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890";

        [TestMethod]
        public void CreateSignature_GivesSixDictionaryCharacters_StableForOneTokenAndOtherForAnother()
        {
            var code = CSOTP.CreateSignature("PRINTER-0001");

            code.Should().HaveLength(6);
            code.All(c => Dictionary.Contains(c)).Should().BeTrue();
            CSOTP.CreateSignature("PRINTER-0001").Should().Be(code);
            CSOTP.CreateSignature("PRINTER-0002").Should().NotBe(code);
        }
    }
}
