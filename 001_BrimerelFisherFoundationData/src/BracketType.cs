namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// This enum holds the different Bracket types available.
    /// </summary>
    public enum BracketType
    {
        /// <summary>
        /// BracketType undefind
        /// </summary>
        Unspecified = 0,
        /// <summary>
        /// Default bracket mode.
        /// </summary>
        Overlapped = 1,
        /// <summary>
        /// No samples may be bracketed.
        /// </summary>
        None = 2,
        /// <summary>
        /// Bracket Non overlapped.
        /// </summary>
        NonOverlapped = 3,
        /// <summary>
        /// This bracketing mode allows for implementation of 2D Wash.
        /// </summary>
        Open = 4
    }
}
