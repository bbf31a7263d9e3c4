// The host program's part, since that program can't be had here: it loads the series client, opens
// an XCalibur session and waits on the two named events until the first run stops.
using System;
using System.Threading;
using System.Windows.Forms;
using OMNICRemoteSeries;

namespace SeriesHost
{
    public static class Program
    {
        private const string StartEventName = "SeriesStart";
        private const string StopEventName = "SeriesStop";

        [STAThread]
        public static int Main()
        {
            try
            {
                // The client is called through the host's interface, where each int result is 1
                // for success and 0 for failure.
                IOMNICRemoteSeriesClient client = new OMNICRemoteSeriesClient();
                ClientTypes found = client.SearchForClients();
                Console.WriteLine("SearchForClients: " + found);
                // The || chain stops at the first failure, so later calls are skipped. The order
                // matters: InitializeClient and OpenClient return 0 until SetActiveClient has
                // chosen XCalibur.
                if (found == ClientTypes.None
                    || !Succeeded("SetActiveClient", client.SetActiveClient(ClientTypes.XCalibur))
                    || !Succeeded("InitializeClient", client.InitializeClient())
                    || !Succeeded("OpenClient", client.OpenClient(StartEventName, StopEventName)))
                {
                    return 1;
                }

                client.ShowForm(1);
                // These open, by name, the auto-reset events that OpenClient created, so each Set
                // from the client releases one wait here.
                using (var start = new EventWaitHandle(false, EventResetMode.AutoReset, StartEventName))
                using (var stop = new EventWaitHandle(false, EventResetMode.AutoReset, StopEventName))
                {
                    Console.WriteLine("Waiting for runs...");
                    int signal;
                    do
                    {
                        // Pumps this STA thread's messages between waits so the status window,
                        // created with the client on this thread, can paint and respond.
                        Application.DoEvents();
                        // Gives 0 for start, 1 for stop, or WaitTimeout after 100 ms.
                        signal = WaitHandle.WaitAny(new WaitHandle[] { start, stop }, 100);
                        if (signal != WaitHandle.WaitTimeout)
                        {
                            string title;
                            // The result is ignored; the title stays empty when there is no active
                            // client.
                            client.RunTitle(out title);
                            Console.WriteLine("{0} signal: RunTitle '{1}', NumberOfRuns {2}", signal == 0 ? "Start" : "Stop", title, client.NumberOfRuns());
                        }
                    }
                    while (signal != 1);
                }

                // The session is closed before CleanupClient, which also closes the client's own
                // event handles.
                Succeeded("CloseClient", client.CloseClient());
                client.CleanupClient();
                Console.WriteLine("CleanupClient done");
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed: " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Prints the call's result and counts any non-zero value as success.
        /// </summary>
        private static bool Succeeded(string call, int result)
        {
            Console.WriteLine("{0}: {1}", call, result);
            return result != 0;
        }
    }
}
