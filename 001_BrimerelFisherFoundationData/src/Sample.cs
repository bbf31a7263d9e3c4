/*
 * Describes one sample in a run list: file names, vial, volumes, amounts, a fixed block of user
 * text, a read-only flag, and a private store of external instrument method information. Most
 * setters call CheckReadOnly first, so a locked sample rejects edits with
 * InvalidOperationException, while Clone returns an editable copy. SampleType, RawFileName and the
 * start-up/shut-down flags adjust one another. Setting the raw file name or the type can change
 * the other, and start-up or shut-down can be switched on only for an instrument-method sample.
 * The copy constructor, CopyFrom and Clone give the new sample its own user text array and its own
 * copies of the external method information.
 */
using System;
using System.Collections.Generic;

namespace BrimerelFisher.Foundation.Data
{
    [System.Serializable]
    public class Sample : ICloneable
    {
        #region Constructors

        /// <summary>
        /// Create a sample with default values.
        /// </summary>
        public Sample()
        {
            // The storage field initializer is null, so every constructor must create the store
            // before anything reads or writes external method information.
            m_externalMethodInstrumentStorage = new ExternalMethodInstrumentStorage();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public Sample( Sample sample )
        {
            // The store must exist before CopyFromSample, because CopyFromSample finishes by
            // writing the source's external method information into it.
            m_externalMethodInstrumentStorage = new ExternalMethodInstrumentStorage();

            // CopyFromSample does not copy m_id, so the copy keeps the fresh Guid from its field
            // initializer and can share a SampleCollection with its source. It does copy the
            // source's read-only flag.
            CopyFromSample( sample );
        }

        /// <summary>
        /// Copy constructor and sets the id.
        /// </summary>
        protected Sample( Sample sample, Guid id )
            : this( sample )
        {
            // The id is replaced only after the full copy, so a derived type can give the copy a
            // chosen id, including the source's own.
            m_id = id;
        }

        /// <summary>
        /// Create an instrument method sample.
        /// </summary>
        public Sample( string instrumentMethodFileName )
            : this( instrumentMethodFileName, string.Empty, 0.0 )
        {
        }

        /// <summary>
        /// Create an instrument method sample.
        /// </summary>
        public Sample( string instrumentMethodFileName, string vial, double injectionVolume )
            : this()
        {
            // Setting the type to InstMethod empties the raw file name. The properties run after
            // this() has created the store and defaults.
            this.SampleType = SampleType.InstMethod;
            this.InstrumentMethodFileName = instrumentMethodFileName;
            this.Vial = vial;
            // The one-argument constructor passes 0.0 here, not DefaultInjectionVolume.
            this.InjectionVolume = injectionVolume;
        }

        #endregion

        #region Properties

        #region static

        /// <summary>
        /// The default raw file name from a resource.
        /// </summary>
        public static string DefaultRawFileName
        {
            get { return Data.Properties.Resources.DefaultSampleRawFileName; }
        }

        /// <summary>
        /// The default injection volume of 10.0.
        /// </summary>
        public static double DefaultInjectionVolume
        {
            get { return 10.0; }
        }

        /// <summary>
        /// The default vial of "1".
        /// </summary>
        public static string DefaultVial
        {
            get { return "1"; }
        }

        #endregion

        #region instance

        /// <summary>
        /// Gets or sets id of the sample. Mainly for internal use.
        /// </summary>
        public Guid Id
        {
            get { return m_id; }

            set { m_id = value; }
        }

        /// <summary>
        /// Gets the full name including path of the .RAW file.  If RawFileName=String.Empty then RawFileNameFull=String.Empty.
        /// </summary>
        public string RawFileNameFull
        {
            get
            {
                string rawFileNameFull = string.Empty;

                if (String.IsNullOrEmpty(m_rawFileName) == false)
                {
                    // Adds ".raw" back to the bare name kept by the RawFileName setter. For
                    // example, path "data" and name "s1" give "data\s1.raw" on Windows.
                    rawFileNameFull = System.IO.Path.Combine(m_path, m_rawFileName + ".raw");
                }

                return rawFileNameFull;
            }
        }

        /// <summary>
        /// Barcode for sampler.
        /// </summary>
        public string Barcode
        {
            get { return m_barCode; }

            set
            {
                // The read-only check runs before validation, so a locked sample throws
                // InvalidOperationException even when the new value is also invalid.
                CheckReadOnly();
                Utilities.Validation.CheckNull( value );

                m_barCode = value;
            }
        }

        /// <summary>
        /// Barcode processing status - see <see cref="BarcodeStatus"/>.
        /// </summary>
        public BarcodeStatus BarcodeStatus
        {
            get { return m_barcodeStatus; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckEnum( value, typeof( BarcodeStatus ) );

                m_barcodeStatus = value;
            }
        }

        public string CalibrationFileName
        {
            get { return m_calibrationFileName; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull(value);

                m_calibrationFileName = value;
            }
        }

        /// <summary>
        /// Comment from user.
        /// </summary>
        public string Comment
        {
            get { return m_comment; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull( value );

                m_comment = value;
            }
        }

        public double DilutionFactor
        {
            get { return m_dilutionFactor; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckLowerBound( value, 0.0 );

                m_dilutionFactor = value;
            }
        }

        public double InjectionVolume
        {
            get { return m_injectionVolume; }

            set 
            {
                CheckReadOnly();
                // Unlike SampleVolume and SampleWeight, this setter has no lower-bound check, so
                // any double is stored.
                m_injectionVolume = value; 
            }
        }

        public string InstrumentMethodFileName
        {
            get { return m_instrumentMethodFileName; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull(value);

                m_instrumentMethodFileName = value;
            }
        }

        public double IstdAmount
        {
            get { return m_ISTDAmount; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckLowerBound(value, 0.0);

                m_ISTDAmount = value;
            }
        }

        public string Level
        {
            get { return m_level; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull(value);

                m_level = value;
            }
        }

        public string Path
        {
            get { return m_path; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull(value);

                m_path = value;
            }
        }

        public string ProcessingMethodFileName
        {
            get { return m_processingMethodFileName; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull(value);

                m_processingMethodFileName = value;
            }
        }

        public string RawFileName
        {
            get
            {
                return m_rawFileName;
            }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull( value );

                // Only the bare file name is kept. For example, "runs\s1.raw" becomes "s1" and
                // "a.b.raw" becomes "a.b".
                m_rawFileName = System.IO.Path.GetFileNameWithoutExtension(value);

                // An empty name turns the sample into an instrument-method sample. A non-empty
                // name on an instrument-method sample turns it into Unknown and clears both
                // start-up and shut-down. Other types keep their type.
                if (m_rawFileName.Length == 0)
                {
                    m_type = SampleType.InstMethod;
                }
                else if (m_type == SampleType.InstMethod)
                {
                    m_type = SampleType.Unknown;
                    m_isStartUpMethod = false;
                    m_isShutDownMethod = false;
                }
            }
        }

