namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// What happened during a run.
    /// </summary>
    public enum RunEvent
    {
        /// <summary>
        /// The acquisition of a sample started.
        /// </summary>
        SampleStarted,
        /// <summary>
        /// The acquisition of a sample completed.
        /// </summary>
        SampleCompleted
    }
}
