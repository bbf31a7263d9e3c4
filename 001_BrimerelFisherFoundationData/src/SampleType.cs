namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// This enum holds the different types that a sample can be. This is used in the determination of
    /// a samples type.
    /// </summary>
    public enum SampleType
    {
        /// <summary>
        /// Type of the sample is unknown
        /// </summary>
        Unknown = 0,
       
        /// <summary>
        /// Blank type
        /// </summary>
        Blank = 1,

        /// <summary>
        /// Quality Control type
        /// </summary>
        QC = 2,

        /// <summary>
        /// Standard Clear type
        /// </summary>
        StdClear = 3,

        /// <summary>
        /// Standard Update type
        /// </summary>
        StdUpdate = 4,

        /// <summary>
        /// Standard Bracket type
        /// </summary>
        StdBracket = 5,

        /// <summary>
        /// Standard Bracket Start type
        /// </summary>
        StdBracketStart = 6,

        /// <summary>
        /// Standard Bracket End type
        /// </summary>
        StdBracketEnd = 7,

        /// <summary>
        /// Program type
        /// </summary>
        Program = 8,

        /// <summary>
        /// Inst Method / Instrument Method type
        /// </summary>
        InstMethod = 100
    }
}
