namespace OMNICRemoteSeries
{
    /// <summary>
    /// ClientTypes enumEnumerates the available types of clients.
    /// </summary>
    public enum ClientTypes
    {
        /// <summary>
        /// None and Unknown are kept apart from the two real data systems so that finding nothing
        /// can be told from an unsupported client.
        /// </summary>
        None,
        XCalibur,
        Chromeleon,
        Unknown

    };
}
