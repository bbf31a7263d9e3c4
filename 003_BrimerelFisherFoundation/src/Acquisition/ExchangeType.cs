namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// The exchange pattern of an extension message.
    /// </summary>
    public enum ExchangeType
    {
        /// <summary>
        /// A one-way notification.
        /// </summary>
        Event
    }
}
