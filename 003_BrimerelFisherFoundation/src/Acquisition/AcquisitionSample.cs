using System;
using System.Collections.Generic;
using BrimerelFisher.Foundation.Data;
using BrimerelFisher.Foundation.Utilities;

namespace BrimerelFisher.Foundation.Acquisition
{
	/// <summary>
	/// Represents a physical (user supplied) sample for the Acquisition Server.
	/// </summary>
	[Serializable]
	public sealed class AcquisitionSample
        : Sample
    {
        /// <summary>
        /// New samples start as Pending.
        /// </summary>
        private SampleStatus _status = SampleStatus.Pending;
        /// <summary>
        /// Each sample owns its error list; Clone replaces it so copies never share one.
        /// </summary>
        private List<string> _errors = new List<string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="AcquisitionSample"/> class.
		/// </summary>
		public AcquisitionSample()
        {
        }

        public AcquisitionSample(string instrumentMethodFileName):base(instrumentMethodFileName)
        {
            
        }

        public AcquisitionSample(string instrumentMethodFileName, string vial, double injectionVolume):base(instrumentMethodFileName, vial, injectionVolume)
        {
            
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AcquisitionSample"/> class.
		/// </summary>
		/// <param name="sample">The sample to copy</param>
        public AcquisitionSample(Sample sample)
            : base(sample, sample.Id)
        {
        }

        /// <summary>
        /// true if the sample requires a run to be submitted to the acquisition server, otherwise false.
        /// </summary>
        /// <remarks>
        /// true if the method file name is not specified or if the sample requires
        /// an acquisition to be created and submitted, otherwise false.
        /// </remarks>
        public bool RequiresRun
        {
            get
            {
                // Startup and shutdown method samples need a run even when no raw file name is
                // set.
                return RequiresAcquisition || IsStartUpMethod || IsShutDownMethod;
            }
        }

        /// <summary>
        /// true if the sample requires an injection to be done as part of the sequence.
        /// </summary>
        public bool RequiresInjection
        {
            get
            {
                // Always true, so RequiresAcquisition depends only on RawFileName.
                return true;
            }
        }

        /// <summary>
        /// true if the sample requires an acquisition to be created and submitted, otherwise false.
        /// </summary>
        /// <remarks>
        /// true if the sample requires an injection to be done (as part of a sequence)
        ///and if a file name is specified for the sample, otherwise false.
        /// </remarks>
        public bool RequiresAcquisition
        {
            get
            {
                // A null or empty RawFileName means no acquisition is created.
                return RequiresInjection && !string.IsNullOrEmpty(this.RawFileName);
            }
        }

        /// <summary>
        /// Gets or sets the sample status.
        /// </summary>
        public SampleStatus Status
        {
            get
            {
                return _status;
            }

            set
            {
                Validation.CheckEnum(value, typeof(SampleStatus));
                _status = value;
            }
        }

		/// <summary>
		/// True if there is an error message logged for the sample, otherwise false
		/// </summary>
		public bool HasError
        {
            get
            {
                return _errors.Count > 0;
            }
        }

		/// <summary>
		/// Gets the error messages that are logged for the sample.
		/// </summary>
		/// <returns>
		/// An array of error messages.
		/// </returns>
		public string[] GetErrors()
        {
            // Returns a copy; changing the array does not change the logged errors.
            return _errors.ToArray();
        }

        /// <summary>
        /// Appends an error message to the list of existing error messages for the sample.
        /// </summary>
        /// <param name="errorText"></param>
        public void AppendError(string errorText)
        {
            // The text is stored as given; null and repeated messages are kept.
            _errors.Add(errorText);
        }

        /// <summary>
        /// Makes a new copy of the sample, with its own copy of the error messages.
        /// </summary>
        public override object Clone()
        {
            var sample = (AcquisitionSample)base.Clone();
            // Gives the clone its own error list, so errors appended to one copy never show in the
            // other.
            sample._errors = new List<string>(_errors);

            return sample;
        }
    }
}
