using System.IO;
using System.Xml.Serialization;

namespace SYDALIX.CIP
{
    /// <summary>
    /// Turns objects into XML text and back (e.g. the distributors chosen for a sync, kept as a property).
    /// </summary>
    public static class XMLSerializationUtility
    {
        public static string Serialize<T>(T value)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        public static T Deserialize<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }
    }
}
