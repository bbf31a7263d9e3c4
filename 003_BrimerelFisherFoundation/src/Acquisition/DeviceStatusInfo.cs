namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The status a device reports to the monitor.
    /// </summary>
    [Serializable]
    public class DeviceStatusInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceStatusInfo"/> class.
        /// </summary>
        public DeviceStatusInfo(DeviceStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Gets the device status.
        /// </summary>
        public DeviceStatus Status { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device is detached.
        /// </summary>
        public bool IsDetached
        {
            get { return Status == DeviceStatus.Detached; }
        }

        /// <summary>
        /// Gets a value indicating whether the device is in error.
        /// </summary>
        public bool IsError
        {
            get { return Status == DeviceStatus.Error; }
        }
    }
}
