// Stand-in for the runtime library's BaseClasses.Data.KeyValue: a (possibly composite) primary-key value,
// carried in URLs and view state as XML, e.g. <KeyValue><Element Name="0">12</Element></KeyValue>
// (Name = the key column's internal or unique name).
using System;
using System.Collections.Generic;
using System.Xml;

namespace BaseClasses.Data
{
    public class KeyValue
    {
        internal readonly List<KeyValuePair<string, string>> Elements = new List<KeyValuePair<string, string>>();

        public KeyValue()
        {
        }

        public void AddElement(string name, string value)
        {
            Elements.Add(new KeyValuePair<string, string>(name, value));
        }

        // The value of the key element for this column: matched by its internal, unique or database name,
        // else the only element of a single-element key.
        public ColumnValue GetColumnValue(BaseColumn col)
        {
            foreach (KeyValuePair<string, string> e in Elements)
            {
                if (e.Key != null && (e.Key == col.InternalName || e.Key == col.UniqueName || e.Key == col.DbName))
                {
                    return new ColumnValue(col.ParseText(e.Value));
                }
            }
            if (Elements.Count == 1)
            {
                return new ColumnValue(col.ParseText(Elements[0].Value));
            }
            return new ColumnValue((object)null);
        }

        public string ToXmlString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("KeyValue");
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> e in Elements)
            {
                XmlElement el = doc.CreateElement("Element");
                if (e.Key != null)
                {
                    el.SetAttribute("Name", e.Key);
                }
                el.InnerText = e.Value ?? "";
                root.AppendChild(el);
            }
            return root.OuterXml;
        }

        public static bool IsXmlKey(string text)
        {
            return text != null && text.TrimStart().StartsWith("<KeyValue", StringComparison.Ordinal);
        }

        public static KeyValue XmlToKey(string xml)
        {
            KeyValue key = new KeyValue();
            if (!IsXmlKey(xml))
            {
                key.AddElement(null, xml);
                return key;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement el in doc.DocumentElement.SelectNodes("Element"))
            {
                key.AddElement(el.HasAttribute("Name") ? el.GetAttribute("Name") : null, el.InnerText);
            }
            return key;
        }

        // A single-element key is its plain value; a composite key is its XML form.
        public override string ToString()
        {
            if (Elements.Count == 1)
            {
                return Elements[0].Value;
            }
            return ToXmlString();
        }
    }
}