        public int Revision
        {
            get { return m_revision; }

            set
            {
                CheckReadOnly();
                m_revision = value;
            }
        }

        public string SampleId
        {
            get { return m_sampleId; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull( value );

                m_sampleId = value;
            }
        }

        public string SampleName
        {
            get { return m_sampleName; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull( value );

                m_sampleName = value;
            }
        }

        public SampleType SampleType
        {
            get { return m_type; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckEnum( value, typeof( SampleType ) );

                m_type = value;

                // InstMethod always empties the raw name. Moving to another type with an empty
                // name restores DefaultRawFileName and clears start-up and shut-down. If the name
                // is already non-empty, it is kept.
                if (m_type == SampleType.InstMethod)
                {
                    m_rawFileName = string.Empty;
                }
                else if (m_rawFileName.Length == 0)
                {
                    m_rawFileName = DefaultRawFileName;
                    m_isStartUpMethod = false;
                    m_isShutDownMethod = false;
                }
            }
        }

        public double SampleVolume
        {
            get { return m_sampleVolume; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckLowerBound( value, 0.0 );

                m_sampleVolume = value;
            }
        }

        public double SampleWeight
        {
            get { return m_sampleWeight; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckLowerBound( value, 0.0 );
                
                m_sampleWeight = value;
            }
        }

