using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace OMNICRemoteSeries
{
    /// <summary>
    /// The series wrapper that the host program loads as a COM object. It passes the host's calls
    /// to the active client, turning each bool into 1 (true) or 0 (false), and turns the client's
    /// start and stop calls into the named events the host waits on.
    /// </summary>
    [ComVisible(true)]
    [Guid("6F1B3C52-8E0D-4A7B-9C21-5D3E4F6A7B80")]
    [ClassInterface(ClassInterfaceType.None)]
    public class OMNICRemoteSeriesClient : IOMNICRemoteSeriesClient, IClientStatus
    {
        private readonly StatusForm m_Form = new StatusForm();
        private ClientTypes m_ActiveClientType = ClientTypes.None;
        private IRemoteClient m_ActiveClient = null;
        private XCalibur m_XCalibur = null;
        private EventWaitHandle m_StartEvent = null;
        private EventWaitHandle m_StopEvent = null;

        #region ' IOMNICRemoteSeriesClient '

        /// <summary>
        /// Returns XCalibur when its data system runs, otherwise None.
        /// </summary>
        public ClientTypes SearchForClients()
        {
            return GetXCalibur().SearchForClient() ? ClientTypes.XCalibur : ClientTypes.None;
        }

        /// <summary>
        /// Makes the given client the active one; 1 for XCalibur, otherwise 0.
        /// </summary>
        public int SetActiveClient(ClientTypes ClientType)
        {
            if (ClientType != ClientTypes.XCalibur)
            {
                return 0;
            }

            m_ActiveClient = GetXCalibur();
            m_ActiveClient.SetHost(this);
            m_ActiveClientType = ClientType;
            Status1("Active client: " + ClientType);
            return 1;
        }

        /// <summary>
        /// Returns the active client's type.
        /// </summary>
        public ClientTypes GetActiveClient()
        {
            return m_ActiveClientType;
        }

        /// <summary>
        /// Initializes the active client.
        /// </summary>
        public int InitializeClient()
        {
            return ToInt(m_ActiveClient != null && m_ActiveClient.InitializeClient());
        }

        /// <summary>
        /// Opens the start and stop events under the given names, then the active client's session.
        /// </summary>
        public int OpenClient(string StartEventName, string StopEventName)
        {
            if (m_ActiveClient == null)
            {
                return 0;
            }

            CloseEvents();
            m_StartEvent = new EventWaitHandle(false, EventResetMode.AutoReset, StartEventName);
            m_StopEvent = new EventWaitHandle(false, EventResetMode.AutoReset, StopEventName);

            bool opened = m_ActiveClient.OpenClient();
            Status2(opened ? "Session open" : "Session not opened");
            return ToInt(opened);
        }

        /// <summary>
        /// Closes the active client's session.
        /// </summary>
        public int CloseClient()
        {
            if (m_ActiveClient == null)
            {
                return 0;
            }

            bool closed = m_ActiveClient.CloseClient();
            Status2("Session closed");
            return ToInt(closed);
        }

        /// <summary>
        /// Cleans up the active client and closes the start and stop events.
        /// </summary>
        public void CleanupClient()
        {
            if (m_ActiveClient != null)
            {
                m_ActiveClient.CleanupClient();
            }

            CloseEvents();
        }

        /// <summary>
        /// Shows the status window when Show is not 0, otherwise hides it.
        /// </summary>
        public void ShowForm(int Show)
        {
            if (Show != 0)
            {
                m_Form.Show();
            }
            else
            {
                m_Form.Hide();
            }
        }

        /// <summary>
        /// Gets the data file name being acquired.
        /// </summary>
        public int RunTitle(out string Title)
        {
            Title = string.Empty;
            return ToInt(m_ActiveClient != null && m_ActiveClient.RunTitle(out Title));
        }

        /// <summary>
        /// Returns the number of active acquisitions.
        /// </summary>
        public int NumberOfRuns()
        {
            return m_ActiveClient == null ? 0 : m_ActiveClient.NumberOfRuns();
        }

        #endregion

        #region ' IClientStatus '

        /// <summary>
        /// Shows the text on the status window's first line.
        /// </summary>
        public void Status1(string StatusText)
        {
            m_Form.SetStatus1(StatusText);
        }

        /// <summary>
        /// Shows the text on the status window's second line.
        /// </summary>
        public void Status2(string StatusText)
        {
            m_Form.SetStatus2(StatusText);
        }

        /// <summary>
        /// Adds the text to the status window's list.
        /// </summary>
        public void ListBoxText(string StatusText)
        {
            m_Form.AddLine(StatusText);
        }

        /// <summary>
        /// Sets the start event and lists the signal.
        /// </summary>
        public void SendStartEvent()
        {
            if (m_StartEvent != null)
            {
                m_StartEvent.Set();
            }

            ListBoxText("Start signal at " + DateTime.Now);
        }

        /// <summary>
        /// Sets the stop event and lists the signal.
        /// </summary>
        public void SendStopEvent()
        {
            if (m_StopEvent != null)
            {
                m_StopEvent.Set();
            }

            ListBoxText("Stop signal at " + DateTime.Now);
        }

        #endregion

        private XCalibur GetXCalibur()
        {
            if (m_XCalibur == null)
            {
                m_XCalibur = new XCalibur();
            }

            return m_XCalibur;
        }

        private void CloseEvents()
        {
            if (m_StartEvent != null)
            {
                m_StartEvent.Close();
                m_StartEvent = null;
            }

            if (m_StopEvent != null)
            {
                m_StopEvent.Close();
                m_StopEvent = null;
            }
        }

        private static int ToInt(bool value)
        {
            return value ? 1 : 0;
        }
    }
}
