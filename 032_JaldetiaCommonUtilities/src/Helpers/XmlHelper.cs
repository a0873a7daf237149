using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Jaldetia.Common.Utilities.Helpers
{
    /// <summary>Reads attributes and child elements of XML nodes.</summary>
    public static class XmlHelper
    {
        /// <summary>The value of the named attribute; a missing attribute throws <see cref="XmlException"/>.</summary>
        public static string GetAttribute(XmlNode node, string name)
        {
            var attribute = node.Attributes?[name];
            if (attribute == null) throw new XmlException($"Attribute '{name}' not found on element '{node.Name}'");

            return attribute.Value;
        }

        /// <summary>The child elements of the node, in document order, without comments or text.</summary>
        public static IEnumerable<XmlElement> GetElements(this XmlNode node)
        {
            return node.ChildNodes.OfType<XmlElement>();
        }
    }
}
