namespace BrimerelFisher.Foundation.Acquisition
{
    using System.Xml.Serialization;

    /* XML Definition Message
    <MSG_HEADER>
        <FROM>BRIMEREL.LSMS.LCWLCDEVI.INSC.Q</FROM>
        <TO>BRIMEREL.LSMS.DEVVI.DISP.Q</TO>
        <TOPIC VER="1.0">905C5A1E-F2B2-439f-A623-51C4414C9A8E</TOPIC>
    </MSG_HEADER> */
    /// <summary>
    /// The dic header.
    /// </summary>
    public class DicHeader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DicHeader"/> class.
        /// </summary>
        public DicHeader()
            : this(string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DicHeader"/> class.
        /// </summary>
        /// <param name="from">
        /// The from.
        /// </param>
        /// <param name="to">
        /// The to.
        /// </param>
        /// <param name="topic">
        /// The topic.
        /// </param>
        public DicHeader(string from, string to, string topic)
        {
            // The parameterless constructor passes empty strings, so From, To and Topic are never
            // null after construction. XmlSerializer uses it when reading a header.
            From = from;
            To = to;
            // Topic is always wrapped in a DicTopic, which fixes VER to 1.0. An empty topic still
            // yields a TOPIC element.
            Topic = new DicTopic(topic);
        }

        /// <summary>
        /// Gets or sets the from.
        /// </summary>
        [XmlElement("FROM")]
        public string From { get; set; }

        /// <summary>
        /// Gets or sets the to.
        /// </summary>
        [XmlElement("TO")]
        public string To { get; set; }

        /// <summary>
        /// Gets or sets the topic.
        /// </summary>
        [XmlElement("TOPIC")]
        public DicTopic Topic { get; set; }
    }
}
