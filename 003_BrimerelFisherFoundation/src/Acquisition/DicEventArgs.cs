namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The unmarshall event argument.
    /// </summary>
    public class DicEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DicEventArgs"/> class.
        /// </summary>
        /// <param name="sourceQueueName">
        /// The source queue name.
        /// </param>
        /// <param name="messageId">
        /// The message id.
        /// </param>
        /// <param name="messageBody">
        /// The message body.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="status">
        /// The status.
        /// </param>
        /// <param name="timeOut">
        /// The time out.
        /// </param>
        /// <param name="reason">
        /// The reason.
        /// </param>
        public DicEventArgs(
            string sourceQueueName, Guid messageId, string messageBody, string type, string status, string timeOut, string reason)
        {
            // Values are stored as given, with no validation or parsing; TimeOut, for one, stays a
            // string. The setters are private, so the values are fixed after construction.
            Source = sourceQueueName;
            MessageId = messageId;
            MessageBody = messageBody;
            // The parameter order is type, status, timeOut, reason, which differs from the order
            // of these assignments. Positional callers must follow the signature.
            Reason = reason;
            TimeOut = timeOut;
            // The three-argument constructor passes string.Empty for type, status, time-out and
            // reason, so those properties are empty there rather than null.
            MessageType = type;
            Status = status;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DicEventArgs"/> class.
        /// </summary>
        /// <param name="sourceQueueName">
        /// The source queue name.
        /// </param>
        /// <param name="messageId">
        /// The message id.
        /// </param>
        /// <param name="messageBody">
        /// The message body.
        /// </param>
        public DicEventArgs(string sourceQueueName, Guid messageId, string messageBody)
            : this(sourceQueueName, messageId, messageBody, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// The message body.
        /// </summary>
        public string MessageBody { get; private set; }

        /// <summary>
        /// Gets message id.
        /// </summary>
        public Guid MessageId { get; private set; }

        /// <summary>
        /// Gets source.
        /// </summary>
        public string Source { get; private set; }

        /// <summary>
        /// Gets or set the message type.
        /// </summary>
        public string MessageType { get; private set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public string Status { get; private set; }

        /// <summary>
        /// Gets or sets the time out.
        /// </summary>
        public string TimeOut { get; private set; }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        public string Reason { get; private set; }
    }
}
