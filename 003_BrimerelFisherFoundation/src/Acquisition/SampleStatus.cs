namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// The processing status of an acquisition sample.
    /// </summary>
    public enum SampleStatus
    {
        /// <summary>
        /// The sample waits to be run.
        /// </summary>
        Pending
    }
}
