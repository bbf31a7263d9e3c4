namespace BrimerelFisher.Foundation.Acquisition
{
    using System.Xml.Serialization;

    //// <MSG_BODY><ID>Q404039E-100</ID><TYPE>ACQREQ</TYPE></MSG_BODY>
    /// <summary>
    /// The dic body.
    /// </summary>
    public class DicBody
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DicBody"/> class.
        /// </summary>
        public DicBody()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DicBody"/> class.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        public DicBody(string id)
        {
            // Type is left null, and XmlSerializer then writes no TYPE element. Callers set it
            // before serializing.
            Id = id;
        }

        /// <summary>
        /// Gets or sets id.
        /// </summary>
        [XmlElement("ID")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets type.
        /// </summary>
        [XmlElement("TYPE")]
        public string Type { get; set; }
    }
}
