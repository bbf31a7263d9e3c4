namespace OMNICRemoteSeries
{
    /// <summary>
    /// This class acts as a base interface for instruments .
    /// This interface provides methods for searching, opening and closing the remote client.    
    /// </summary>
    public interface IRemoteClient
    {
        /// <summary>
        /// Boolean results report success to the series wrapper, which exposes integer codes to COM
        /// callers; a client may return true where it has nothing to do.
        /// </summary>
        bool InitializeClient();
        bool CleanupClient();
        bool SearchForClient();
        bool OpenClient();
        bool CloseClient();
        void CheckStatus();
        void SetHost(IClientStatus Host);
        bool RunTitle(out string Title);
        int NumberOfRuns();
    };
}
