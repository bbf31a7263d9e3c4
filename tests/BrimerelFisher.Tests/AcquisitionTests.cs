/*
 * Checks the acquisition layer without a running service: AcquisitionSequence and its sample
 * collection built from data samples, AcquisitionMonitor turning IMonitor callbacks into .NET
 * events, extension message XML, and the registration XML, compression and user identity helpers.
 * The monitor tests take the IMonitor that Connect registered on a small in-test IAcquisition and
 * call it directly. Every event is therefore raised on the test thread, except device events,
 * which the monitor hands to other threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using BrimerelFisher.Foundation.Acquisition;
using BrimerelFisher.Foundation.Data;
using Xunit;

namespace BrimerelFisher.Tests
{
    public class AcquisitionSequenceTests
    {
        /// <summary>
        /// Index 0 has a raw file name and so needs acquisition. Index 1 is built from a method
        /// file and flagged as shut-down, which the tests expect to need a run but no acquisition.
        /// </summary>
        private static Sequence MakeSequence()
        {
            var samples = new SampleCollection { new Sample { RawFileName = "Run1" }, new Sample("method.meth") };
            samples[1].IsShutDownMethod = true;
            return new Sequence("Seq", samples);
        }

        [Fact]
        public void AcquisitionSequenceIsMadeFromDataSamples()
        {
            var sequence = MakeSequence();
            var parameters = new AcquisitionParameters { PreAcquisitionProgram = new Program("prepare.exe", true) };
            // The acquisition samples keep the data samples' Ids, which is what lets the lookups
            // below index by sequence.Samples[i].Id.
            var acquisition = new AcquisitionSequence(sequence.Name, new AcquisitionSampleCollection(sequence.Samples), parameters, BracketType.Overlapped);

            AcquisitionSample run = acquisition.AcquisitionSamples[sequence.Samples[0].Id];
            Assert.Equal("Run1", run.RawFileName);
            Assert.True(run.RequiresAcquisition && run.RequiresRun);
            Assert.Equal(SampleStatus.Pending, run.Status);
            Assert.Equal(1, acquisition.AcquisitionSamples.IndexOf(sequence.Samples[1].Id));
            Assert.True(acquisition.HasPreAcquisitionProgram);
            Assert.False(acquisition.HasPostAcquisitionProgram);
            Assert.False(acquisition.HasError);

            // An error on one sample is enough for the whole sequence to report HasError.
            run.AppendError("vial missing");
            Assert.True(acquisition.HasError);
            Assert.Equal(new[] { "vial missing" }, run.GetErrors());

            // Clone keeps the sequence Id but owns new sample objects, so an error appended to a
            // cloned sample leaves the original untouched.
            var clone = (AcquisitionSequence)acquisition.Clone();
            Assert.Equal(acquisition.Id, clone.Id);
            Assert.NotSame(run, clone.AcquisitionSamples[0]);
            clone.AcquisitionSamples[1].AppendError("tray jammed");
            Assert.False(acquisition.AcquisitionSamples[1].HasError);
        }

        [Fact]
        public void SampleRequiresARunForARawFileOrAStartUpOrShutDownMethod()
        {
            var samples = new AcquisitionSampleCollection(MakeSequence().Samples);
            Assert.False(samples[1].RequiresAcquisition);
            Assert.True(samples[1].RequiresRun);
            // A method sample flagged neither start-up nor shut-down needs no run.
            Assert.False(new AcquisitionSample("method.meth").RequiresRun);
            // Status refuses a value cast from outside the declared SampleStatus members.
            Assert.Throws<ArgumentOutOfRangeException>(() => samples[0].Status = (SampleStatus)4);
        }

        [Fact]
        public void CollectionRejectsARepeatedId()
        {
            var sample = new Sample();
            // A clone keeps its source's Id, so the constructor's duplicate check throws with the
            // message below. Add and Insert apply the same check after construction.
            var error = Assert.Throws<ArgumentException>(() => new AcquisitionSampleCollection(new[] { sample, (Sample)sample.Clone() }));
            Assert.Equal("Sample already present within the sequence.", error.Message);

            var samples = new AcquisitionSampleCollection(new[] { sample });
            Assert.Throws<ArgumentException>(() => samples.Add(new AcquisitionSample(sample)));
            Assert.Throws<ArgumentException>(() => samples.Insert(0, new AcquisitionSample(sample)));
        }

        [Fact]
        public void ProgramCountsOnlyWithACommandLine()
        {
            // A Program without a command line counts as absent, just like a null one, so neither
            // Has flag is set.
            var parameters = new AcquisitionParameters { PreAcquisitionProgram = new Program(), PostAcquisitionProgram = null };
            var sequence = new AcquisitionSequence("Seq", parameters);
            Assert.False(sequence.HasPreAcquisitionProgram || sequence.HasPostAcquisitionProgram);
            Assert.Throws<ArgumentNullException>(() => parameters.PreAcquisitionProgram.CommandLine = null);
            Assert.Throws<ArgumentNullException>(() => new AcquisitionSequence("Seq", null));
        }
    }

    public class AcquisitionMonitorTests
    {
        /// <summary>
        /// Records registered monitors so tests can call their IMonitor methods as the service
        /// would. Refuse makes registration throw, to reach Connect's failure paths.
        /// </summary>
        private class Server : IAcquisition
        {
            public readonly List<IMonitor> Monitors = new List<IMonitor>();
            public bool Refuse;

            public void RegisterMonitor(IMonitor monitor)
            {
                if (Refuse)
                {
                    throw new InvalidOperationException("refused");
                }

                Monitors.Add(monitor);
            }

            public void UnregisterMonitor(IMonitor monitor)
            {
                Monitors.Remove(monitor);
            }

            public AcquisitionSequence GetSequence(string instrumentName, Guid sequenceId)
            {
                return null;
            }
        }

        /// <summary>
        /// Claims every call needs marshaling and runs each BeginInvoke delegate at once on the
        /// calling thread, recording it. A test can then see that the monitor chose BeginInvoke and
        /// still observe the handler synchronously.
        /// </summary>
        private class OtherThread : ISynchronizeInvoke
        {
            public readonly List<Delegate> Invoked = new List<Delegate>();

            public bool InvokeRequired
            {
                get { return true; }
            }

            public IAsyncResult BeginInvoke(Delegate method, object[] args)
            {
                Invoked.Add(method);
                method.DynamicInvoke(args);
                return null;
            }

            public object EndInvoke(IAsyncResult result)
            {
                return null;
            }

            public object Invoke(Delegate method, object[] args)
            {
                return method.DynamicInvoke(args);
            }
        }

        [Fact]
        public void MonitorRaisesEachServerCallbackAsAnEvent()
        {
            var server = new Server();
            var monitor = new AcquisitionMonitor();
            var raised = new List<string>();
            monitor.ConfigurationChanged += (s, e) => raised.Add("ConfigurationChanged");
            monitor.SequenceListChanged += (s, e) => raised.Add("SequenceListChanged " + e.InstrumentName);
            monitor.SequenceChanged += (s, e) => raised.Add("SequenceChanged " + e.InstrumentName);
            monitor.RunEventNotify += (s, e) => raised.Add("RunEventNotify " + e.RunEvent.RunEvent);
            monitor.RunStateChanged += (s, e) => raised.Add("RunStateChanged " + e.RunState.RunState);
            monitor.DeviceStatusChanged += (s, e) => raised.Add("DeviceStatusChanged " + e.DeviceStatus.IsError);
            monitor.Paused += (s, e) => raised.Add("Paused " + e.InstrumentName);
            monitor.Resumed += (s, e) => raised.Add("Resumed " + e.InstrumentName);
            monitor.ServiceStateChanged += (s, e) => raised.Add("ServiceStateChanged");

            // Connect registers the monitor's callback object on the server; true asks for a
            // refused registration to throw rather than return false.
            Assert.True(monitor.Connect(server, true));
            Assert.True(monitor.IsConnected);
            IMonitor callbacks = server.Monitors.Single();
            callbacks.ConfigurationChanged();
            callbacks.SequenceListChanged("LC");
            callbacks.SequenceChanged("LC", Guid.NewGuid());
            callbacks.RunEventNotify("LC", new RunEventInfo(RunEvent.SampleStarted, false, null));
            callbacks.RunStateChanged("LC", new RunStateInfo(RunState.RunInProgress, "Running"));
            callbacks.DeviceStatusChanged("LC", new DeviceStatusInfo(DeviceStatus.Error));
            callbacks.Paused("LC");
            callbacks.Resumed("LC");
            callbacks.ServiceStateChanged(default(ServiceStateEvent));

            // Order and payloads match the calls exactly because each event is raised before its
            // call returns, so no waiting is needed.
            Assert.Equal(new[] { "ConfigurationChanged", "SequenceListChanged LC", "SequenceChanged LC", "RunEventNotify SampleStarted", "RunStateChanged RunInProgress", "DeviceStatusChanged True", "Paused LC", "Resumed LC", "ServiceStateChanged" }, raised);

            // Disconnect unregisters the same callback object it registered.
            monitor.Disconnect();
            Assert.Empty(server.Monitors);
            Assert.False(monitor.IsConnected);
        }

        [Fact]
        public void SynchronizingObjectThatRequiresInvokeGetsBeginInvoke()
        {
            var server = new Server();
            var other = new OtherThread();
            // Passing a server to the constructor connects at once, which is why Monitors[0]
            // exists below.
            var monitor = new AcquisitionMonitor(server, true) { SynchronizingObject = other };
            var states = new List<RunState>();
            monitor.RunStateChanged += (s, e) => states.Add(e.RunState.RunState);

            server.Monitors[0].RunStateChanged("LC", new RunStateInfo(RunState.RunStopped, "Stopped"));

            // One event arrives, delivered through exactly one BeginInvoke because InvokeRequired
            // is true.
            Assert.Equal(RunState.RunStopped, Assert.Single(states));
            Assert.Single(other.Invoked);
        }

        [Fact]
        public void EachDeviceEventRunsOnItsOwnThreadAndARepeatedInstanceIsDropped()
        {
            var server = new Server();
            var monitor = new AcquisitionMonitor(server, true);
            var threads = new List<int>();
            // Starts at zero so each WaitOne blocks until a handler has run once more.
            var arrived = new Semaphore(0, 10);
            monitor.DeviceEventRaised += (s, e) =>
            {
                lock (threads)
                {
                    threads.Add(Thread.CurrentThread.ManagedThreadId);
                }

                arrived.Release();
            };
            var message = VIExtensionDeviceStatus.Create(PeerType.LcDevice, "Pump", DeviceStatus.Ready);
            // The same DeviceEventInfo instance is raised twice, then a new one with empty Guids
            // once; only the repeated instance is expected to be dropped.
            var first = new DeviceEventInfo(message, true, Guid.NewGuid(), Guid.NewGuid());

            server.Monitors[0].DeviceEventRaised("LC", first);
            server.Monitors[0].DeviceEventRaised("LC", first);
            server.Monitors[0].DeviceEventRaised("LC", new DeviceEventInfo(message, false, Guid.Empty, Guid.Empty));

            // Two handler runs are awaited, then 300 ms pass without a third, which shows the
            // repeat was dropped. Two distinct thread ids, neither of them the test thread's, show
            // that each event ran on its own thread.
            Assert.True(arrived.WaitOne(5000) && arrived.WaitOne(5000));
            Assert.False(arrived.WaitOne(300));
            Assert.Equal(2, threads.Distinct().Count());
            Assert.DoesNotContain(Thread.CurrentThread.ManagedThreadId, threads);
        }

        [Fact]
        public void RefusedRegistrationGivesFalseOrTheException()
        {
            var server = new Server { Refuse = true };
            var monitor = new AcquisitionMonitor();

            // With false, a refused registration returns false and leaves the monitor
            // disconnected. With true, the server's exception propagates. A null server returns
            // false even with true.
            Assert.False(monitor.Connect(server, false));
            Assert.False(monitor.IsConnected);
            Assert.Throws<InvalidOperationException>(() => monitor.Connect(server, true));
            Assert.False(monitor.Connect(null, true));
        }
    }

    public class ExtensionMessageTests
    {
        [Fact]
        public void MessageIsBuiltValidatedAndReadBack()
        {
            var time = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Local);
            var built = VIExtensionDeviceStatus.Create(time, PeerType.GcDevice, "Oven", DeviceStatus.Detached);

            // Parsing the text that Create produced must give back the time, originator, exchange
            // pattern and message type, and the status reader must recover the name and status.
            var message = new VIExtensionMessage(built.XmlMessage);

            Assert.Equal(time, message.DateTime);
            Assert.True(message.OriginatorType == PeerType.GcDevice);
            Assert.Equal(ExchangeType.Event, message.ExchangePattern);
            Assert.Equal(VIExtensionDeviceStatus.MessageType, message.MessageType);
            var status = VIExtensionDeviceStatus.Create(message);
            Assert.Equal("Oven", status.DeviceName);
            Assert.Equal(DeviceStatus.Detached, status.Status);
        }

        [Fact]
        public void MessageMadeUnderACultureWithAnotherTimeSeparatorReadsItsTimeBack()
        {
            // The current culture is swapped for one with a different time separator and restored
            // in finally. The time must survive culture formatting, and later tests keep the
            // original culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
                var time = new DateTime(2026, 12, 13, 18, 5, 11, DateTimeKind.Local);
                Assert.Equal(time, VIExtensionDeviceStatus.Create(time, PeerType.LcDevice, "Pump", DeviceStatus.Error).DateTime);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TextOutsideTheSchemaIsRejected()
        {
            // Assert.Throws matches the exact type, so each case must throw plain Exception: a
            // wrong root element, an unknown child, and XML that is not well formed.
            Assert.Equal("Invalid XML format", Assert.Throws<Exception>(() => new VIExtensionMessage("<Other />")).Message);
            Assert.Throws<Exception>(() => new VIExtensionMessage("<VIExtension><Unknown /></VIExtension>"));
            Assert.Throws<Exception>(() => new VIExtensionMessage("<VIExtension>"));
        }

        [Fact]
        public void DeviceStatusNeedsANameAndAStatusBody()
        {
            Assert.Equal("empty or null device name", Assert.Throws<Exception>(() => VIExtensionDeviceStatus.Create(PeerType.LcDevice, "", DeviceStatus.Ready)).Message);
            // A message whose body is some other element cannot be read as a device status.
            var other = new VIExtensionMessage(ExchangeType.Event, Guid.NewGuid(), "<Other />");
            Assert.Equal("VIExtensionMessage doesn't contain VIExtensionDeviceStatus", Assert.Throws<Exception>(() => VIExtensionDeviceStatus.Create(other)).Message);
        }

        [Fact]
        public void PeerTypeIsFoundByNameAndByGuid()
        {
            // Name lookup is case-sensitive. Guid lookup finds a member by its
            // StringRepresentation and gives null for unknown and empty Guids, although a PeerType
            // made from Guid.Empty equals OtherDevice.
            Assert.True(PeerType.GetPeerType("AcquisitionService") == PeerType.AcquisitionService);
            Assert.Null(PeerType.GetPeerType("lcdevice"));
            Assert.Equal("LcDevice", PeerType.GetPeerType(new Guid(PeerType.LcDevice.StringRepresentation)).FriendlyName);
            Assert.Null(PeerType.GetPeerType(Guid.NewGuid()));
            Assert.Null(PeerType.GetPeerType(Guid.Empty));
            Assert.True(new PeerType(Guid.Empty) == PeerType.OtherDevice);
            Assert.Equal(string.Empty, new PeerType().FriendlyName);
        }
    }

    public class MessageHelperTests
    {
        [Fact]
        public void RegistrationMessageIsWrittenAndReadBack()
        {
            // Passing false yields a body type of UNREGISTER. Serialising through DicRoot and back
            // must keep the header addresses, the topic text and version, and the empty-Guid body
            // Id.
            string xml = XmlSerializationHelper.ToXml(DicRoot.CreateRegistrationXml("LC.INSC.Q", false), typeof(DicRoot));
            Assert.Contains("<TMO_DEV_COMM_MSG", xml);

            var root = (DicRoot)XmlSerializationHelper.FromXml(xml, typeof(DicRoot));
            Assert.Equal("LC.INSC.Q", root.Header.From);
            Assert.Equal("BRIMEREL.LSMS.DEVVI.DISP.Q", root.Header.To);
            Assert.Equal("REGISTER", root.Header.Topic.Text);
            Assert.Equal("1.0", root.Header.Topic.Version);
            Assert.Equal(Guid.Empty.ToString(), root.Body.Id);
            Assert.Equal("UNREGISTER", root.Body.Type);
        }

        [Fact]
        public void CompressedTextComesBack()
        {
            // Fifty repeats make the text compressible, and its non-ASCII characters check that
            // the round trip keeps them.
            string text = string.Concat(Enumerable.Repeat("Température 25 °C; ", 50));
            string compressed = StringCompressor.Compress(text);
            Assert.True(compressed.Length < text.Length);
            Assert.Equal(text, StringCompressor.Decompress(compressed));
        }

        [Fact]
        public void UserIdNamesComparesImpersonatesAndClones()
        {
            var identity = WindowsIdentity.GetCurrent();
            var user = new UserId(identity);
            Assert.Equal(identity.Name, user.FullLogOnName);
            // DomainName is the part of the current Windows account name before the backslash.
            Assert.Equal(identity.Name.Split('\\')[0], user.DomainName);

            var clone = (UserId)user.Clone();
            // Clones are equal by ==, by Equals(object) and by hash code, and comparing with null
            // gives false.
            Assert.True(clone == user && clone.Equals((object)user) && clone.GetHashCode() == user.GetHashCode());
            Assert.False(user == null);

            // Impersonate returns true only when it starts impersonating and false when already
            // doing so. Undo may be repeated after impersonation has ended.
            Assert.True(user.Impersonate());
            Assert.False(user.Impersonate());
            Assert.True(user.IsImpersonating);
            user.Undo();
            user.Undo();
            Assert.False(user.IsImpersonating);
            Assert.Throws<ArgumentNullException>(() => new UserId(null));
        }
    }
}
