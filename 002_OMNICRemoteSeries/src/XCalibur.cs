using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BrimerelFisher.Foundation.Acquisition;

//  =============================================================================
/// <summary>
/// XCalibur class defines the XCalibur client. It provides the
/// interface to  X-Calibur software.  
/// It implements IRemoteClient interface.
/// </summary>
namespace OMNICRemoteSeries
{
    /// <summary>
    /// Client for the data system: it finds the HomePage process, connects a monitor to the
    /// acquisition service and turns run-state changes into start and stop calls on the host.
    /// </summary>
    public class XCalibur : IRemoteClient
    {
        #region ' Private Data Members '
        /// ' Member variable to hold the host handle'
        private IClientStatus m_Host = null;

        /// ' Member variable to hold the current Title '
        private string m_Title = "";

        /// ' Member variable to hold the instruments that reported RunInProgress and not yet RunStopped '
        private readonly HashSet<string> m_RunningInstruments = new HashSet<string>();

        /// <summary>
        /// Member variable to hold the CoreLab.Acquisition service
        /// </summary>
        private BrimerelFisher.Foundation.Acquisition.IAcquisition m_acqService = null;
        /// <summary>
        /// Member variable to hold the CoreLab.Acquisition monitor
        /// </summary>
        private readonly AcquisitionMonitor m_acqMonitor = new AcquisitionMonitor();

        /// <summary>
        /// Member variable indicating whether xcalibur remote client is disposed 
        /// </summary>
        private bool m_disposed = true;

        /// <summary>
        /// Member variable to hold the local host name
        /// </summary>
        private const string m_LocalHost = "localhost";

        /// <summary>
        /// Member variable to hold the log file path 
        /// </summary>
        private const string m_LogFilePath = @"C:\My Documents\OMNIC\Listener.TXT";
        #endregion
        #region ' IRemoteClient Interface methods '
        

