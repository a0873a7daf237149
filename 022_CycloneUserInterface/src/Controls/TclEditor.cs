/*
 * Tcl text editor that loads a highlighting definition embedded in the assembly, registers it for
 * the .tcl extension and applies it, then sets a dark colour scheme and four-space indentation.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Xml;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Indentation;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;

namespace Cyclone.UserInterface.Controls;

public class TclEditor : TextEditor
{
    public TclEditor()
    {
        // https://github.com/icsharpcode/AvalonEdit/wiki/XSHD-specification
        IHighlightingDefinition customHighlighting;
        using (Stream stream = typeof(TclEditor).Assembly.GetManifestResourceStream("Cyclone.UserInterface.Views.Resources.TCLTomorrowNight.xshd"))
        {
            // A missing resource stops construction with an exception rather than leaving the
            // editor without highlighting.
            if (stream == null)
                throw new InvalidOperationException("Could not find embedded resource");
            using XmlReader reader = new XmlTextReader(stream);
            // Loading finishes while the stream is still open, and the finished definition is kept
            // after the using block disposes the stream.
            customHighlighting = HighlightingLoader.Load(reader, HighlightingManager.Instance);
        }
        // and register it in the HighlightingManager
        HighlightingManager.Instance.RegisterHighlighting("TCLTomorrowNight", new[] {".tcl"}, customHighlighting);

        SyntaxHighlighting = customHighlighting;

        TextArea.TextView.LinkTextForegroundBrush = new SolidColorBrush(Color.FromRgb(178, 148, 187));
        TextArea.Foreground = new SolidColorBrush(Color.FromRgb(197, 200, 198));
        TextArea.SelectionBrush = new SolidColorBrush(Color.FromRgb(55, 59, 65));
        // The Tab key inserts spaces, four per indent level, and a new line copies the indentation
        // of the previous line.
        Options.ConvertTabsToSpaces = true;
        Options.IndentationSize = 4;
        TextArea.IndentationStrategy = new DefaultIndentationStrategy();

    }

}
