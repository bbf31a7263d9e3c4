// The Data and Acquisition libraries in use: a sequence of samples, the acquisition sequence made
// from it, and a device status message built and read back.
using System;
using BrimerelFisher.Foundation.Acquisition;
using BrimerelFisher.Foundation.Data;

namespace SequenceExample
{
    public static class Example
    {
        public static void Main()
        {
            var samples = new SampleCollection();
            samples.Add(new Sample { SampleName = "Blank", SampleType = SampleType.Blank, RawFileName = "Blank01" });
            samples.Add(new Sample { SampleName = "Standard", SampleType = SampleType.StdBracket, RawFileName = "Std01", Vial = "2" });
            var shutDown = new Sample("shutdown.meth") { SampleName = "Shut down" };
            shutDown.IsShutDownMethod = true;
            samples.Add(shutDown);
            // The last constructor argument is passed as null.
            var sequence = new Sequence("Example", samples, BracketType.Overlapped, null) { TrayName = "Tray A" };
            Console.WriteLine("Sequence '{0}', tray '{1}', bracket {2}, {3} samples", sequence.Name, sequence.TrayName, sequence.BracketType, sequence.Samples.Count);

            // Only the post-acquisition program is set, so PreAcquisitionProgram stays null, a
            // case the parameters allow for either program.
            var parameters = new AcquisitionParameters { PostAcquisitionProgram = new Program("report.exe", false) };
            // The sequence's name, samples and bracket type are carried into the acquisition
            // sequence, so the name printed below comes from "Example".
            var acquisition = new AcquisitionSequence(sequence.Name, new AcquisitionSampleCollection(sequence.Samples), parameters, sequence.BracketType);
            Console.WriteLine("Acquisition sequence '{0}': pre-program {1}, post-program {2}", acquisition.Name, acquisition.HasPreAcquisitionProgram, acquisition.HasPostAcquisitionProgram);
            foreach (AcquisitionSample sample in acquisition.AcquisitionSamples)
            {
                // The alignment items pad each value to a fixed width on the left, so "Blank"
                // fills {0,-10} with five trailing spaces.
                Console.WriteLine("  {0,-10} {1,-11} raw '{2}': RequiresRun {3}, RequiresAcquisition {4}", sample.SampleName, sample.SampleType, sample.RawFileName, sample.RequiresRun, sample.RequiresAcquisition);
            }

            // The status message is built from its parts and then parsed back from its XmlMessage
            // text through a new message, so what is printed has made a round trip through XML.
            VIExtensionMessage message = VIExtensionDeviceStatus.Create(PeerType.LcDevice, "Pump", DeviceStatus.Error);
            VIExtensionDeviceStatus status = VIExtensionDeviceStatus.Create(new VIExtensionMessage(message.XmlMessage));
            // Originator comes from the built message; device name and status come from the parsed
            // copy.
            Console.WriteLine("Device status message from {0}: {1} is {2}", message.OriginatorType.FriendlyName, status.DeviceName, status.Status);
        }
    }
}
