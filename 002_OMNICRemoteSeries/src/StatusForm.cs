using System;
using System.Windows.Forms;

namespace OMNICRemoteSeries
{
    /// <summary>
    /// The series client's status window: two status lines and a list of messages. Its calls may
    /// come from the monitor's thread, so once the window has a handle they run on its own thread.
    /// </summary>
    public class StatusForm : Form
    {
        private readonly Label m_Status1 = new Label { Dock = DockStyle.Top };
        private readonly Label m_Status2 = new Label { Dock = DockStyle.Top };
        private readonly ListBox m_ListBox = new ListBox { Dock = DockStyle.Fill };

        public StatusForm()
        {
            Text = "Remote Series";
            Controls.Add(m_ListBox);
            Controls.Add(m_Status2);
            Controls.Add(m_Status1);
        }

        public void SetStatus1(string text)
        {
            OnFormThread(() => m_Status1.Text = text);
        }

        public void SetStatus2(string text)
        {
            OnFormThread(() => m_Status2.Text = text);
        }

        public void AddLine(string text)
        {
            OnFormThread(() => m_ListBox.Items.Add(text));
        }

        /// <summary>
        /// Hides the window when the user closes it, so that it can be shown again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }

            base.OnFormClosing(e);
        }

        private void OnFormThread(Action action)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
