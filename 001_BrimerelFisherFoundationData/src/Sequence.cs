using System;
using BrimerelFisher.Foundation.Utilities;

namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// This structure holds all the of information used to describe a sequence.
    /// </summary>
    [Serializable]
    public class Sequence : ICloneable
    {
        public Sequence()
            : this(string.Empty, new SampleCollection())
        {
        }

        public Sequence(string sequenceName)
            : this(sequenceName, new SampleCollection())
        {
        }

        public Sequence(string sequenceName, Sample sample)
            : this(sequenceName, new SampleCollection())
        {
            // The sample is added to the fresh collection built by the chained constructor.
            Validation.CheckNull(sample);
            m_samples.Add(sample);
        }

        /// <summary>
        /// Sequence object constructor
        /// </summary>
        /// <param name="sequenceName">The sequence name.</param>
        /// <param name="samples">The samples.</param>
        public Sequence(string sequenceName, SampleCollection samples)
            : this(sequenceName, samples, BracketType.Unspecified, null)
        {
        }

        /// <summary>
        /// The id of the sequence
        /// </summary>
        private readonly Guid m_id = Guid.NewGuid();

        /// <summary>
        /// The name of the sequence
        /// </summary>
        private string m_sequenceName;

        /// <summary>
        /// Bracket type
        /// </summary>
        private BracketType m_bracketType;

        /// <summary>
        /// The name of the tray
        /// </summary>
        private string m_trayName;

        /// <summary>
        /// The samples in the sequence.
        /// </summary>
        private SampleCollection m_samples;

        /// <summary>
        /// User labels
        /// </summary>
        private string[] m_userLabels = new string[20];

        /// <summary>
        /// Sequence object constructor
        /// </summary>
        /// <param name="sequenceName">The sequence name.</param>
        /// <param name="samples">The samples.</param>
        /// <param name="bracketType">The sequence's bracket type</param>
        /// <param name="userLabels">The sequence's user labels.</param>
        public Sequence(string sequenceName, SampleCollection samples, BracketType bracketType, string[] userLabels)
        {
            Validation.CheckNull(samples);
            m_samples = samples;
            Name = sequenceName;
            BracketType = bracketType;

            // A null label array is allowed and yields twenty empty labels; any non-null array
            // must have exactly twenty entries, since the copy loop below indexes it up to 19.
            if (userLabels != null && userLabels.Length != 20)
            {
                throw new ArgumentException(Properties.Resources.IncorrectNumOfUserLabelsException);
            }

            // Labels are copied element by element into this instance's own array, so later
            // changes to the caller's array do not reach the sequence.
            for (int i = 0; i < 20; i++)
            {
                m_userLabels[i] = userLabels != null ? userLabels[i] : string.Empty;
            }
        }
        #region Properties exposed from Sequence class

        /// <summary>
        /// The sequenceId
        /// </summary>
        public Guid Id { get { return m_id; } }

        /// <summary>
        /// The name of the sequence
        /// </summary>
        public string Name
        {
            get { return m_sequenceName; }
            set
            {
                // A null name is rejected here, and the constructors route through this setter, so
                // an empty name is allowed but null is not.
                Validation.CheckNull(value);
                m_sequenceName = value;
            }
        }

        /// <summary>
        /// Sequence Bracket Type
        /// </summary>
        public BracketType BracketType
        {
            get { return m_bracketType; }
            set
            {
                // Rejects values outside the declared BracketType members, such as integers cast
                // to the enum.
                Validation.CheckEnum(value, typeof(BracketType));
                m_bracketType = value;
            }
        }

        /// <summary>
        /// The name of the tray
        /// </summary>
        public string TrayName
        {
            set
            {
                // A null tray name is stored as an empty string, but the field is never set by any
                // constructor and stays null until this setter runs.
                m_trayName = value ?? string.Empty;
            }
            get { return m_trayName; }
        }

        /// <summary>
        /// The list of samples in the sequence.
        /// </summary>
        public SampleCollection Samples
        {
            get { return m_samples; }
        }

        /// <summary>
        /// User labels
        /// </summary>
        public string[] UserLabels
        {
            get { return m_userLabels; }
            // Unlike the constructor, this setter keeps the caller's array itself rather than
            // copying it, and a wrong length throws IndexOutOfRangeException instead of
            // ArgumentException.
            set
            {
                Validation.CheckNull(value);
                if (value.Length != 20)
                {
                    throw new IndexOutOfRangeException();
                }

                m_userLabels = value;
            }
        }
        #endregion

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone keeps the same Id, so a clone shares its identity with the original.
            // The label array and sample collection are then replaced so the copy does not share
            // them; the name and tray name are strings and need no copy.
            Sequence seq = (Sequence)MemberwiseClone();
            seq.m_userLabels = (string[])m_userLabels.Clone();
            seq.m_samples = (SampleCollection)m_samples.Clone();
            return seq;
        }

    }
}
