namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The sequence and sample a run notification belongs to.
    /// </summary>
    [Serializable]
    public class RunInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunInfo"/> class.
        /// </summary>
        public RunInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RunInfo"/> class for a sequence and a sample.
        /// </summary>
        public RunInfo(Guid sequenceId, Guid sampleId)
        {
            SequenceId = sequenceId;
            SampleId = sampleId;
        }

        /// <summary>
        /// Gets the id of the sequence.
        /// </summary>
        public Guid SequenceId { get; private set; }

        /// <summary>
        /// Gets the id of the sample.
        /// </summary>
        public Guid SampleId { get; private set; }
    }

    /// <summary>
    /// Run specific information.
    /// </summary>
    [Serializable]
    public class RunEventInfo : RunInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunEventInfo"/> class.
        /// </summary>
        /// <param name="runEvent">
        /// The run event.
        /// </param>
        /// <param name="isError">
        /// The is error.
        /// </param>
        /// <param name="failedDeviceNames">
        /// The failed device names.
        /// </param>
        public RunEventInfo(RunEvent runEvent, bool isError, string[] failedDeviceNames)
        {
            // Constructors without identifiers use the parameterless RunInfo constructor; those
            // taking sequenceId and sampleId pass them to the base. The setters are private, so
            // every value is fixed here.
            RunEvent = runEvent;
            IsError = isError;
            // The array is stored by reference, not copied, so later changes the caller makes to
            // it show through FailedDeviceNames. Null is accepted.
            FailedDeviceNames = failedDeviceNames;
            // Null here means the event carries no instrument message. The overloads that take one
            // store it unchecked, so it may be null there too.
            InstrumentMessage = null;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref = "RunEventInfo" /> class.
        /// </summary>
        /// <param name="runEvent">
        ///     The run event.
        /// </param>
        /// <param name="isError">
        ///     The is error.
        /// </param>
        /// <param name="failedDeviceNames">
        ///     The failed device names.
        /// </param>
        /// <param name="instrumentMessage">
        /// Contains the Long message text, data message or device nofication.
        /// </param>
        public RunEventInfo(
            RunEvent runEvent, bool isError, string[] failedDeviceNames, InstrumentMessage instrumentMessage)
        {
            // The same assignments as the first overload; only instrumentMessage differs, and it
            // is stored without a null check.
            RunEvent = runEvent;
            IsError = isError;
            FailedDeviceNames = failedDeviceNames;
            InstrumentMessage = instrumentMessage;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="RunEventInfo" /> class.
        /// </summary>
        /// <param name="runEvent">
        ///     The run event.
        /// </param>
        /// <param name="isError">
        ///     The is error.
        /// </param>
        /// <param name="sequenceId">
        ///     The identifier (Guid) of the corresponding sequence.
        /// </param>
        /// <param name="sampleId">
        ///     The identifier (Guid) of the corresponding sample.
        /// </param>
        /// <param name="failedDeviceNames">
        ///     The failed device names.
        /// </param>
        public RunEventInfo(
            RunEvent runEvent, bool isError, Guid sequenceId, Guid sampleId, string[] failedDeviceNames)
            : base(sequenceId, sampleId)
        {
            // sequenceId and sampleId have already gone to RunInfo through base(...) before these
            // assignments run.
            RunEvent = runEvent;
            IsError = isError;
            FailedDeviceNames = failedDeviceNames;
            InstrumentMessage = null;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="RunEventInfo" /> class.
        /// </summary>
        /// <param name="runEvent">
        ///     Specifies the type of information associated with the notification.
        /// </param>
        /// <param name="isError">
        ///     The is error.
        /// </param>
        /// <param name="sequenceId">
        ///     The identifier (Guid) of the corresponding sequence.
        /// </param>
        /// <param name="sampleId">
        ///     The identifier (Guid) of the corresponding sample.
        /// </param>
        /// <param name="failedDeviceNames">
        ///     Contains a list of devices that caused the problem.
        /// </param>
        /// <param name="instrumentMessage">
        /// Contains the Long message text, data message or device nofication.
        /// </param>
        public RunEventInfo(RunEvent runEvent,
                            bool isError,
                            Guid sequenceId,
                            Guid sampleId,
                            string[] failedDeviceNames,
                            InstrumentMessage instrumentMessage)
            : base(sequenceId, sampleId)
        {
            // The full overload. The other three differ only in leaving the identifiers to the
            // base default or InstrumentMessage as null.
            RunEvent = runEvent;
            IsError = isError;
            FailedDeviceNames = failedDeviceNames;
            InstrumentMessage = instrumentMessage;
        }

        /// <summary>
        /// Gets run event.
        /// </summary>
        public RunEvent RunEvent { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is error.
        /// </summary>
        public bool IsError { get; private set; }

        /// <summary>
        /// Gets failed device names.
        /// </summary>
        public string[] FailedDeviceNames { get; private set; }

        /// <summary>
        /// Gets instrument message.
        /// </summary>
        public InstrumentMessage InstrumentMessage { get; private set; }
    }

    /// <summary>
    /// Provides information about what is going on with the device.
    /// </summary>
    [Serializable]
    public class RunStateInfo : RunInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunStateInfo"/> class.
        /// </summary>
        /// <param name="runState">
        /// The run state.
        /// </param>
        /// <param name="runStateAlias">
        /// The run state alias.
        /// </param>
        public RunStateInfo(RunState runState, string runStateAlias)
        {
            // RunStateAlias is stored as given. Nothing checks it against RunState, and null is
            // accepted.
            RunState = runState;
            RunStateAlias = runStateAlias;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RunStateInfo"/> class.
        /// </summary>
        /// <param name="runState">
        /// The run state.
        /// </param>
        /// <param name="runStateAlias">
        /// The run state alias.
        /// </param>
        /// <param name="sequenceId">
        /// The identifier (Guid) of the corresponding sequence.
        /// </param>
        /// <param name="sampleId">
        /// The identifier (Guid) of the corresponding sample.
        /// </param>
        public RunStateInfo(RunState runState, string runStateAlias, Guid sequenceId, Guid sampleId)
            : base(sequenceId, sampleId)
        {
            // The identifiers are handed to RunInfo by the base constructor call. This type only
            // adds the state and its alias, both fixed after construction.
            RunState = runState;
            RunStateAlias = runStateAlias;
        }

        /// <summary>
        ///     Gets run state.
        /// </summary>
        public RunState RunState { get; private set; }

        /// <summary>
        ///     Gets run state alias.
        /// </summary>
        public string RunStateAlias { get; private set; }
    }
}
