namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// The status of an instrument's device.
    /// </summary>
    public enum DeviceStatus
    {
        /// <summary>
        /// The device is neither in error nor detached.
        /// </summary>
        Ready,
        /// <summary>
        /// The device reports an error.
        /// </summary>
        Error,
        /// <summary>
        /// The device is not attached.
        /// </summary>
        Detached
    }
}
