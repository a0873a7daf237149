/*
 * Reads the printer list from the application's configuration file. PrinterInfoConfig is the
 * "PrintersInfo" section, holding PrinterInfoElement entries keyed by dbName, each with five
 * required attributes. GetConfig falls back to an empty section when the file has none.
 */
using System.Configuration;

namespace BootstrapperApp
{
    /// <summary>
    /// Holds custom properties. This object can be serialized.
    /// </summary>
    public class PrinterInfoElement : ConfigurationElement
    {
        [ConfigurationProperty("displayName", IsRequired = true)]
        public string DisplayName => this["displayName"] as string;

        [ConfigurationProperty("defaultIp", IsRequired = true)]
        public string DefaultIp => this["defaultIp"] as string;


        [ConfigurationProperty("dbName", IsRequired = true)]
        public string DbName => this["dbName"] as string;

        [ConfigurationProperty("obfuscateName", IsRequired = true)]
        public string ObfuscateName => this["obfuscateName"] as string;

        [ConfigurationProperty("isReleased", IsRequired = true)]
        public bool? IsReleasedPrinter => this["isReleased"] as bool?;
    }

    /// <summary>
    /// Defines the collection of configuration objects.
    /// </summary>
    public class PrinterInfoElements : ConfigurationElementCollection
    {
        public PrinterInfoElement this[int index]
        {
            get { return BaseGet(index) as PrinterInfoElement; }
            // Replaces the element at the index: any existing one is removed and the new one
            // inserted at the same position.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Looks up by key, which is DbName; the getter returns null when no element has that key.
        /// </summary>
        public new PrinterInfoElement this[string responseString]
        {
            get { return (PrinterInfoElement) BaseGet(responseString); }
            set
            {
                // An element with the same key is removed first, and the replacement is appended,
                // so it moves to the end of the collection.
                if (BaseGet(responseString) != null)
                {
                    BaseRemoveAt(BaseIndexOf(BaseGet(responseString)));
                }
                BaseAdd(value);
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new PrinterInfoElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // DbName is the identity key, so it is the value the string indexer matches.
            return ((PrinterInfoElement) element).DbName;
        }
    }

    /// <summary>
    /// Define the custom section.
    /// </summary>
    public class PrinterInfoConfig : ConfigurationSection
    {
        public static PrinterInfoConfig GetConfig()
        {
            // A missing section gives a new, empty PrinterInfoConfig instead of null.
            return (PrinterInfoConfig) ConfigurationManager.GetSection("PrintersInfo") ?? new PrinterInfoConfig();
        }

        [ConfigurationProperty("PrinterInfoElements")]
        [ConfigurationCollection(typeof (PrinterInfoElements), AddItemName = "PrinterInfoElement")]
        public PrinterInfoElements PrinterInfoElements => this["PrinterInfoElements"] as PrinterInfoElements;
    }
}