        public string Vial
        {
            get { return m_vial; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull( value );

                m_vial = value;
            }
        }

        public bool IsStartUpMethod
        {
            get { return m_isStartUpMethod; }

            set
            {
                // Setting true takes effect only on an instrument-method sample and also clears
                // IsShutDownMethod, so at most one of the two is set. On other types it is
                // silently ignored, without even the read-only check.
                if (value)
                {
                    if (this.SampleType == Data.SampleType.InstMethod)
                    {
                        CheckReadOnly();
                        m_isStartUpMethod = value;
                        m_isShutDownMethod = false;
                    }
                }
                else
                {
                    // Clearing the flag works for any sample type, but a locked sample still
                    // throws.
                    CheckReadOnly();
                    m_isStartUpMethod = value;
                }
            }
        }

        public bool IsShutDownMethod
        {
            get { return m_isShutDownMethod; }

            set
            {
                // Mirrors IsStartUpMethod. Setting true works only for InstMethod and clears
                // IsStartUpMethod, and on other types the call is silently ignored.
                if (value)
                {
                    if (this.SampleType == Data.SampleType.InstMethod)
                    {
                        CheckReadOnly();
                        m_isShutDownMethod = value;
                        m_isStartUpMethod = false;
                    }
                }
                else
                {
                    CheckReadOnly();
                    m_isShutDownMethod = value;
                }
            }
        }

        public string[] UserText
        {
            get { return m_userText; }

            set
            {
                CheckReadOnly();
                Utilities.Validation.CheckNull( value );

                // The array must hold exactly UserTextColumnCount entries; for example, 19 entries
                // throw. The caller's array is stored by reference, so later edits to it show
                // through this property.
                if (value.Length != UserTextColumnCount)
                {
                    throw new IndexOutOfRangeException();
                }

                m_userText = value;
            }
        }

        /// <summary>
        /// The setter does no checking, so a derived type can lock or unlock the sample at any
        /// time.
        /// </summary>
        protected bool IsReadOnly
        {
            get { return m_readOnly; }

            set { m_readOnly = value; }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Copy from another Sample.  This instance may be read-only.
        /// </summary>
        public virtual void CopyFrom(Sample sample)
        {
            // Virtual so a derived type can also copy its own fields. The base work is done by
            // CopyFromSample.
            CopyFromSample( sample );
        }

        protected void CopyFromSample(Sample sample)
        {
            if (null == sample)
            {
                throw new ArgumentNullException( "sample" );
            }

            // Only this instance's lock is checked. If it is locked, nothing is copied.
            CheckReadOnly();

            m_barCode = sample.m_barCode;
            m_barcodeStatus = sample.m_barcodeStatus;
            m_calibrationFileName = sample.m_calibrationFileName;
            m_comment = sample.m_comment;
            m_dilutionFactor = sample.m_dilutionFactor;
            m_injectionVolume = sample.m_injectionVolume;
            m_instrumentMethodFileName = sample.m_instrumentMethodFileName;
            m_ISTDAmount = sample.m_ISTDAmount;
            m_level = sample.m_level;
            m_path = sample.m_path;
            m_processingMethodFileName = sample.m_processingMethodFileName;
            m_rawFileName = sample.m_rawFileName;
            m_revision = sample.m_revision;
            m_sampleId = sample.m_sampleId;
            m_sampleName = sample.m_sampleName;
            m_type = sample.m_type;
            m_sampleVolume = sample.m_sampleVolume;
            m_sampleWeight = sample.m_sampleWeight;
            m_vial = sample.m_vial;
            m_isStartUpMethod = sample.m_isStartUpMethod;
            m_isShutDownMethod = sample.m_isShutDownMethod;

            // Gives the copy its own array, so later edits to one sample's user text do not reach
            // the other.
            m_userText = new string[UserTextColumnCount];
            sample.m_userText.CopyTo( m_userText, 0 );

            // The read-only flag is copied after the fields, so copying from a locked sample
            // produces a locked sample. Clone, by contrast, always unlocks.
            m_readOnly = sample.m_readOnly;

            // Copy the External Method Information
            //
            SetExternalInstrumentMethodInformationArray( sample.GetExternalInstrumentMethodInformationArray() );
        }

        public override string ToString()
        {
            // Returns SampleId, which starts as an empty string.
            return SampleId;
        }

        #region Misc

        protected void CheckReadOnly()
        {
            if (m_readOnly)
            {
                throw new InvalidOperationException( Properties.Resources.ReadOnlySampleException );
            }
        }

        #endregion

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Makes a new copy of the Sample,clearing the read only status.
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone copies m_id too, so the clone has the same Id as the original. A
            // SampleCollection will reject it beside the original unless the Id is changed first.
            Sample sample = ( Sample )MemberwiseClone();

            sample.m_readOnly = false;

            // FxCop complains without creating a new string object.
            //
            sample.m_userText = new string[UserTextColumnCount];
            this.m_userText.CopyTo( sample.m_userText, 0 );

            // Gives the clone its own store, so setting its external method information leaves
            // this sample's unchanged.
            sample.m_externalMethodInstrumentStorage = new ExternalMethodInstrumentStorage();
            // The getter returns clones and the setter clones again, so each element is copied
            // twice.
            sample.SetExternalInstrumentMethodInformationArray(GetExternalInstrumentMethodInformationArray());

            return sample;
        }

