namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// This enum holds the different shapes that a tray can take.
    /// </summary>
    public enum TrayShape
    {
        /// <summary>
        /// Consists of a rectangular grid with boxes numbered 1 to tray_size from top to bottom and left to right.
        /// </summary>
        Rectangular,
        /// <summary>
        /// Consists of a Circle.
        /// </summary>
        Circular,
        /// <summary>
        /// Consists of at least two nearly-square grid locations on each row numbered from left to right and top to bottom. The rows alternate in the number of grid boxes by one. Thus, an odd-numbered row will have one more grid locations than the even-numbered row.
        /// </summary>
        StaggeredOdd,
        /// <summary>
        /// Consists of at least two nearly-square grid locations on each row numbered from left to right and top to bottom. The rows alternate in the number of grid boxes by one. Thus, an even-numbered row will have one more grid locations than the odd-numbered row.
        /// </summary>
        StaggeredEven,
        /// <summary>
        /// Unknown type of tray.
        /// </summary>
        Unknown,
        /// <summary>
        /// Tray does not follow tray shape specifications.
        /// </summary>
        Illegal
    }
}
