using System;

namespace BrimerelFisher.Foundation.AdapterMonitorMessages
{
    // This class keeps track of the contents of an SMonCheckIn_Header structure
    // for debug displaying.
	[Serializable()]
	public sealed class AdapterMonitorEventMessage
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="AdapterMonitorEventMessage"/> class.
		/// </summary>
		/// <param name="code">The code.</param>
		/// <param name="clientGenericName">The client generic name.</param>
		/// <param name="clientSpecificName">The client specific name.</param>
		/// <param name="clientId">The client id.</param>
		/// <param name="submissionId">The submission id.</param>
		/// <param name="isSequenceEnding">if set to <c>true</c> [is sequence ending].</param>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="sampleName">Name of the sample.</param>
		/// <param name="sequenceName">Name of the sequence.</param>
		/// <param name="rawFileName">Name of the raw file.</param>
		/// <param name="dataProcessing">The data processing.</param>
		public AdapterMonitorEventMessage(Acquisition.AcquisitionServer.EventCode code, String clientGenericName, string clientSpecificName,
            int clientId, int submissionId, bool isSequenceEnding,
            int rowIndex, String sampleName, String sequenceName, String rawFileName, object dataProcessing)
        {
            // Each argument is copied one to one with no checks.
            this.Code = code;
            this.ClientGenericName = clientGenericName;
            this.ClientSpecificName = clientSpecificName;
            this.ClientId = clientId;
            this.SubmissionId = submissionId;
            this.IsSequenceEnding = isSequenceEnding;
            this.RowIndex = rowIndex;
            this.SampleName = sampleName;
            this.SequenceName = sequenceName;
            this.RawFileName = rawFileName;
            // PreviousEventId and EventId are not set here and keep their default until assigned.
            this.DataProcessing = dataProcessing;
        }

        /// <summary>
        /// Gets or sets the previous event Id
        /// </summary>
        public Guid PreviousEventId { get; set; }

        /// <summary>
        /// Gets or sets the event Id
        /// </summary>
        public Guid EventId { get; set; }

        /// <summary>
        /// Gets or sets the client generic name.
        /// </summary>
        /// <value>The client generic name.</value>
        public String ClientGenericName { get; set; }

        public String ClientSpecificName { get; set; }

        public int ClientId { get; set; }

        public int SubmissionId { get; set; }

        public bool IsSequenceEnding { get; set; }

        public int RowIndex { get; set; }

        public String SampleName { get; set; }

        public String SequenceName { get; set; }

        public string RawFileName { get; set; }

        public Acquisition.AcquisitionServer.EventCode Code { get; set; }

        /// <summary>
        /// As an object on a [Serializable] class, whatever is stored here must also be
        /// serializable.
        /// </summary>
        public object DataProcessing { get; set; }

    }
}
