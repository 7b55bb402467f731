/*
 * Extension methods that write any object to an XML string with XmlSerializer and read such a
 * string back as the requested type.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
public static class Helper
{
    public static string Serialize<T>(this T toSerialize)
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        StringWriter writer = new StringWriter();
        xml.Serialize(writer, toSerialize);
        return writer.ToString();
    }
    static public T Deserialize<T>(this string toDeserialize)
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        StringReader reader = new StringReader(toDeserialize);
        // DTD processing is refused and no resolver is set, so external entities are never fetched
        // while reading.
        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        return (T)xml.Deserialize(XmlReader.Create(reader, settings));

    }
}
