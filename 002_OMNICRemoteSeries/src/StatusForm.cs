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

        /// <summary>
        /// Builds the window with its two status lines and the message list.
        /// </summary>
        public StatusForm()
        {
            Text = "Remote Series";
            Controls.Add(m_ListBox);
            Controls.Add(m_Status2);
            Controls.Add(m_Status1);
        }

        /// <summary>
        /// Sets the first status line.
        /// </summary>
        public void SetStatus1(string text)
        {
            OnFormThread(() => m_Status1.Text = text);
        }

        /// <summary>
        /// Sets the second status line.
        /// </summary>
        public void SetStatus2(string text)
        {
            OnFormThread(() => m_Status2.Text = text);
        }

        /// <summary>
        /// Adds a line to the message list.
        /// </summary>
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
