/*
 * A text editor that loads a syntax-highlighting definition from an embedded resource when it is
 * constructed. It registers that definition with the shared HighlightingManager for the .json
 * extension, applies it along with fixed text, link and selection brushes, and sets four-space
 * indentation with tabs converted to spaces.
 */
using System.IO;
using System.Windows.Media;
using System.Xml;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Highlighting;
using Cyclone.UserInterface.Views;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Indentation;

namespace Cyclone.UserInterface.Controls
{
    public class JsonEditor : TextEditor
    {
        public JsonEditor()
        {
            IHighlightingDefinition customHighlighting;
            // The resource is looked up in the assembly containing JsonEditorView, and the stream
            // is read again for every new editor instance.
            using (Stream s = typeof(JsonEditorView).Assembly.GetManifestResourceStream("Cyclone.UserInterface.Views.Resources.JSONTomorrowNight.xshd"))
            {
                // A missing resource makes construction fail rather than leaving the editor
                // without highlighting.
                if (s == null)
                    throw new System.InvalidOperationException("Could not find embedded resource");
                using (XmlReader reader = new XmlTextReader(s))
                {
                    customHighlighting = HighlightingLoader.Load(reader, HighlightingManager.Instance);
                }
            }

            // and register it in the HighlightingManager
            HighlightingManager.Instance.RegisterHighlighting("JSONTomorrowNight", new string[] { ".json" }, customHighlighting);

            // The definition is assigned directly, so this editor uses it whatever the
            // registration above maps to the extension.
            SyntaxHighlighting = customHighlighting;

            TextArea.Foreground = new SolidColorBrush(Color.FromRgb(197, 200, 198));
            TextArea.TextView.LinkTextForegroundBrush = new SolidColorBrush(Color.FromRgb(178, 148, 187));
            TextArea.SelectionBrush = new SolidColorBrush(Color.FromRgb(55, 59, 65));

            // Tab presses insert spaces, and new lines keep the previous line's indentation
            // through the default strategy.
            Options.ConvertTabsToSpaces = true;
            Options.IndentationSize = 4;
            TextArea.IndentationStrategy = new DefaultIndentationStrategy();
        }
    }
}
