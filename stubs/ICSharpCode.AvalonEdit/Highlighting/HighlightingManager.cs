// Stands in for AvalonEdit's highlighting registry and .xshd loader: a definition keeps its name; nothing is coloured.
using System.Collections.Generic;
using System.Xml;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>A syntax highlighting definition.</summary>
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    /// <summary>Finds definitions by name.</summary>
    public interface IHighlightingDefinitionReferenceResolver
    {
        IHighlightingDefinition GetDefinition(string name);
    }

    /// <summary>The definitions registered by name (the file extensions are not kept).</summary>
    public class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        private readonly Dictionary<string, IHighlightingDefinition> _byName = new Dictionary<string, IHighlightingDefinition>();

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            _byName[name] = highlighting;
        }

        public IHighlightingDefinition GetDefinition(string name) => _byName.TryGetValue(name, out var definition) ? definition : null;
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    /// <summary>Reads .xshd syntax definitions.</summary>
    public static class HighlightingLoader
    {
        /// <summary>The definition named by the SyntaxDefinition root element's name attribute.</summary>
        public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
        {
            reader.MoveToContent();
            if (reader.LocalName != "SyntaxDefinition")
            {
                throw new XmlException("Expected a SyntaxDefinition element, found " + reader.LocalName);
            }

            return new Definition(reader.GetAttribute("name"));
        }

        private class Definition : IHighlightingDefinition
        {
            public Definition(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public override string ToString() => Name;
        }
    }
}
