using System;

namespace BrimerelFisher.Foundation.AdapterMonitorMessages
{
    /// <summary>
    /// Container class used by the AmClientMonitor's AmPortMonitorThreadProc to 
    /// send the contents of an SMonCheckIn_Header structure for debug displaying.
    /// </summary>
    [Serializable()]
	public sealed class AdapterMonitorDisplayMessage
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="AdapterMonitorDisplayMessage"/> class.
		/// </summary>
		/// <param name="isInstrumentError">if set to <c>true</c> [is instrument error].</param>
		/// <param name="flags">The flags.</param>
		/// <param name="errorCode">The error code.</param>
		/// <param name="virtualDeviceId">The virtual device id.</param>
		/// <param name="messageType">Type of the message.</param>
		/// <param name="messageId">The message id.</param>
		/// <param name="messageTime">The message time.</param>
		/// <param name="messageText">The message text.</param>
		/// <param name="title">The title.</param>
		public AdapterMonitorDisplayMessage(bool isInstrumentError, int flags, int errorCode, int virtualDeviceId, 
            Acquisition.AcquisitionServer.MessageType messageType, int messageId, int messageTime, string messageText, string title)
        {
            // Arguments are copied one to one with no checks; Flags, ErrorCode and MessageTime are
            // kept as raw integers.
            this.IsInstrumentError = isInstrumentError;
            this.Flags = flags;
            this.ErrorCode = errorCode;
            this.VirtualDeviceId = virtualDeviceId;
            // An enum accepts any value of its underlying type, so a value outside the MessageType
            // members is stored unchanged.
            this.MessageType = messageType;
            this.MessageId = messageId;
            this.MessageTime = messageTime;
            // Text and title may be null; nothing here replaces them.
            this.MessageText = messageText;
            this.Title = title;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is instrument error.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is instrument error; otherwise, <c>false</c>.
        /// </value>
        public bool IsInstrumentError { get; set; }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        /// <value>The flags.</value>
        public int Flags { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        /// <value>The error code.</value>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the virtual device id.
        /// </summary>
        /// <value>The virtual device id.</value>
        public int VirtualDeviceId { get; set; }

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>The type of the message.</value>
        public Acquisition.AcquisitionServer.MessageType MessageType { get; set; }

        /// <summary>
        /// Gets or sets the message id.
        /// </summary>
        /// <value>The message id.</value>
        public int MessageId { get; set; }

        /// <summary>
        /// Gets or sets the message time.
        /// </summary>
        /// <value>The message time.</value>
        public int MessageTime { get; set; }

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        /// <value>The message text.</value>
        public string MessageText { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }
    }
}
