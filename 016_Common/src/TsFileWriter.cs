/*
 * Writes a Qt Linguist TS XML file in UTF-8 with a TS root element of version 2.1. Calls go in
 * this order: the constructor, optionally WriteContext, WriteLine for each message, then
 * CloseFile, which ends the open elements and closes the file.
 */
using System.Text;
using System.Xml;

namespace Common
{
    public class TsFileWriter
    {
        private readonly XmlTextWriter _tsFile;
        /// <summary>
        /// Records whether a context element is still open. CloseFile ends one context only when
        /// this is set.
        /// </summary>
        private bool _contextExists;

        private const string TranslationTypeF = "finished";
        private const string TranslationTypeU = "unfinished";

        public TsFileWriter(string fullPath, string language)
        {
            _tsFile = new XmlTextWriter(fullPath, Encoding.UTF8) {Formatting = Formatting.Indented};
            _tsFile.WriteStartDocument();
            _tsFile.WriteDocType("TS", null, null, null);
            _tsFile.WriteStartElement("TS");
            _tsFile.WriteAttributeString("version", "2.1");
        }

        /// <summary>
        /// The context element stays open so the following messages nest inside it.
        /// </summary>
        public void WriteContext(string contextName)
        {
            _tsFile.WriteStartElement("context");
            _tsFile.WriteStartElement("name");
            _tsFile.WriteName(contextName);
            _tsFile.WriteEndElement();
            _contextExists = true;
        }

        public void WriteLine(string source, string translation)
        {
            // A non-empty translation is marked finished. A null or empty one is marked
            // unfinished.
            string translationType = !string.IsNullOrEmpty(translation) ? TranslationTypeF : TranslationTypeU;

            _tsFile.WriteStartElement("message");
            _tsFile.WriteStartElement("source");
            _tsFile.WriteString(source);
            _tsFile.WriteEndElement();
            // The text goes through WriteRaw, which does not escape, so &, < and > are escaped by
            // hand first. Caller text "A & B&#xA;" becomes "A &amp;amp; B&amp;#xA;", and the last
            // Replace restores it to "A &amp; B&#xA;".
            _tsFile.WriteStartElement("translation");
            _tsFile.WriteAttributeString("type", translationType);
            // WriteRaw is used instead of WriteString in order to avoid replacing any non-supported utf characters
            // Markup characters are escaped; the "&#xA;" line breaks that the callers put in are kept.
            _tsFile.WriteRaw(translation?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("&amp;#xA;", "&#xA;"));
            _tsFile.WriteEndElement();
            _tsFile.WriteEndElement();
        }

        public void CloseFile()
        {
            if (_contextExists)
            {
                // This must happen before the TS root element is ended below, because XML elements
                // close in reverse order.
                _tsFile.WriteEndElement();
                _contextExists = false;
            }
            _tsFile.WriteEndElement();
            // Until this runs, the file is not closed.
            _tsFile.Close();
        }
    }
}
