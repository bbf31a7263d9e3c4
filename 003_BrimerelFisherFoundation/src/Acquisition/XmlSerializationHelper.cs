namespace BrimerelFisher.Foundation.Acquisition
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Class that allows the conversión between XML and object.
    /// </summary>
    public class XmlSerializationHelper
    {
        /// <summary>
        /// Convert object to xml schema.
        /// </summary>
        /// <param name="obj">
        /// object to convert.
        /// </param>
        /// <param name="type">
        /// Object type in .NET Framework Type.
        /// </param>
        /// <returns>
        /// String containing the xml.
        /// </returns>
        public static string ToXml(Object obj, Type type)
        {
            if (type == null)
            {
                // A null type is rejected before an XmlSerializer is built; obj itself is not
                // checked.
                throw new ArgumentException("Value cannot be null or an empty string.", "type");
            }

            var serializer = new XmlSerializer(type);
            // StringWriter reports UTF-16, so the declaration XmlSerializer writes names utf-16,
            // whatever encoding the text is later sent in.
            var stringStream = new StringWriter(new StringBuilder());

            serializer.Serialize(stringStream, obj);

            return stringStream.ToString();
        }

        /// <summary>
        /// Objects from xml schema.
        /// </summary>
        /// <param name="xml">
        /// xml string containing the xml codification.
        /// </param>
        /// <param name="type">
        /// Object type.
        /// </param>
        /// <returns>
        /// The Object from XML codification.
        /// </returns>
        public static object FromXml(string xml, Type type)
        {
            if (type == null)
            {
                throw new ArgumentException("Value cannot be null or an empty string.", "type");
            }

            var serializer = new XmlSerializer(type);
            var stringReader = new StringReader(xml);
            var xmlReader = new XmlTextReader(stringReader);
            // DTDs are refused and no external resources are resolved, so a document with a
            // DOCTYPE makes Deserialize throw.
            xmlReader.DtdProcessing = DtdProcessing.Prohibit;
            xmlReader.XmlResolver = null;
            return serializer.Deserialize(xmlReader);
        }
    }
}
