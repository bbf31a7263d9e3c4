namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    using BrimerelFisher.Foundation.Data;
    using BrimerelFisher.Foundation.Utilities;

    /// <summary>
    /// Specifies an input sequence. 
    /// The sequence contains a set of samples.
    /// </summary>
    [Serializable]
    public sealed class AcquisitionSequence : ICloneable
    {
        #region Private Fields

        /// <summary>
        /// Backing field for Name. Every write, including the one in the constructor, goes through
        /// the setter and Validation.CheckNull.
        /// </summary>
        private string _sequenceName;
        /// <summary>
        /// Backing field for BracketType; writes go through Validation.CheckEnum in the setter.
        /// </summary>
        private BracketType _bracketType;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="AcquisitionSequence" /> class.
        /// </summary>
        /// <param name="sequenceName">
        ///     Defined by the application.
        /// </param>
        /// <param name="acquisitionParameters">
        ///     Acquisition Parameters.
        /// </param>
        public AcquisitionSequence(string sequenceName, AcquisitionParameters acquisitionParameters)
            : this(sequenceName, new AcquisitionSampleCollection(), acquisitionParameters)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="AcquisitionSequence" /> class.
        /// </summary>
        /// <param name="sequenceName">
        ///     Defined by the application.
        /// </param>
        /// <param name="acquisitionSample">
        ///     Defines one sample.
        /// </param>
        /// <param name="acquisitionParameters">
        ///     The acquisition Parameters.
        /// </param>
        public AcquisitionSequence(
            string sequenceName, AcquisitionSample acquisitionSample, AcquisitionParameters acquisitionParameters)
            : this(sequenceName, new AcquisitionSampleCollection(), acquisitionParameters)
        {
            // The chained constructor has already stored an empty collection, so this sample
            // becomes its only member.
            AcquisitionSamples.Add(acquisitionSample);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="AcquisitionSequence" /> class.
        /// </summary>
        /// <param name="sequenceName">
        /// The sequence name.
        /// </param>
        /// <param name="acquisitionSamples">
        /// The acquisition samples.
        /// </param>
        /// <param name="acquisitionParameters">
        /// The acquisition parameters.
        /// </param>
        public AcquisitionSequence(
            string sequenceName, AcquisitionSampleCollection acquisitionSamples, AcquisitionParameters acquisitionParameters)
            : this(sequenceName, acquisitionSamples, acquisitionParameters, BracketType.Unspecified)
        {            
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="AcquisitionSequence" /> class.
        /// </summary>
        /// <param name="sequenceName">
        ///     Defined by the application.
        /// </param>
        /// <param name="acquisitionSamples">
        ///     An <see cref="AcquisitionSampleCollection" /> That defines the samples within this sequence.
        /// </param>
        /// <param name="acquisitionParameters">
        ///     Defines the acquisition parameters.
        /// </param>
        /// <param name="bracketType">
        /// The bracket Type.
        /// </param>
        public AcquisitionSequence(
            string sequenceName,
            AcquisitionSampleCollection acquisitionSamples,
            AcquisitionParameters acquisitionParameters,
            BracketType bracketType)
        {
            // A fresh identifier is made per construction. Clone copies it through
            // MemberwiseClone, so a clone carries the same Id as its source.
            Id = Guid.NewGuid();
            
            // Samples and parameters have private setters. Apart from Clone, this constructor is
            // the only place they are assigned.
            Validation.CheckNull(acquisitionSamples);
            AcquisitionSamples = acquisitionSamples;

            Validation.CheckNull(acquisitionParameters);
            AcquisitionParameters = acquisitionParameters;

            // Name and BracketType are assigned through their property setters, so their checks
            // apply here too. IsEmpty and ApplicationName stay at their defaults, false and null.
            Name = sequenceName;
            BracketType = bracketType;
        }

        #endregion

        #region Public Properties
        
        /// <summary>
        /// Gets or sets a value indicating whether is empty.
        /// </summary>
        public bool IsEmpty { get; set; }
        
        /// <summary>
        ///     Gets the Universal Identifier.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        ///     Gets or sets the display name of this sequence.
        /// </summary>
        public string Name 
        { 
            get
            {
                return _sequenceName;
            }

            set
            {
                Validation.CheckNull(value);
                _sequenceName = value;
            }
        }

        /// <summary>
        ///     Gets or sets the application name of this sequence.
        /// </summary>
        public string ApplicationName 
        { 
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the bracket Type.
        /// </summary>
        public BracketType BracketType
        {
            get
            {
                return _bracketType;
            }

            set
            {
                Validation.CheckEnum(value, typeof(BracketType));
                _bracketType = value;
            }
        }

        /// <summary>
        ///     Gets the collection of samples to be analyzed.
        /// </summary>
        public AcquisitionSampleCollection AcquisitionSamples { get; private set; }

        /// <summary>
        ///     Gets  the acquisition parameters.
        /// </summary>
        public AcquisitionParameters AcquisitionParameters { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether this sequence is erroneous.
        /// </summary>
        public bool HasError
        {
            get
            {
                // Returns true as soon as one sample reports an error; an empty collection gives
                // false.
                foreach (AcquisitionSample sample in AcquisitionSamples)
                {
                    if (sample.HasError)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this sequence has any pre-acquisition programs.
        /// </summary>
        public bool HasPreAcquisitionProgram
        {
            get
            {
                return HasProgram(AcquisitionParameters.PreAcquisitionProgram);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this sequence has post-acquisition program.
        /// </summary>
        public bool HasPostAcquisitionProgram
        {
            get
            {
                return HasProgram(AcquisitionParameters.PostAcquisitionProgram);
            }
        }

        #endregion

        #region Helper methods
        private static bool HasProgram(Program program)
        {
            // A program counts only when it exists and has a non-empty command line. A null
            // program and an empty command line both mean none.
            return (program != null) && (!string.IsNullOrEmpty(program.CommandLine));
        }
        #endregion

        #region ICloneable implementation
        public object Clone()
        {
            // MemberwiseClone copies Id, Name, ApplicationName, IsEmpty and BracketType. The
            // samples and parameters are then replaced with the results of their own Clone
            // methods, so the copy doesn't share those references.
            var obj = (AcquisitionSequence)MemberwiseClone();
            obj.AcquisitionSamples = (AcquisitionSampleCollection)AcquisitionSamples.Clone();
            obj.AcquisitionParameters = (AcquisitionParameters)AcquisitionParameters.Clone();

            return obj;
        }
        #endregion
    }
}
