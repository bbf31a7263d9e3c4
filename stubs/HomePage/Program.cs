// Stand-in for the data system's HomePage process, which can't be had here: it serves the
// acquisition server over .NET Remoting where AcquisitionService.GetServer looks for it, and turns
// typed commands into the server's callbacks.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using BrimerelFisher.Foundation.Acquisition;

namespace HomePageStandIn
{
    public static class Program
    {
        private const string InstrumentName = "LC";
        private const string Usage = "usage: start SEQUENCE RAWFILE | stop | device NAME Ready|Error|Detached";

        public static void Main()
        {
            var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            var channel = new TcpChannel(new Hashtable { { "name", "HomePage" }, { "port", AcquisitionService.Port } }, null, provider);
            ChannelServices.RegisterChannel(channel, false);
            var server = new AcquisitionServer();
            RemotingServices.Marshal(server, AcquisitionService.ObjectUri, typeof(IAcquisition));
            Console.WriteLine("HomePage stand-in serving tcp://localhost:{0}/{1}", AcquisitionService.Port, AcquisitionService.ObjectUri);
            Console.WriteLine(Usage);

            RunInfo run = null;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                DeviceStatus status;
                if (words.Length == 3 && words[0] == "start")
                {
                    var sample = new AcquisitionSample { RawFileName = words[2] };
                    var sequence = new AcquisitionSequence(words[1], sample, new AcquisitionParameters());
                    server.Keep(sequence);
                    run = new RunInfo(sequence.Id, sample.Id);
                    server.Send("SequenceListChanged", monitor => monitor.SequenceListChanged(InstrumentName));
                    server.Send("RunStateChanged RunInProgress (" + words[1] + ", " + sample.RawFileName + ")", monitor => monitor.RunStateChanged(InstrumentName, new RunStateInfo(RunState.RunInProgress, "Running", run.SequenceId, run.SampleId)));
                    server.Send("RunEventNotify SampleStarted", monitor => monitor.RunEventNotify(InstrumentName, new RunEventInfo(RunEvent.SampleStarted, false, run.SequenceId, run.SampleId, null)));
                }
                else if (words.Length == 1 && words[0] == "stop" && run != null)
                {
                    RunInfo stopped = run;
                    run = null;
                    server.Send("RunStateChanged RunStopped", monitor => monitor.RunStateChanged(InstrumentName, new RunStateInfo(RunState.RunStopped, "Stopped", stopped.SequenceId, stopped.SampleId)));
                    server.Send("RunEventNotify SampleCompleted", monitor => monitor.RunEventNotify(InstrumentName, new RunEventInfo(RunEvent.SampleCompleted, false, stopped.SequenceId, stopped.SampleId, null)));
                }
                else if (words.Length == 3 && words[0] == "device" && Enum.TryParse(words[2], out status) && Enum.IsDefined(typeof(DeviceStatus), status))
                {
                    RunInfo during = run ?? new RunInfo();
                    var message = VIExtensionDeviceStatus.Create(PeerType.LcDevice, words[1], status);
                    server.Send("DeviceStatusChanged " + status, monitor => monitor.DeviceStatusChanged(InstrumentName, new DeviceStatusInfo(status)));
                    server.Send("DeviceEventRaised " + words[1] + " " + status, monitor => monitor.DeviceEventRaised(InstrumentName, new DeviceEventInfo(message, run != null, during.SequenceId, during.SampleId)));
                }
                else if (words.Length > 0)
                {
                    Console.WriteLine(words[0] == "stop" ? "no run in progress" : Usage);
                }
            }
        }
    }
}