        #endregion ICloneable Members

        #region External Instrument Method Information

        /// <summary>
        /// Framework interface to retrieve the instrument method information set for this sample or batch.
        /// </summary>
        public ExternalInstrumentMethodInformation[] GetExternalInstrumentMethodInformationArray()
        {
            // Returns a new array of clones, so changing the returned array does not change what
            // is stored.
            return m_externalMethodInstrumentStorage.GetExternalInstrumentMethodInformationArray();
        }

        /// <summary>
        /// Framework interface to set the instrument method information set for this sample or batch.
        /// </summary>
        public void SetExternalInstrumentMethodInformationArray(ExternalInstrumentMethodInformation[] externalInstrumentMethodInformationArray)
        {
            // A null array stores an empty one. Otherwise each element is cloned, so a null
            // element throws NullReferenceException.
            m_externalMethodInstrumentStorage.SetExternalInstrumentMethodInformationArray(externalInstrumentMethodInformationArray);
        }

        #endregion External Instrument Method Information

        #region Member variables

        /// <summary>
        /// Fixes the user text size. The UserText setter checks against it, and Clone and
        /// CopyFromSample size their new arrays with it.
        /// </summary>
        public const int UserTextColumnCount = 20;

        private bool m_readOnly = false;
        private BarcodeStatus m_barcodeStatus;
        private double m_dilutionFactor = 0.0;
        private double m_ISTDAmount = 0.0;
        private int m_revision = 0;
        /// <summary>
        /// Starts at the enum's default value, not InstMethod, while m_rawFileName starts at
        /// DefaultRawFileName.
        /// </summary>
        private SampleType m_type;
        private double m_sampleVolume = 0.0;
        private double m_sampleWeight = 0.0;
        private bool m_isStartUpMethod = false;
        private bool m_isShutDownMethod = false;
        private ExternalMethodInstrumentStorage m_externalMethodInstrumentStorage = null;
        /// <summary>
        /// Each new instance, including one made by the copy constructor, gets its own Guid here.
        /// </summary>
        private Guid m_id = Guid.NewGuid();
        private string m_barCode = string.Empty;
        private string m_calibrationFileName = string.Empty;
        private string m_comment = string.Empty;
        private double m_injectionVolume = DefaultInjectionVolume;
        private string m_instrumentMethodFileName = string.Empty;
        private string m_level = string.Empty;
        /// <summary>
        /// The default path is read from configuration when each sample is created.
        /// </summary>
        private string m_path = Configuration.ConfigInfo.DataPath;
        private string m_processingMethodFileName = string.Empty;
        private string m_rawFileName = DefaultRawFileName;
        private string m_sampleId = string.Empty;
        private string m_sampleName = string.Empty;
        private string m_vial = DefaultVial;
        /// <summary>
        /// All slots start null until UserText is assigned.
        /// </summary>
        private string[] m_userText = new string[UserTextColumnCount];

        #endregion
    }
}
