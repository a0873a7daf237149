// Stands in for AvalonDock's XmlLayoutSerializer: a layout file lists the content ids of the docked contents.
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    /// <summary>
    /// Writes the manager's contents as &lt;LayoutRoot&gt;&lt;LayoutDocument|LayoutAnchorable ContentId Title/&gt;&lt;/LayoutRoot&gt;;
    /// reading raises LayoutSerializationCallback for each such element (at any depth). The tabs come from the manager's sources.
    /// </summary>
    public class XmlLayoutSerializer
    {
        public XmlLayoutSerializer(DockingManager manager)
        {
            Manager = manager;
        }

        public event System.EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        public DockingManager Manager { get; }

        public void Serialize(TextWriter writer) => ToXml().Save(writer);

        public void Serialize(string filepath) => ToXml().Save(filepath);

        public void Deserialize(Stream stream) => FromXml(XElement.Load(stream));

        public void Deserialize(TextReader reader) => FromXml(XElement.Load(reader));

        public void Deserialize(string filepath) => FromXml(XElement.Load(filepath));

        private XElement ToXml() => new XElement("LayoutRoot", Manager.Layout.Contents.Select(content =>
            new XElement(content.GetType().Name, new XAttribute("ContentId", content.ContentId ?? string.Empty), new XAttribute("Title", content.Title ?? string.Empty))));

        private void FromXml(XElement root)
        {
            foreach (var element in root.Descendants().Where(e => e.Name == "LayoutDocument" || e.Name == "LayoutAnchorable").ToList())
            {
                LayoutContent model = element.Name == "LayoutDocument" ? new LayoutDocument() : (LayoutContent)new LayoutAnchorable();
                model.ContentId = (string)element.Attribute("ContentId");
                model.Title = (string)element.Attribute("Title");
                var current = Manager.Layout.Contents.FirstOrDefault(c => c.ContentId != null && c.ContentId == model.ContentId)?.Content;
                LayoutSerializationCallback?.Invoke(this, new LayoutSerializationCallbackEventArgs(model, current));
            }
        }
    }

    /// <summary>One content read from a layout file; the handler sets Content, or Cancel to drop it.</summary>
    public class LayoutSerializationCallbackEventArgs : CancelEventArgs
    {
        public LayoutSerializationCallbackEventArgs(LayoutContent model, object previousContent)
        {
            Model = model;
            Content = previousContent;
        }

        public LayoutContent Model { get; }

        public object Content { get; set; }
    }
}
