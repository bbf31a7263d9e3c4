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

        public ClientTypes SearchForClients()
        {
            return GetXCalibur().SearchForClient() ? ClientTypes.XCalibur : ClientTypes.None;
        }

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

        public ClientTypes GetActiveClient()
        {
            return m_ActiveClientType;
        }

        public int InitializeClient()
        {
            return ToInt(m_ActiveClient != null && m_ActiveClient.InitializeClient());
        }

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

        public void CleanupClient()
        {
            if (m_ActiveClient != null)
            {
                m_ActiveClient.CleanupClient();
            }

            CloseEvents();
        }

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

        public int RunTitle(out string Title)
        {
            Title = string.Empty;
            return ToInt(m_ActiveClient != null && m_ActiveClient.RunTitle(out Title));
        }

        public int NumberOfRuns()
        {
            return m_ActiveClient == null ? 0 : m_ActiveClient.NumberOfRuns();
        }

        #endregion

        #region ' IClientStatus '

        public void Status1(string StatusText)
        {
            m_Form.SetStatus1(StatusText);
        }

        public void Status2(string StatusText)
        {
            m_Form.SetStatus2(StatusText);
        }

        public void ListBoxText(string StatusText)
        {
            m_Form.AddLine(StatusText);
        }

        public void SendStartEvent()
        {
            if (m_StartEvent != null)
            {
                m_StartEvent.Set();
            }

            ListBoxText("Start signal at " + DateTime.Now);
        }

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
