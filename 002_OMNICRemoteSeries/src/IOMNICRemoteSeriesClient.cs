using System;
using System.Runtime.InteropServices; 

namespace OMNICRemoteSeries
{
    /// <summary>
    /// This interface provides the definition of the OMNICRemoteSeries client.
    /// </summary>
    [Guid("4423AD03-E0EF-406d-A3FC-03146E5C82D3")]
    public interface IOMNICRemoteSeriesClient
    {
        /// <summary>
        /// This SearchForClients method is used to search the available 
        /// clients. 
        /// </summary>
        /// <returns></returns>
        ClientTypes SearchForClients();

        /// <summary>
        /// This SetActiveClient method is used to set the active client.
        /// </summary>
        /// <param name="ClientType">ClientType to set as Active Client.</param>
        /// <returns></returns>
        int SetActiveClient(ClientTypes ClientType);

        /// <summary>
        /// GetActiveClient method is used to get the Active client. 
        /// </summary>
        ClientTypes GetActiveClient();

        /// <summary>
        /// InitializeClient method is used to Initialize the active 
        /// Client.
        /// </summary>
        /// <returns></returns>
       int InitializeClient();

        /// <summary>
        /// OpenClient method is used to Open a session for OMNIC Client. 
        /// </summary>
        /// <returns></returns>
       int OpenClient(string StartEventName, string StopEventName);

        /// <summary>
        /// CloseClient method is used for the session termination of OMNIC Client. 
        /// </summary>
        /// <returns></returns>
       int CloseClient();

       /// <summary>
       /// CleanupClient method is used to cleanup and release all the 
       /// resources being used by the OMNIC client. 
       /// </summary>
       /// <returns></returns>
       void CleanupClient();

       /// <summary>
       /// This ShowForm method is used to display or hide the form 
       /// based on the value. 
       /// </summary>
       /// <param name="Show">Value to True, to display and false to hide the form.</param>
       /// <returns></returns>
       void ShowForm(int Show);

       /// <summary>
       /// OMNIC Client Interface method. 
       /// This RunTitle method is used to obtain the current Title 
       /// (data filename) that is being acquired with the remote client. 
       /// </summary>
       /// <param name="Title">Outputparameter to get 
       /// title (data filename) that is being acquired for.</param>
       /// <returns></returns>
       int RunTitle(out string Title);

       /// <summary>
       /// The NumberOfRuns method is used to obtain the number of 
       /// active acquisitions, when the user choose to allow for 
       /// MultiUser mode. 
       /// </summary>
       /// <returns></returns>
       int NumberOfRuns();

    }
}
