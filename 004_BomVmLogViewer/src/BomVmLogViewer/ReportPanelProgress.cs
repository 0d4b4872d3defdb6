/*
 * Shows a status label, a progress bar and a running log for report output. The designer
 * properties go through DoNecessaryInvoke so a worker thread can update them.
 */
using System;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    public partial class ReportPanelProgress : UserControl
    {
        public ReportPanelProgress()
        {
            InitializeComponent();
        }

        private void DoNecessaryInvoke(MethodInvoker progressCallback)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(progressCallback);
            }
            else
            {
                progressCallback();
            }
        }

        private void ReportPanelProgress_Load(object sender, EventArgs e)
        {
        }

        private void richTextBoxProgress_TextChanged(object sender, EventArgs e)
        {
            // Moves the caret to the end and scrolls, so the newest log text stays in view after
            // each change.
            richTextBoxProgress.SelectionStart = richTextBoxProgress.Text.Length;
            richTextBoxProgress.ScrollToCaret();
        }

    }
}
