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
    /// The dic topic.
    /// </summary>
    public class DicTopic
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DicTopic"/> class.
        /// </summary>
        public DicTopic()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DicTopic"/> class.
        /// </summary>
        /// <param name="topic">
        /// The topic.
        /// </param>
        public DicTopic(string topic)
        {
            // VER is fixed at 1.0 for outgoing topics. When XmlSerializer reads a TOPIC it runs
            // this constructor first, then overwrites Version from the VER attribute if one is
            // present.
            Version = "1.0";
            Text = topic;
        }

        /// <summary>
        /// Gets or sets version.
        /// </summary>
        [XmlAttribute("VER")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets topic.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }
}
