namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// The state of an instrument's run.
    /// </summary>
    public enum RunState
    {
        /// <summary>
        /// A run is acquiring.
        /// </summary>
        RunInProgress,
        /// <summary>
        /// The run has stopped.
        /// </summary>
        RunStopped
    }
}
