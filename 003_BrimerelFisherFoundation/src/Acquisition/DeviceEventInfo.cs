namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// An event a device raises, carried as an extension message.
    /// </summary>
    [Serializable]
    public class DeviceEventInfo : RunInfo
    {
        private readonly VIExtensionMessage _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceEventInfo"/> class.
        /// </summary>
        public DeviceEventInfo(VIExtensionMessage message, bool isDuringRun, Guid sequenceId, Guid sampleId)
            : base(sequenceId, sampleId)
        {
            _message = message;
            IsDuringRun = isDuringRun;
            // A new id for each instance; the monitor drops an event whose id repeats the last one.
            InstanceId = Guid.NewGuid();
        }

        /// <summary>
        /// Gets the id of this instance.
        /// </summary>
        public Guid InstanceId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the event happened during a run.
        /// </summary>
        public bool IsDuringRun { get; private set; }

        /// <summary>
        /// Gets the body of the extension message.
        /// </summary>
        public string MessageBody
        {
            get { return _message.MessageBody; }
        }

        /// <summary>
        /// Gets the type of the extension message.
        /// </summary>
        public Guid MessageType
        {
            get { return _message.MessageType; }
        }

        /// <summary>
        /// Gets the type of the message's originator.
        /// </summary>
        public PeerType OriginatorType
        {
            get { return _message.OriginatorType; }
        }

        /// <summary>
        /// Gets the time the message was made.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return _message.DateTime; }
        }
    }
}
