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

        public string MessageBody
        {
            get { return _message.MessageBody; }
        }

        public Guid MessageType
        {
            get { return _message.MessageType; }
        }

        public PeerType OriginatorType
        {
            get { return _message.OriginatorType; }
        }

        public DateTime TimeStamp
        {
            get { return _message.DateTime; }
        }
    }
}
