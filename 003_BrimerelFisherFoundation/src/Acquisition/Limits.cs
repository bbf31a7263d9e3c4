namespace BrimerelFisher.Foundation.Acquisition
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Limits for a certain control.
    /// </summary>
    [DataContract]
    public class Limits
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Limits"/> class.
        /// </summary>
        /// <param name="lowerLimit">
        /// The lower limit.
        /// </param>
        /// <param name="upperLimit">
        /// The upper limit.
        /// </param>
        public Limits(double lowerLimit, double upperLimit)
        {
            // Stored as given; nothing here requires LowerLimit to be below UpperLimit.
            // DataContractSerializer doesn't run this constructor when reading, so both values
            // come only from the payload.
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
        }

        /// <summary>
        /// Gets or sets lower limit.
        /// </summary>
        [DataMember]
        public double LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets upper limit.
        /// </summary>
        [DataMember]
        public double UpperLimit { get; set; }
    }
}
