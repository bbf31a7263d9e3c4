namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// Specifies An instrument specific message.
    /// </summary>
    [Serializable]
    public class InstrumentMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentMessage"/> class.
        /// </summary>
        /// <param name="isInstrumentError">
        /// Specifies whether to consider the message as an instrument error.
        /// </param>
        /// <param name="errorCode">
        /// Specifies the letter error code.
        /// </param>
        /// <param name="message">
        /// Specifies the User message.
        /// </param>
        /// <param name="flags">
        /// Specifies the flags to define a  message.
        /// </param>
        /// <param name="sequenceNumber">
        /// Specifies the secuence number to define a  message.
        /// </param>
        /// <param name="messageTime">
        /// Specifies the time it takes for a message be generated.
        /// </param>
        public InstrumentMessage(bool isInstrumentError, int errorCode, string message, int flags, int sequenceNumber, int messageTime)
        {
            // Values are stored exactly as given. No integer is range-checked, and Message may be
            // null. The setters are private, so an instance cannot change after construction, and
            // every holder of the reference sees the same values.
            IsInstrumentError = isInstrumentError;
            ErrorCode = errorCode;
            Message = message;
            Flags = flags;
            SequenceNumber = sequenceNumber;
            MessageTime = messageTime;
        }

        /// <summary>
        /// Gets a value indicating whether the smessage is in relation to an instrument  error
        /// </summary>
        public bool IsInstrumentError { get; private set; }

        /// <summary>
        /// Gets the error code associated to the message.
        /// </summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Gets the message ussed to notify to user it has login in instrument application/software
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the message flags.
        /// </summary>
        public int Flags { get; private set; }

        /// <summary>
        /// Gets the message sequence numbereve.
        /// </summary>
        public int SequenceNumber { get; private set; }

        /// <summary>
        /// Gets the message time.
        /// </summary>
        public int MessageTime { get; private set; }
    }
}
