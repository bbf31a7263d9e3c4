namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The callbacks that the acquisition server makes on a registered monitor.
    /// </summary>
    public interface IMonitor
    {
        void ConfigurationChanged();

        void SequenceListChanged(string instrumentName);

        void SequenceChanged(string instrumentName, Guid sequenceId);

        void RunEventNotify(string instrumentName, RunEventInfo runEvent);

        void RunStateChanged(string instrumentName, RunStateInfo runState);

        void DeviceStatusChanged(string instrumentName, DeviceStatusInfo deviceStatus);

        void Paused(string instrumentName);

        void Resumed(string instrumentName);

        void ServiceStateChanged(ServiceStateEvent serviceStateEvent);

        void DeviceEventRaised(string instrumentName, DeviceEventInfo deviceEventInfo);
    }
}
