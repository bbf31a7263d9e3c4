using System;

namespace BrimerelFisher.Foundation.AdapterMonitorMessages
{
    /// <summary>
    /// Container class used by the AmClientMonitor's AmPortMonitorThreadProc to 
    /// send the contents of an SMonCheckIn_Header structure for debug displaying.
    /// </summary>
    [Serializable()]
	public sealed class AdapterMonitorCheckFailMessage
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="AdapterMonitorCheckFailMessage"/> class.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		/// <param name="errorMessage">The error message.</param>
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
		public AdapterMonitorCheckFailMessage(short parameter, String errorMessage, String clientGenericName,
            string clientSpecificName, int clientId, int submissionId, bool isSequenceEnding,
            int rowIndex,
            String sampleName, String sequenceName, String rawFileName,
            object dataProcessing)
        {
            // Values are stored as given, without checks; any of the strings may be null.
            this.Parameter = parameter; 
            this.ErrorMessage = errorMessage;
            this.ClientGenericName = clientGenericName;
            this.ClientSpecificName = clientSpecificName;
            this.ClientId = clientId;
            this.SubmissionId = submissionId;
            this.IsSequenceEnding = isSequenceEnding;
            this.RowIndex = rowIndex;
            this.SampleName = sampleName;
            this.SequenceName = sequenceName;
            this.RawFileName = rawFileName;
            this.DataProcessing = dataProcessing;
        }

        public short Parameter { get; set; }

        public String ErrorMessage { get; set; }

        public String ClientGenericName { get; set; }

        public String ClientSpecificName { get; set;}

        public int ClientId { get; set; }

        public int SubmissionId { get; set; }

        public bool IsSequenceEnding { get; set; }

        public int RowIndex { get; set; }

        public String SampleName { get; set; }

        public String SequenceName { get; set; }

        public String RawFileName { get; set; }

        /// <summary>
        /// Typed as object; since the class is [Serializable], whatever is put here must itself be
        /// serializable or serializing the message fails.
        /// </summary>
        public object DataProcessing { get; set; }
    }
}
