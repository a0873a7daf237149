/*
 * Loads all translations when constructed and serves them according to the current UI culture.
 * ReadTranslationFile walks the elements of an index XML file; each one names a culture, a section
 * and a data file in the same directory. Every distinct culture is recorded.
 * ReadTranslationSection then loads the named file and stores each key/value pair under a key
 * built by CombinedKey. Translate builds the same key from Thread.CurrentThread.CurrentUICulture
 * and throws when there is no entry for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Jaldetia.Common.Utilities.Helpers;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.Translation
{
    public class XmlTranslationProvider : ITranslationProvider
    {
        public XmlTranslationProvider(string xmlPath)
        {
            if (string.IsNullOrEmpty(xmlPath)) throw new ArgumentNullException(nameof(xmlPath));
            if (!File.Exists(xmlPath)) throw new FileNotFoundException("Translation definition file not found", xmlPath);

            ReadTranslationFile(xmlPath);
        }

        public IEnumerable<CultureInfo> Languages => _cultureInfos;

        public object Translate(string key, string section)
        {
            // Example: with UI culture de-DE, section Main and key Save, the lookup key is
            // de-DE-Main-Save; there is no fallback to a parent or invariant culture.
            var combinedKey = CombinedKey(Thread.CurrentThread.CurrentUICulture, section, key);
            if (_stringDictionary.TryGetValue(combinedKey, out var value))
            {
                return value;
            }

            throw new Exception($"No translation found for {combinedKey}");
        }

        private void ReadTranslationFile(string xmlPath)
        {
            var directory = Path.GetDirectoryName(xmlPath);
            // The data files named in the index are resolved against this directory.
            if(string.IsNullOrEmpty(directory)) throw new DirectoryNotFoundException("Unable to translation directory");
            
            XmlDocument document = new XmlDocument();
            document.Load(xmlPath);

            // The document must have a root element. A leading XML declaration or comment is
            // skipped.
            if (document.DocumentElement is not XmlElement translationRoot) throw new InvalidOperationException("Unable to get translation xml root");

            foreach (XmlElement languageSectionNode in translationRoot.GetElements())
            {
                var cultureInfo = new CultureInfo(XmlHelper.GetAttribute(languageSectionNode, "culture"));
                // The culture list holds no duplicates, but several index entries may share a
                // culture, each adding its own section.
                if (!_cultureInfos.Contains(cultureInfo)) _cultureInfos.Add(cultureInfo);

                ReadTranslationSection(cultureInfo, languageSectionNode, directory);
            }
        }

        private void ReadTranslationSection(CultureInfo cultureInfo, XmlElement node, string directory)
        {
            var section = XmlHelper.GetAttribute(node, "section");
            var fileName = XmlHelper.GetAttribute(node, "file");

            var document = new XmlDocument();
            document.Load(Path.Combine(directory, fileName));

            if (document.DocumentElement is not XmlElement translationRoot) throw new InvalidOperationException("Unable to get translation xml root");

            foreach (XmlElement translationNode in translationRoot.GetElements())
            {
                // Dictionary.Add throws ArgumentException if the same culture, section and key
                // combination appears twice, even across different files.
                _stringDictionary.Add(CombinedKey(cultureInfo, section, XmlHelper.GetAttribute(translationNode, "key")), XmlHelper.GetAttribute(translationNode, "value"));
            }
        }

        private static string CombinedKey(CultureInfo cultureInfo, string section, string key)
        {
            return $"{cultureInfo.Name}-{section}-{key}";
        }

        /// <summary>
        /// Cultures in the order they are first met in the index; exposed through Languages.
        /// </summary>
        private readonly IList<CultureInfo> _cultureInfos = new List<CultureInfo>();
        private readonly IDictionary<string, string> _stringDictionary = new Dictionary<string, string>();
    }
}
