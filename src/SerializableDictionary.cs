/*
 * Dictionary that serializes itself as XML, each entry an item element holding key and value
 * elements whose contents come from XmlSerializer for TKey and TValue. ReadXml expects exactly the
 * layout WriteXml produces, so the two must change together.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;

[Serializable]
[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue>
    : Dictionary<TKey, TValue>, IXmlSerializable
{
    public SerializableDictionary() { }
    /// <summary>
    /// Passes binary-serialization data to the Dictionary base constructor.
    /// </summary>
    public SerializableDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        var keySerializer = new XmlSerializer(typeof(TKey));
        var valueSerializer = new XmlSerializer(typeof(TValue));

        // Must be read before Read moves past the element; an empty dictionary element has no end
        // tag to consume.
        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();

        if (wasEmpty)
            return;

        // Loops until the dictionary's closing tag; MoveToContent at the end of each pass skips
        // whitespace so this check sees the next item or that tag.
        while (reader.NodeType != XmlNodeType.EndElement)
        {
            reader.ReadStartElement("item");

            reader.ReadStartElement("key");
            TKey key = (TKey)keySerializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement("value");
            TValue value = (TValue)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            // Entries are added to any existing contents, and a key repeated in the XML throws.
            this.Add(key, value);

            reader.ReadEndElement();
            reader.MoveToContent();
        }
        // Consumes the dictionary's end tag.
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        var keySerializer = new XmlSerializer(typeof(TKey));
        var valueSerializer = new XmlSerializer(typeof(TValue));

        // The enclosing dictionary element is written by the caller; only the items are written
        // here.
        foreach (var key in this.Keys)
        {
            writer.WriteStartElement("item");

            writer.WriteStartElement("key");
            keySerializer.Serialize(writer, key);
            writer.WriteEndElement();

            writer.WriteStartElement("value");
            TValue value = this[key];
            valueSerializer.Serialize(writer, value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
