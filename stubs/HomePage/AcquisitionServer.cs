// Stand-in for the data system's acquisition server, which commands the instruments and can't be
// had here: it keeps the monitors that register and the sequences it runs, and calls the monitors
// back when Program's typed commands say so.
using System;
using System.Collections.Generic;
using BrimerelFisher.Foundation.Acquisition;

namespace HomePageStandIn
{
    public class AcquisitionServer : MarshalByRefObject, IAcquisition
    {
        private readonly List<IMonitor> m_monitors = new List<IMonitor>();
        private readonly Dictionary<Guid, AcquisitionSequence> m_sequences = new Dictionary<Guid, AcquisitionSequence>();

        public void RegisterMonitor(IMonitor monitor)
        {
            lock (m_monitors)
            {
                m_monitors.Add(monitor);
                Console.WriteLine("monitor registered ({0} now)", m_monitors.Count);
            }
        }

        public void UnregisterMonitor(IMonitor monitor)
        {
            lock (m_monitors)
            {
                // By reference: Equals on a monitor's proxy would be a call into the monitor's process.
                m_monitors.RemoveAll(registered => ReferenceEquals(registered, monitor));
                Console.WriteLine("monitor unregistered ({0} now)", m_monitors.Count);
            }
        }

        public AcquisitionSequence GetSequence(string instrumentName, Guid sequenceId)
        {
            lock (m_sequences)
            {
                AcquisitionSequence sequence;
                return m_sequences.TryGetValue(sequenceId, out sequence) ? sequence : null;
            }
        }

        public void Keep(AcquisitionSequence sequence)
        {
            lock (m_sequences)
            {
                m_sequences[sequence.Id] = sequence;
            }
        }

        /// <summary>
        /// Makes one callback on every registered monitor; a monitor whose callback throws is dropped.
        /// </summary>
        public void Send(string description, Action<IMonitor> callback)
        {
            IMonitor[] monitors;
            lock (m_monitors)
            {
                monitors = m_monitors.ToArray();
            }

            foreach (IMonitor monitor in monitors)
            {
                try
                {
                    callback(monitor);
                }
                catch (Exception e)
                {
                    Console.WriteLine("monitor dropped: " + e.Message);
                    UnregisterMonitor(monitor);
                }
            }

            Console.WriteLine("sent {0} to {1} monitor(s)", description, monitors.Length);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