        /// ------------------------------------------------------------
        /// ' ' <summary>
        /// 'Search the XCalibur instance of the application
        /// ' </summary>
        /// ' <returns>true	X-Calibur is running. </returns>
        /// ' <returns>false  X-Calibur is not running.</returns>
        public bool SearchForClient()
        {
            bool bRet = false;
            // Only processes named HomePage are checked; a process whose MainModule can't be
            // read, such as one owned by another user or of other bitness, is skipped.
            Process[] xcalibur = Process.GetProcessesByName("HomePage");

            foreach (Process xcalproc in xcalibur)
            {
                // The module name is checked as well as the process name, and the first match ends
                // the search, so several instances still give true.
                try
                {
                    if (xcalproc.MainModule != null && xcalproc.MainModule.ModuleName != null)
                    {
                        if (xcalproc.MainModule.ModuleName.Equals("HomePage.exe"))
                        {
                            bRet = true;
                            break;
                        }
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
            }
            return bRet;
        } // end of  SearchForClient()


        /// ------------------------------------------------------------
        /// ' ' <summary>
        /// ' Initialize the X-Calibur client 
        /// ' </summary>
        /// ' <returns>true  X-Calibur is initialized.</returns>
        public bool InitializeClient()
        {
            return true;
        }

        /// ------------------------------------------------------------
        /// ' ' <summary>
        /// ' Open the X-Calibur client
        /// ' </summary>
        /// ' <returns>true				X-Calibur has been opened.</returns>
        /// ' <returns> false		  Unable to open the client .</returns>
        /// ' <para > Open the X-Calibur session by connecting to the acquisition service.
        /// ' </para>							
        public bool OpenClient()
        {
            bool bRes = false;
            
            // Connecting also sets the monitor up and hooks the events, so a false result leaves
            // no handlers attached.
            if (ConnectToAcquisitionService())
            {
                bRes = true;
            }
            return bRes;
        }


        /// -----------------------------------------------------------------
        /// ' ' <summary>
        /// ' 'Provide the host handle for using in call backs
        /// ' </summary>	
        /// ' <para>Host window handle is used for callbacks.</para>
        /// ' <param name="Host">Host reference		</param>
        public void SetHost(IClientStatus Host)
        {
            m_Host = Host;
        }


        /// <-----------------------------------------------------------------
        /// ' ' <summary>
        /// ' 'Check the availability of a remote client, prior 
        /// ' 'to sending command to the client 
        /// <- </summary>
        /// ---------------------------------------
        public void CheckStatus()
        {
           // note: not necessary for xcalibur
        }
        /// ------------------------------------------
        /// ' ' <summary>
        /// ' Get the current Title
        /// ' </summary>
        /// ' <para>The method is used to get the current Title(data filename) 
        /// ' that is being acquired with the remote client. 
        /// '</para>
        /// ' <returns>true		 Title is obtained.</returns>
        /// ' <param name="Title">Title is returned 
        /// ' via this output parameter(data filename) that is being acquired for.
        /// ' Dimension this parameter as a string: Title As String.
        /// ' </param>

        /// ----------------------------------------
        public bool RunTitle(out string Title)
        {
            // The raw file name of the sample whose run went in progress last; the call always
            // reports success.
            Title = m_Title;
            return true;
        }
        /// -----------------------------------------
        /// ' ' <summary>
        /// ' Get the current number of active acquisitions.
        /// ' </summary>
        /// ' <returns>int			Number of active acquisitions</returns>

        public int NumberOfRuns()
        {
            // Counts the instruments with a run in progress.
            lock (this)
            {
                return m_RunningInstruments.Count;
            }
        }

        /// ---------------------------
        /// <summary>
        /// CloseClient method is used for the session termination of OMNIC Client. 
        /// <returns></returns>
        /// ---------------------------------
        public bool CloseClient()
        {
            // Events are unhooked before the dispose flag is set, so no callback can reach the
            // host after close.
            UnHookEvents();
            // Disconnects the monitor from the service, so a later open connects it again.
            DisposeIt(true);
            return true;
        }

        /// ---------------------------
        /// <summary>
        /// CleanupClient method is used 
        /// resources being used by the X-Calibur client. 
        /// <returns></returns>
        public bool CleanupClient()
        {
            return true;
        }


        /// <summary>
        /// Connect to acquisition service so as to use its interface
        /// </summary>
        /// <returns></returns>
        private bool ConnectToAcquisitionService()
        {
            bool bConnected = false;
            // The service is fetched only once and kept for later opens; a failure leaves it null
            // and the open returns false.
            if (null == m_acqService)
            {
                try
                {
                    m_acqService = AcquisitionService.GetServer();
                }
                catch (Exception e)
                {
                    Console.WriteLine("ConnectToAcquisitionService error: " + e.Message);
                }
            }
            if (m_acqService != null)
            {
                // A monitor that is already connected is not connected again and no events are
                // hooked twice, but a second open then returns false.
                if (!m_acqMonitor.IsConnected)
                {
                    m_acqMonitor.Connect(m_acqService, true);
                    // The flag is cleared only after a successful connect, which lets the dispose
                    // and disconnect paths act.
                    m_disposed = false;
                    HookUpEvents();
                    bConnected = true;
                }
            }
            return bConnected;
        }



        /// <summary>
        /// Dispose unused resources
        /// </summary>
        /// <param name="disposing"></param>
        private void DisposeIt(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Only the disposing path disconnects; both paths mark the client as disposed,
                    // so a second call does nothing.
                    DisconnectFromAcquisitionService();
                }
                m_disposed = true;
            }
        }
        /// <summary>
        /// disconnect from acquisition service
        /// </summary>
        private void DisconnectFromAcquisitionService()
        {
            try
            {
                // Disconnecting is skipped once the client is marked disposed, so it must run
                // before the flag is set.
                if (!m_disposed)
                {
                    if (m_acqMonitor != null)
                    {
                        m_acqMonitor.Disconnect();
                        Console.WriteLine("m_acqMonitor.Disconnect call at " + DateTime.Now);
                    }
                    // The service connection for localhost is dropped after the monitor, and any
                    // failure is only written to the console.
                    AcquisitionService.Disconnect(m_LocalHost);
                    Console.WriteLine("AcquisitionService.Disconnect call at " + DateTime.Now);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("DisconnectFromAcquisitionService error: " + e.Message);
            }

        }

        #region ' Acquisition event Handlers '

        /// <summary>
        /// Hook up events so that we can receive call back from X-Calibur
        /// </summary>
        private void HookUpEvents()
        {
            if (null != m_acqMonitor)
            {
                try
                {
                    // Each handler added here must be removed in UnHookEvents with the same
                    // method, or the monitor keeps calling this object.
                    m_acqMonitor.Resumed += Resumed;
                    m_acqMonitor.Paused += Paused;
                    m_acqMonitor.ConfigurationChanged += ConfigurationChanged;
                    m_acqMonitor.RunStateChanged += RunStateChanged;
                    m_acqMonitor.SequenceListChanged += SequenceListChanged;
                    m_acqMonitor.RunEventNotify += RunEventNotify;
                    m_acqMonitor.ServiceStateChanged += ServiceStateChanged;
                    m_acqMonitor.SequenceChanged += SequenceChanged;
                    m_acqMonitor.DeviceEventRaised += _acqMonitor_DeviceEventRaised;
                    m_acqMonitor.DeviceStatusChanged += _acqMonitor_DeviceStatusChanged;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// UnHook up events from X-Calibur
        /// </summary>
        private void UnHookEvents()
        {
            if (null != m_acqMonitor)
            {
                try
                {
                    m_acqMonitor.Resumed -= Resumed;
                    m_acqMonitor.Paused -= Paused;
                    m_acqMonitor.ConfigurationChanged -= ConfigurationChanged;
                    m_acqMonitor.RunStateChanged -= RunStateChanged;
                    m_acqMonitor.SequenceListChanged -= SequenceListChanged;
                    m_acqMonitor.RunEventNotify -= RunEventNotify;
                    m_acqMonitor.ServiceStateChanged -= ServiceStateChanged;
                    m_acqMonitor.SequenceChanged -= SequenceChanged;
                    m_acqMonitor.DeviceEventRaised -= _acqMonitor_DeviceEventRaised;
                    m_acqMonitor.DeviceStatusChanged -= _acqMonitor_DeviceStatusChanged;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        private void Resumed(Object sender, InstrumentEventArgs e)
        {
            Console.WriteLine("Resumed");

        }
        private void Paused(Object sender, InstrumentEventArgs e)
        {
            Console.WriteLine("Paused");
        }
        private void ConfigurationChanged(Object sender, EventArgs e)
        {
            Console.WriteLine("ConfigurationChanged");
        }

        private void RunStateChanged(Object sender, RunStateEventArgs e)
        {
            // Start and stop notices are serialized on this instance so the host sees them in the
            // order the monitor raised them.
            lock (this)
            {
                // Only the in-progress and stopped states reach the host; every other run state is
                // ignored.
                if (e.RunState.RunState == RunState.RunInProgress)
                {
                    m_RunningInstruments.Add(e.InstrumentName);
                    AcquisitionSequence seq = m_acqService.GetSequence(e.InstrumentName, e.RunState.SequenceId);
                    AcquisitionSample sample = (null != seq) ? seq.AcquisitionSamples[e.RunState.SampleId] : null;
                    if (null != sample)
                    {
                        m_Title = sample.RawFileName;
                    }
                    if (m_Host != null)
                    {
                        m_Host.SendStartEvent();
                    }
                }
                if (e.RunState.RunState == RunState.RunStopped)
                {
                    m_RunningInstruments.Remove(e.InstrumentName);
                    if (m_Host != null)
                    {
                        m_Host.SendStopEvent();
                    }
                }
            }
        }
        private void SequenceListChanged(Object sender, InstrumentEventArgs e)
        {
            Console.WriteLine("SequenceListChanged");
        }
        private void RunEventNotify(Object sender, RunEventEventArgs e)
        {
            lock (this)
            {
                Log("RunEventNotify: " + e.RunEvent.RunEvent);
                Console.WriteLine("RunEventNotify: " + e.RunEvent.RunEvent);

                // This uses the service field without a null check; it is set before HookUpEvents,
                // so events arrive only after a successful connect.
                AcquisitionSequence seq = m_acqService.GetSequence(e.InstrumentName, e.RunEvent.SequenceId);
                if (null != seq)
                {
                    Console.WriteLine("      " + seq.Name);
                }
            }
        }
        private void ServiceStateChanged(Object sender, EventArgs e)
        {
            Console.WriteLine("ServiceStateChanged");
        }
        private void SequenceChanged(Object sender, EventArgs e)
        {
            Console.WriteLine("SequenceChanged");
        }
        private void _acqMonitor_DeviceEventRaised(Object sender, DeviceEventArgs e)
        {
            Console.WriteLine("DeviceEventRaised " + e.InstrumentName);
            Console.WriteLine("      " + e.DeviceEvent.IsDuringRun.ToString());
            Console.WriteLine("      " + e.DeviceEvent.MessageBody);
            Console.WriteLine("      " + e.DeviceEvent.MessageType.ToString());
            Console.WriteLine("      " + e.DeviceEvent.OriginatorType.ToString());
            Console.WriteLine("      " + e.DeviceEvent.TimeStamp.ToString());

            AcquisitionSequence seq = m_acqService.GetSequence(e.InstrumentName, e.DeviceEvent.SequenceId);
            if (null != seq)
            {
                Console.WriteLine("      " + seq.Name);
            }

        }
        private void _acqMonitor_DeviceStatusChanged(Object sender, DeviceStatusEventArgs e)
        {
            Console.WriteLine("DeviceStatusChanged " + e.InstrumentName + "  " + e.DeviceStatus.Status.ToString());
            if (e.DeviceStatus.IsDetached)
            {
                Console.WriteLine("Detached");
            }
            if (e.DeviceStatus.IsError)
            {
                Console.WriteLine("Error");
            }
        }


        #endregion

        /// ---------------------------
        /// <summary>
        /// Log method is used to log messages to OMNIC Listener log file. 
        /// <param name="messageString">message string</param>
        /// ---------------------------
        private void Log(String messageString)
        {
            // Empty messages are dropped rather than written as blank timestamped lines.
            if ((string.IsNullOrEmpty(m_LogFilePath)) || (string.IsNullOrEmpty(messageString)))
            {
                //In case no file path or message is given in arguments 
                return; //Just return
            }

            //Verify if file's directory exist. If not create
            var parentDirectoryPath = Path.GetDirectoryName(m_LogFilePath);
            if (!Directory.Exists(parentDirectoryPath))
            {
                // The log directory is created on first use so the append below does not fail on a
                // new machine.
                Directory.CreateDirectory(parentDirectoryPath);
            }

            //Log message as stream
            StreamWriter sw = new StreamWriter(m_LogFilePath, true);
            // Each call opens the file in append mode, writes one line such as "[2024-01-02
            // 03:04:05.0600] RunEventNotify: ..." and closes it.
            sw.WriteLine(string.Format("[{0}] {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), messageString));
            sw.Flush();
            sw.Close();

        }
        #endregion
    }
}
