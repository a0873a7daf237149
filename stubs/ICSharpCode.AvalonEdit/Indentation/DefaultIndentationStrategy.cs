// Stands in for AvalonEdit's indentation strategies.
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Indentation
{
    /// <summary>Sets the indentation of a line, called when Enter starts a new line.</summary>
    public interface IIndentationStrategy
    {
        void IndentLine(TextDocument document, DocumentLine line);
    }

    /// <summary>Gives a new line the leading whitespace of the line before it.</summary>
    public class DefaultIndentationStrategy : IIndentationStrategy
    {
        public virtual void IndentLine(TextDocument document, DocumentLine line)
        {
            if (line.LineNumber < 2)
            {
                return;
            }

            var previous = document.Lines[line.LineNumber - 2];
            document.Replace(line.Offset, Indentation(document, line).Length, Indentation(document, previous));
        }

        private static string Indentation(TextDocument document, DocumentLine line)
        {
            var text = document.GetText(line.Offset, line.Length);
            return text.Substring(0, text.Length - text.TrimStart(' ', '\t').Length);
        }
    }
}
