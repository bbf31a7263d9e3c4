namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The acquisition server, reached over .NET Remoting through <see cref="AcquisitionService"/>.
    /// </summary>
    public interface IAcquisition
    {
        /// <summary>
        /// Registers a monitor that the server calls back on each of its events.
        /// </summary>
        void RegisterMonitor(IMonitor monitor);

        /// <summary>
        /// Stops calling a registered monitor.
        /// </summary>
        void UnregisterMonitor(IMonitor monitor);

        /// <summary>
        /// Gets the sequence with the given id on an instrument, or null when there is none.
        /// </summary>
        AcquisitionSequence GetSequence(string instrumentName, Guid sequenceId);
    }
}
