// Stands in for AvalonEdit's TextDocument: the text as one string, its lines counted on demand, no undo history.
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>The text an editor shows; every change raises TextChanged.</summary>
    public sealed class TextDocument
    {
        private string _text = string.Empty;

        public event EventHandler TextChanged;

        public string Text
        {
            get => _text;
            set => Replace(0, _text.Length, value ?? string.Empty);
        }

        public int TextLength => _text.Length;

        public int LineCount => Lines.Count;

        public UndoStack UndoStack { get; } = new UndoStack();

        /// <summary>The lines split at "\r\n", "\n" or "\r"; the last line has no delimiter.</summary>
        public IList<DocumentLine> Lines
        {
            get
            {
                var lines = new List<DocumentLine>();
                var start = 0;
                for (var i = 0; i < _text.Length; i++)
                {
                    if (_text[i] == '\r' || _text[i] == '\n')
                    {
                        var delimiter = _text[i] == '\r' && i + 1 < _text.Length && _text[i + 1] == '\n' ? 2 : 1;
                        lines.Add(new DocumentLine(lines.Count + 1, start, i - start, delimiter));
                        i += delimiter - 1;
                        start = i + 1;
                    }
                }

                lines.Add(new DocumentLine(lines.Count + 1, start, _text.Length - start, 0));
                return lines;
            }
        }

        public DocumentLine GetLineByOffset(int offset)
        {
            var lines = Lines;
            var index = lines.Count - 1;
            while (lines[index].Offset > offset)
            {
                index--;
            }

            return lines[index];
        }

        public string GetText(int offset, int length) => _text.Substring(offset, length);

        public void Insert(int offset, string text) => Replace(offset, 0, text);

        public void Remove(int offset, int length) => Replace(offset, length, string.Empty);

        public void Replace(int offset, int length, string text)
        {
            _text = _text.Remove(offset, length).Insert(offset, text);
            TextChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>One line of a document: where it starts, its length without and with its delimiter.</summary>
    public sealed class DocumentLine
    {
        internal DocumentLine(int lineNumber, int offset, int length, int delimiterLength)
        {
            LineNumber = lineNumber;
            Offset = offset;
            Length = length;
            TotalLength = length + delimiterLength;
        }

        public int LineNumber { get; }

        public int Offset { get; }

        public int Length { get; }

        public int TotalLength { get; }
    }

    /// <summary>The undo settings of a document; no history is kept.</summary>
    public sealed class UndoStack
    {
        public int SizeLimit { get; set; } = int.MaxValue;
    }
}
