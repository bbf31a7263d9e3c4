/*
 * Drives the remote series client against an acquisition server hosted in the test process over
 * .NET Remoting, published once at the port and object URI from AcquisitionService. The server
 * records each IMonitor a client registers. Tests open a session with two named wait handles and
 * have the server report run states to every monitor. They then check that the client signals the
 * handles, counts runs, writes its log and shows its status form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Windows.Forms;
using BrimerelFisher.Foundation.Acquisition;
using OMNICRemoteSeries;
using Xunit;

namespace BrimerelFisher.Tests
{
    public class SeriesClientTests
    {
        /// <summary>
        /// An acquisition server served over .NET Remoting at the address AcquisitionService uses.
        /// </summary>
        private class Server : MarshalByRefObject, IAcquisition
        {
            /// <summary>
            /// Registration calls arrive through remoting, so the list is locked whenever it
            /// changes.
            /// </summary>
            public readonly List<IMonitor> Monitors = new List<IMonitor>();
            /// <summary>
            /// Holds the sequences from Run, keyed by Id, so GetSequence can resolve the Ids the
            /// notifications carry.
            /// </summary>
            private readonly Dictionary<Guid, AcquisitionSequence> m_sequences = new Dictionary<Guid, AcquisitionSequence>();

            public void RegisterMonitor(IMonitor monitor)
            {
                lock (Monitors)
                {
                    Monitors.Add(monitor);
                }
            }

            public void UnregisterMonitor(IMonitor monitor)
            {
                lock (Monitors)
                {
                    Monitors.Remove(monitor);
                }
            }

            public AcquisitionSequence GetSequence(string instrumentName, Guid sequenceId)
            {
                AcquisitionSequence sequence;
                return m_sequences.TryGetValue(sequenceId, out sequence) ? sequence : null;
            }

            public void Run(string instrument, string rawFileName, RunState state)
            {
                // Each call builds a new one-sample sequence for the raw file name and sends its
                // Ids in both notifications.
                var sample = new AcquisitionSample { RawFileName = rawFileName };
                var sequence = new AcquisitionSequence("Seq", sample, new AcquisitionParameters());
                m_sequences[sequence.Id] = sequence;
                // A snapshot keeps the enumeration valid if a monitor registers or unregisters
                // meanwhile.
                foreach (IMonitor monitor in Monitors.ToArray())
                {
                    monitor.RunStateChanged(instrument, new RunStateInfo(state, state.ToString(), sequence.Id, sample.Id));
                    monitor.RunEventNotify(instrument, new RunEventInfo(RunEvent.SampleStarted, false, sequence.Id, sample.Id, null));
                }
            }

            /// <summary>
            /// Null gives the published object an unlimited lease, so it stays reachable across
            /// tests.
            /// </summary>
            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        private const string LogFilePath = @"C:\My Documents\OMNIC\Listener.TXT";

        private static readonly Server TheServer = Serve();

        private static Server Serve()
        {
            // Full lets incoming calls carry references to remote objects, which RegisterMonitor
            // needs in order to receive a client's IMonitor.
            var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            var channel = new TcpChannel(new Hashtable { { "name", "TestAcquisitionServer" }, { "port", AcquisitionService.Port } }, null, provider);
            ChannelServices.RegisterChannel(channel, false);
            var server = new Server();
            RemotingServices.Marshal(server, AcquisitionService.ObjectUri, typeof(IAcquisition));
            return server;
        }

        private static OMNICRemoteSeriesClient OpenXCalibur(out EventWaitHandle start, out EventWaitHandle stop)
        {
            // A fresh Guid in the handle names keeps each session's signals apart, and each setup
            // step returns 1 on success.
            string name = Guid.NewGuid().ToString();
            start = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Start");
            stop = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Stop");
            var client = new OMNICRemoteSeriesClient();
            Assert.Equal(1, client.SetActiveClient(ClientTypes.XCalibur));
            Assert.Equal(1, client.InitializeClient());
            Assert.Equal(1, client.OpenClient(name + "Start", name + "Stop"));
            return client;
        }

        [Fact]
        public void SearchWithoutHomePageFindsNone()
        {
            Assert.Equal(ClientTypes.None, new OMNICRemoteSeriesClient().SearchForClients());
        }

        [Fact]
        public void OnlyXCaliburCanBeTheActiveClient()
        {
            var client = new OMNICRemoteSeriesClient();
            Assert.Equal(ClientTypes.None, client.GetActiveClient());
            // Only one client type is accepted and any other returns 0, and OpenClient also
            // returns 0 while no client is active.
            Assert.Equal(0, client.SetActiveClient(ClientTypes.Chromeleon));
            Assert.Equal(0, client.OpenClient("a", "b"));
            Assert.Equal(1, client.SetActiveClient(ClientTypes.XCalibur));
            Assert.Equal(ClientTypes.XCalibur, client.GetActiveClient());
        }

        [Fact]
        public void RunStartAndStopSignalTheHost()
        {
            EventWaitHandle start, stop;
            var client = OpenXCalibur(out start, out stop);
            Assert.Single(TheServer.Monitors);
            string title;
            // The log is deleted first so the Contains check below can only match this run.
            if (File.Exists(LogFilePath))
            {
                File.Delete(LogFilePath);
            }

            // Run1 in progress on LC sets start, becomes the run title and counts as one run.
            // Stopping it sets stop, and the count falls to zero.
            TheServer.Run("LC", "Run1", RunState.RunInProgress);
            Assert.True(start.WaitOne(5000));
            Assert.Equal(1, client.RunTitle(out title));
            Assert.Equal("Run1", title);
            Assert.Equal(1, client.NumberOfRuns());

            TheServer.Run("LC", "Run1", RunState.RunStopped);
            Assert.True(stop.WaitOne(5000));
            Assert.Equal(0, client.NumberOfRuns());
            Assert.Contains("RunEventNotify: SampleStarted", File.ReadAllText(LogFilePath));

            Assert.Equal(1, client.CloseClient());
            client.CleanupClient();
        }

        [Fact]
        public void RunsAreCountedPerInstrumentAndASessionOpensAgainAfterClose()
        {
            EventWaitHandle start, stop;
            var client = OpenXCalibur(out start, out stop);
            // Runs are counted per instrument: Run3 replaces Run1 on LC, so LC and GC give 2, and
            // stopping GC leaves 1.
            TheServer.Run("LC", "Run1", RunState.RunInProgress);
            TheServer.Run("GC", "Run2", RunState.RunInProgress);
            TheServer.Run("LC", "Run3", RunState.RunInProgress);
            Assert.Equal(2, client.NumberOfRuns());
            TheServer.Run("GC", "Run2", RunState.RunStopped);
            Assert.Equal(1, client.NumberOfRuns());

            // Closing unregisters the monitor, and the same client can open a new session that
            // registers again.
            Assert.Equal(1, client.CloseClient());
            Assert.Empty(TheServer.Monitors);
            Assert.Equal(1, client.OpenClient("again" + Guid.NewGuid(), "again" + Guid.NewGuid()));
            Assert.Single(TheServer.Monitors);
            Assert.Equal(1, client.CloseClient());
            client.CleanupClient();
        }

        [Fact]
        public void StatusFormShowsWhatTheClientReports()
        {
            var client = new OMNICRemoteSeriesClient();
            client.ShowForm(1);
            client.SetActiveClient(ClientTypes.XCalibur);
            client.Status2("Session open");
            client.SendStartEvent();

            // ShowForm(1) opened the status form, taken here as the last open form. Its labels
            // show the active client and the Status2 text, and the list's first item records the
            // start signal.
            Form form = Application.OpenForms.Cast<Form>().Last();
            Assert.True(form.Visible);
            var labels = form.Controls.OfType<Label>().Select(label => label.Text).ToArray();
            Assert.Contains("Active client: XCalibur", labels);
            Assert.Contains("Session open", labels);
            Assert.StartsWith("Start signal at", (string)form.Controls.OfType<ListBox>().Single().Items[0]);

            // Closing hides the form, which ShowForm(1) then shows again and ShowForm(0) hides.
            form.Close();
            Assert.False(form.Visible);
            client.ShowForm(1);
            Assert.True(form.Visible);
            client.ShowForm(0);
            Assert.False(form.Visible);
        }
    }
}
