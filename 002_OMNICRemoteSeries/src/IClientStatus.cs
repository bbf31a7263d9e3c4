namespace OMNICRemoteSeries
{
    /// <summary>
    /// Define interface methods that are used by host
    /// to update the status
    /// </summary>
    public interface IClientStatus
    {
        void Status1(string StatusText);
        void Status2(string StatusText);
        void ListBoxText(string StatusText);
        /// <summary>
        /// These are called from the monitor's event thread when a run starts or stops, so a host
        /// using a form must marshal to its UI thread.
        /// </summary>
        void SendStartEvent();
        void SendStopEvent();
    };
}
