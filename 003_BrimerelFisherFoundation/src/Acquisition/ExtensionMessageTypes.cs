/*
 * Builds and reads XML envelope messages that carry a typed payload, with one payload type holding
 * a device's name and status. VIExtensionDeviceStatus.Create serializes a status object with
 * XmlSerializationHelper and passes the resulting XML to a VIExtensionMessage as its body, marked
 * as an Event. The reverse Create deserializes that body back. VIExtensionMessage keeps only the
 * envelope text in XmlMessage: its constructors either build that text from parts or accept ready
 * text after schema validation. Each query property parses XmlMessage again through ExtractInfo
 * and pulls out one field by XPath.
 */
namespace BrimerelFisher.Foundation.Acquisition
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.XPath;
    #region VIExtensionDeviceStatus
    /// <summary>
    /// Represents the hardware device network status,
    /// </summary>
    [XmlRoot("VIExtensionDeviceStatus")]
    public class VIExtensionDeviceStatus : AbstractMessageBodyClass
    {
        /// <summary>
        /// Initializes static members of the <see cref="VIExtensionDeviceStatus"/> class.
        /// </summary>
        static VIExtensionDeviceStatus()
        {
            // The field written here is the protected static declared on AbstractMessageBodyClass,
            // not a member of this class. MessageType reads the same field back, and this static
            // constructor runs before the first access to MessageType or to any Create overload.
            MessageTypeId = new Guid("3232DB90-AE2E-4B81-82E1-CEFBCB438230");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VIExtensionDeviceStatus"/> class.
        /// </summary>
        private VIExtensionDeviceStatus(string deviceName, DeviceStatus status)
        {
            DeviceName = deviceName;
            Status = status;
        }

        /// <summary>
        /// Gets or sets device name.
        /// </summary>
        [XmlElement("DeviceName")]
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets status.
        /// </summary>
        [XmlElement("Status")]
        public DeviceStatus Status { get; set; }

        /// <summary>
        /// Gets message type.
        /// </summary>
        public static Guid MessageType
        {
            get
            {
                return MessageTypeId;
            }
        }

        /// <summary>
        /// The default constructor, for serialization purposes only.
        /// </summary>
        internal VIExtensionDeviceStatus()
        {
        }

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="dateTime">
        /// The date time.
        /// </param>
        /// <param name="originatorType">
        /// The originator type.
        /// </param>
        /// <param name="deviceName">
        /// The device name.
        /// </param>
        /// <param name="status">
        /// The status.
        /// </param>
        /// <returns>
        /// The virtual extension message.
        /// </returns>
        public static VIExtensionMessage Create(DateTime dateTime, PeerType originatorType, string deviceName, DeviceStatus status)
        {
            // The payload is serialized on its own, with its own root element, and handed over as
            // plain text. ToXml stores it as a text node, so its markup is escaped inside the
            // envelope and comes back unescaped when MessageBody is read.
            VIExtensionDeviceStatus deviceStatus = new VIExtensionDeviceStatus(deviceName, status);
            return new VIExtensionMessage(dateTime, originatorType, ExchangeType.Event, MessageType, XmlSerializationHelper.ToXml(deviceStatus, typeof(VIExtensionDeviceStatus)));
        }
        
        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="originatorType">
        /// The originator type.
        /// </param>
        /// <param name="deviceName">
        /// The device name.
        /// </param>
        /// <param name="status">
        /// The status.
        /// </param>
        /// <returns>
        /// The virtual extension message.
        /// </returns>
        /// <exception cref="Exception">
        /// empty or null device name
        /// </exception>
        public static VIExtensionMessage Create(PeerType originatorType, string deviceName, DeviceStatus status)
        {
            // Only this overload checks the device name; the overload that takes a DateTime passes
            // a null or empty name straight to serialization.
            if (string.IsNullOrEmpty(deviceName))
            {
                throw new Exception("empty or null device name");
            }

            return Create(DateTime.Now, originatorType, deviceName, status);
        }

        /// <summary>
        /// Reverses the first Create by deserializing MessageBody as a VIExtensionDeviceStatus. The
        /// envelope's MessageType is not checked, so any body whose XML matches this root element
        /// is accepted.
        /// </summary>
        public static VIExtensionDeviceStatus Create(VIExtensionMessage viExtensionMessage)
        {
            try
            {
                return (VIExtensionDeviceStatus)XmlSerializationHelper.FromXml(viExtensionMessage.MessageBody, typeof(VIExtensionDeviceStatus));
            }
            catch (Exception)
            {
                // Every failure ends here with the same message and without the original exception
                // attached: a null argument, an envelope whose XmlMessage is empty (MessageBody
                // then returns an empty string, which does not parse), or a body of another type.
                throw new Exception("VIExtensionMessage doesn't contain VIExtensionDeviceStatus");
            }
        }
    }
    #endregion

    #region VIExtensionMessage
    /// <summary>
    /// Extended message Format
    /// </summary>
    [Serializable]
    public class VIExtensionMessage
    {
        /// <summary>
        /// Written as the Version attribute of the root element. ExtractInfo never reads it back,
        /// so this class does not reject messages carrying another version.
        /// </summary>
        private const int Version = 1;
        /// <summary>
        /// The same pattern formats the Originator DateTime in ToXml and parses it in the DateTime
        /// getter, so a timestamp written in any other layout makes that getter throw a
        /// FormatException.
        /// </summary>
        private const string XmlDateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fffffffzzz";
        /// <summary>
        /// Describes the accepted envelope: a VIExtension root with an optional Version attribute
        /// and, in this order, Originator (DateTime, Type), ExchangePattern, MessageType and
        /// MessageBody, all optional strings. Only the string constructor validates against it.
        /// </summary>
        private const string Schema =
            @"<?xml version='1.0' encoding='utf-8'?>
                <xs:schema id='VIExtensionSchema' xmlns='' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:msdata='urn:schemas-microsoft-com:xml-msdata'>
                    <xs:element name='VIExtension'>
                        <xs:complexType>
                            <xs:sequence>
                                <xs:element name='Originator' minOccurs='0' maxOccurs='unbounded'>
                                    <xs:complexType>
                                        <xs:sequence>
                                            <xs:element name='DateTime' type='xs:string' minOccurs='0' />
                                            <xs:element name='Type' type='xs:string' minOccurs='0' />
                                        </xs:sequence>
                                    </xs:complexType>
                                </xs:element>
                                <xs:element name='ExchangePattern' type='xs:string' minOccurs='0' msdata:Ordinal='1' />
                                <xs:element name='MessageType' type='xs:string' minOccurs='0' msdata:Ordinal='2' />
                                <xs:element name='MessageBody' type='xs:string' minOccurs='0' msdata:Ordinal='3' />
                            </xs:sequence>
                            <xs:attribute name='Version' type='xs:string' />
                        </xs:complexType>
                    </xs:element>
                    <xs:element name='VIExtensionSchema' msdata:IsDataSet='true' msdata:UseCurrentLocale='true'>
                        <xs:complexType>
                            <xs:choice minOccurs='0' maxOccurs='unbounded'>
                                <xs:element ref='VIExtension' />
                            </xs:choice>
                        </xs:complexType>
                    </xs:element>
                </xs:schema>";

        /// <summary>
        /// This is the only state of the message, and every query property parses it again on each
        /// read. Text assigned through this setter is not validated.
        /// </summary>
        public string XmlMessage
        { 
            get; set;
        }

        /// sample xml of extended message format
        /// < extended message=''>
        ///     <originator date="date" type="Applications"/>
        ///     <exchangepattern>event</exchangepattern>
        ///     <messagetype>aa1257ab-3450-5d61-b7c7-d9fcc4139a7d</messagetype>
        ///     <messagebody>
        ///         <messageBody />
        ///     </messagebody>
        /// </ extended message>
        private readonly string[] _messageConstructTemplate = new string[]
                                                                 {
                                                                     "<?xml version='1.0' encoding='UTF-8'?>{0}", 
                                                                     "VIExtension", "Version", "Originator", "DateTime", "Type",
                                                                     "MessageType", "MessageBody", "ExchangePattern"
                                                                 };

        /// <summary>
        /// If ToXml throws, XmlMessage becomes empty and the exception does not escape; a null
        /// originatorType is one such case. Afterwards MessageBody returns an empty string, while
        /// DateTime, OriginatorType, ExchangePattern and MessageType throw when they parse that
        /// empty text.
        /// </summary>
        public VIExtensionMessage(DateTime dateTime, PeerType originatorType, ExchangeType messageExchangePattern, Guid messageType, string messageBody)
        {
            try
            {
                XmlMessage = ToXml(dateTime, originatorType, messageExchangePattern, messageType, messageBody);
            }
            catch (Exception)
            {
                XmlMessage = string.Empty;
            }
        }

        public VIExtensionMessage(PeerType originatorType, ExchangeType messageExchangePattern, Guid messageType, string messageBody):
            this(DateTime.Now, originatorType, messageExchangePattern, messageType, messageBody)
        { 
        }

        /// <summary>
        /// Besides the local clock, this overload also fills in PeerType.Applications as the
        /// sender.
        /// </summary>
        public VIExtensionMessage(ExchangeType messageExchangePattern, Guid messageType, string messageBody) : 
            this(DateTime.Now, PeerType.Applications, messageExchangePattern, messageType, messageBody)
        {
        }
  
        /// <summary>
        /// Checks received envelope text against Schema through XmlSchemaValidator.IsValid and
        /// stores it unchanged. Individual fields are parsed only when a query property is read.
        /// </summary>
        public VIExtensionMessage(string xmlMessage)
        {
            // Validates the message properties
            if (!XmlSchemaValidator.IsValid(xmlMessage, new[] { Schema }))
            {
                throw new Exception("Invalid XML format");
            }

            XmlMessage = xmlMessage;
        }

        private string ToXml(DateTime dateTime, PeerType originatorType, ExchangeType messageExchangePattern, Guid messageType, string messageBody)
        {
            // The template array is indexed by position: 0 is the output format with the XML
            // declaration, 1 the root name, 2 the Version attribute, 3 Originator, 4 DateTime, 5
            // Type, 6 MessageType, 7 MessageBody and 8 ExchangePattern. ExtractInfo uses the same
            // indexes, so reordering the array changes both the writer and the reader.
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement eventElement = xmlDocument.CreateElement(_messageConstructTemplate[1]);
            XmlAttribute xmlAttr = xmlDocument.CreateAttribute(_messageConstructTemplate[2]);
            xmlAttr.Value = Version.ToString(CultureInfo.InvariantCulture);
            eventElement.SetAttributeNode(xmlAttr);
            xmlDocument.AppendChild(eventElement);

            XmlNode originator = xmlDocument.CreateElement(_messageConstructTemplate[3]);
            eventElement.AppendChild(originator);

            XmlNode dateTimeElment = xmlDocument.CreateElement(_messageConstructTemplate[4]);
            dateTimeElment.AppendChild(xmlDocument.CreateTextNode(dateTime.ToString(XmlDateTimeFormat, CultureInfo.InvariantCulture)));
            originator.AppendChild(dateTimeElment);
            
            XmlNode type = xmlDocument.CreateElement(_messageConstructTemplate[5]);
            // The originator is written as its GUID string, which OriginatorType later turns back
            // into a PeerType.
            type.AppendChild(xmlDocument.CreateTextNode(originatorType.StringRepresentation));
            originator.AppendChild(type);
            // Originator is already the last child, so appending it again moves it to where it
            // already is and leaves the tree unchanged. A node appended before this call would end
            // up ahead of Originator.
            eventElement.AppendChild(originator);

            XmlNode exchangeElement = xmlDocument.CreateElement(_messageConstructTemplate[8]);
            exchangeElement.AppendChild(xmlDocument.CreateTextNode(messageExchangePattern.ToString()));
            eventElement.AppendChild(exchangeElement);

            XmlNode messageTypeElement = xmlDocument.CreateElement(_messageConstructTemplate[6]);
            messageTypeElement.AppendChild(xmlDocument.CreateTextNode(messageType.ToString()));
            eventElement.AppendChild(messageTypeElement);

            XmlNode messageBodyElement = xmlDocument.CreateElement(_messageConstructTemplate[7]);
            // This is a text node, not parsed XML, so a body such as <a/> is stored as &lt;a/&gt;
            // and read back verbatim.
            messageBodyElement.AppendChild(xmlDocument.CreateTextNode(messageBody));
            eventElement.AppendChild(messageBodyElement);
       
            // OuterXml carries no declaration because none was added to the document, so the
            // format string at index 0 prepends one.
            return string.Format(CultureInfo.InvariantCulture, _messageConstructTemplate[0], xmlDocument.OuterXml); 
        }

        #region query methods
        /// <summary>
        /// Gets date time.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                 return XmlConvert.ToDateTime(ExtractInfo(InputParameter.DateTime), XmlDateTimeFormat);
            }
        }

        public PeerType OriginatorType
        {
            get
            {
                // Returns null when the stored text is a well-formed GUID but not one of
                // PeerType's predefined GUIDs; text that is not a GUID throws.
                return PeerType.GetPeerType(new Guid(ExtractInfo(InputParameter.PeerType)));
            }
        }

        public ExchangeType ExchangePattern
        {
            get
            {
                // The lookup is by case-sensitive name, which matches the ToString output written
                // by ToXml; an empty element throws.
                return (ExchangeType)Enum.Parse(typeof(ExchangeType), ExtractInfo(InputParameter.ExchangePattern));
            }
        }

        public Guid MessageType
        {
            get
            {
                // Throws a FormatException when the element is missing or empty, because
                // ExtractInfo then returns an empty string.
                return new Guid(ExtractInfo(InputParameter.MessageType));
            }
        }

        public string MessageBody
        {
            get
            {
                return ExtractInfo(InputParameter.MessageBody);
            }
        }
        #endregion 

        /// <summary>
        /// Gets xml schema value according with input parameter.
        /// </summary>
        /// <param name="inputParameter">
        /// Element search.
        /// </param>
        /// <returns>
        /// String containing xml schema value.
        /// </returns>
        private string ExtractInfo(InputParameter inputParameter)
        {
            // A message whose construction failed holds an empty string, so every lookup yields an
            // empty string here and not a parse error.
            if (string.IsNullOrEmpty(XmlMessage))
            {
                return string.Empty;
            }

            // The whole document is parsed on each call, so reading several properties parses it
            // once per property.
            XPathDocument doc = new XPathDocument(new StringReader(XmlMessage));
            XPathNavigator docNav = doc.CreateNavigator();
           
            // query=> /VIExtension/Originator/DateTime
            string query = string.Empty;
            // For example, MessageType builds /VIExtension/MessageType and PeerType builds
            // /VIExtension/Originator/Type from the template names.
            switch (inputParameter)
            {
                case InputParameter.DateTime:
                    query = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}/{2}", _messageConstructTemplate[1], _messageConstructTemplate[3], _messageConstructTemplate[4]);
                    break;

                case InputParameter.PeerType:
                    query = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}/{2}", _messageConstructTemplate[1], _messageConstructTemplate[3], _messageConstructTemplate[5]);
                    break;

                case InputParameter.ExchangePattern:
                    query = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}", _messageConstructTemplate[1], _messageConstructTemplate[8]);
                    break;

                case InputParameter.MessageType:
                    query = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}", _messageConstructTemplate[1], _messageConstructTemplate[6]);
                    break;

                case InputParameter.MessageBody:
                    query = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}", _messageConstructTemplate[1], _messageConstructTemplate[7]);
                    break;
            }

            XPathNodeIterator nodeIterator = docNav.Select(query);
            // Only the first match is used; the schema allows several Originator elements, and any
            // after the first are ignored.
            if (!nodeIterator.MoveNext())
            {
                return string.Empty;
            }

            // An element that exists but has no text is treated the same as a missing one.
            if (((nodeIterator.Current != null) && (nodeIterator.Current.Value.Length > 0)))
            {
                return nodeIterator.Current.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Enumerates the input parameter.
        /// </summary>
        private enum InputParameter
        {
            DateTime, 
            PeerType, 
            ExchangePattern, 
            MessageType, 
            MessageBody
        }
    }
    #endregion
}
