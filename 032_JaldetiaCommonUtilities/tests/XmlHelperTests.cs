/*
 * Checks that GetElements yields only the element children of a node, skipping the comment and
 * text between them. It also checks that XmlHelper.GetAttribute returns an attribute's value and
 * throws XmlException when the attribute is absent.
 */
using System;
using System.Linq;
using System.Xml;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class XmlHelperTests
    {
        [TestMethod]
        public void GetElements_SkipsCommentsAndText_AndGetAttributeThrowsWhenMissing()
        {
            var document = new XmlDocument();
            // The comment and the text node sit between the elements, so skipping them shows in
            // the result.
            document.LoadXml("<root><!-- note --><a key=\"k1\"/>text<b key=\"k2\"/></root>");

            var elements = document.DocumentElement.GetElements().ToList();

            elements.Select(e => e.Name).Should().Equal("a", "b");
            elements.Select(e => XmlHelper.GetAttribute(e, "key")).Should().Equal("k1", "k2");
            Action missing = () => XmlHelper.GetAttribute(elements[0], "value");
            missing.Should().Throw<XmlException>();
        }
    }
}
