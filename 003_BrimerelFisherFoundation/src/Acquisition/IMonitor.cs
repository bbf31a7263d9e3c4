namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The callbacks that the acquisition server makes on a registered monitor.
    /// </summary>
    public interface IMonitor
    {
        /// <summary>
        /// Called when the server's configuration changes.
        /// </summary>
        void ConfigurationChanged();

        /// <summary>
        /// Called when an instrument's list of sequences changes.
        /// </summary>
        void SequenceListChanged(string instrumentName);

        /// <summary>
        /// Called when one of an instrument's sequences changes.
        /// </summary>
        void SequenceChanged(string instrumentName, Guid sequenceId);

        /// <summary>
        /// Called when a run event happens on an instrument.
        /// </summary>
        void RunEventNotify(string instrumentName, RunEventInfo runEvent);

        /// <summary>
        /// Called when an instrument's run state changes.
        /// </summary>
        void RunStateChanged(string instrumentName, RunStateInfo runState);

        /// <summary>
        /// Called when a device of an instrument changes its status.
        /// </summary>
        void DeviceStatusChanged(string instrumentName, DeviceStatusInfo deviceStatus);

        /// <summary>
        /// Called when an instrument is paused.
        /// </summary>
        void Paused(string instrumentName);

        /// <summary>
        /// Called when an instrument resumes.
        /// </summary>
        void Resumed(string instrumentName);

        /// <summary>
        /// Called when the acquisition service changes its state.
        /// </summary>
        void ServiceStateChanged(ServiceStateEvent serviceStateEvent);

        /// <summary>
        /// Called when a device of an instrument raises an event.
        /// </summary>
        void DeviceEventRaised(string instrumentName, DeviceEventInfo deviceEventInfo);
    }
}
