namespace BrimerelFisher.Foundation.Acquisition
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <summary>
    /// The dic root.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability", 
        "CA1506:AvoidExcessiveClassCoupling", 
        Justification = "Required for logic.")]
    [XmlRoot("TMO_DEV_COMM_MSG")]
    public class DicRoot
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DicRoot"/> class.
        /// </summary>
        public DicRoot()
            : this(string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DicRoot"/> class.
        /// </summary>
        /// <param name="senderQueueName">
        /// The sender queue name.
        /// </param>
        /// <param name="receiverQueueName">
        /// The receiver queue name.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="topic">
        /// The topic.
        /// </param>
        public DicRoot(string senderQueueName, string receiverQueueName, string id, string topic)
        {
            // The sender and receiver queue names become FROM and TO of MSG_HEADER, and id becomes
            // ID of MSG_BODY. TYPE is left null, so XmlSerializer omits it until it is set.
            Header = new DicHeader(senderQueueName, receiverQueueName, topic);
            Body = new DicBody(id);
        }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        [XmlElement("MSG_HEADER")]
        public DicHeader Header { get; set; }

        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        [XmlElement("MSG_BODY")]
        public DicBody Body { get; set; }

        /// <summary>
        /// The create registration xml.
        /// </summary>
        /// <param name="queueName">
        /// The queue name.
        /// </param>
        /// <param name="isRegistering">
        /// Indicate if it is registering.
        /// </param>
        /// <returns>
        /// Returns the dic root.
        /// </returns>
        public static DicRoot CreateRegistrationXml(string queueName, bool isRegistering)
        {
            // Registration always goes to the dispatcher queue with Guid.Empty as id and REGISTER
            // as topic, in both directions. Only Body.Type tells REGISTER from UNREGISTER.
            var root = new DicRoot(queueName, "BRIMEREL.LSMS.DEVVI.DISP.Q", Guid.Empty.ToString(), "REGISTER");
            root.Body.Type = isRegistering ? "REGISTER" : "UNREGISTER";

            return root;
        }
    }
}
