namespace BrimerelFisher.Foundation.Acquisition
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Reaches the acquisition server on this machine over .NET Remoting.
    /// </summary>
    public static class AcquisitionService
    {
        /// <summary>
        /// The TCP port the acquisition server listens on.
        /// </summary>
        public const int Port = 9155;

        /// <summary>
        /// The URI the acquisition server publishes its IAcquisition under.
        /// </summary>
        public const string ObjectUri = "AcquisitionServer";

        private const string LocalHost = "localhost";

        private static readonly object SyncRoot = new object();

        private static IAcquisition _server;

        /// <summary>
        /// Gets a proxy of the acquisition server on this machine; later calls reuse it until
        /// <see cref="Disconnect"/> drops it.
        /// </summary>
        public static IAcquisition GetServer()
        {
            lock (SyncRoot)
            {
                if (_server == null)
                {
                    string url = string.Format(CultureInfo.InvariantCulture, "tcp://{0}:{1}/{2}", LocalHost, Port, ObjectUri);
                    _server = (IAcquisition)Activator.GetObject(typeof(IAcquisition), url);
                }

                return _server;
            }
        }

        /// <summary>
        /// Drops the proxy kept for <paramref name="hostName"/>, so the next GetServer connects anew.
        /// </summary>
        public static void Disconnect(string hostName)
        {
            lock (SyncRoot)
            {
                if (string.Equals(hostName, LocalHost, StringComparison.OrdinalIgnoreCase))
                {
                    _server = null;
                }
            }
        }
    }
}
