/*
 * Collects the settings for a period report: a begin and end date, an output folder and a sampling
 * interval in minutes. On load it fills the controls with defaults taken from the previous month
 * and the saved application settings. The two date handlers keep begin no later than end by moving
 * the other picker. The public properties in the designer part go through DoNecessaryInvoke, so
 * code on another thread can read and set the controls.
 */
using System;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    public partial class ReportPanelPeriod : UserControl
    {
        public ReportPanelPeriod()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the callback on the control's UI thread, blocking the caller until it finishes, or
        /// runs it directly when the caller is already on that thread.
        /// </summary>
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

        private void ReportPanelPeriod_Load(object sender, EventArgs e)
        {
            // Begin is day 1 of the month before today, and end is one month later minus a day,
            // which is the last day of that month. In January, AddMonths(-1) gives December of the
            // year before.
            dateTimePickerPeriodBegin.Value = new DateTime(DateTime.Today.AddMonths(-1).Year, DateTime.Today.AddMonths(-1).Month, 1);
            dateTimePickerPeriodEnd.Value = dateTimePickerPeriodBegin.Value.AddMonths(1).AddDays(-1);
            // An empty saved path falls back to the user's Personal (documents) folder.
            if("" == Properties.Settings.Default.ReportOutPath)
            {
                textBoxOutputFolder.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            } else {
                textBoxOutputFolder.Text = Properties.Settings.Default.ReportOutPath;
            }
            // Uses the property setter, so a negative saved value shows the automatic entry, and
            // the TextChanged handler then hides the units label.
            SamplingInterval = Properties.Settings.Default.ReportSamplingMin;
        }

        private void dateTimePickerPeriodBegin_ValueChanged(object sender, EventArgs e)
        {
            // Setting the end picker raises its own handler, but the values are then equal, so the
            // two handlers do not call each other again.
            if (dateTimePickerPeriodBegin.Value > dateTimePickerPeriodEnd.Value)
            {
                dateTimePickerPeriodEnd.Value = dateTimePickerPeriodBegin.Value;
            }
        }

        private void dateTimePickerPeriodEnd_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerPeriodBegin.Value > dateTimePickerPeriodEnd.Value)
            {
                dateTimePickerPeriodBegin.Value = dateTimePickerPeriodEnd.Value;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current text, and only OK writes the chosen path back.
            folderBrowserDialog.SelectedPath = textBoxOutputFolder.Text;
            if (DialogResult.OK == folderBrowserDialog.ShowDialog())
            {
                textBoxOutputFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void comboBoxSampling_TextChanged(object sender, EventArgs e)
        {
            // The minutes unit is hidden only when the text exactly equals the automatic entry.
            // Any other text, including text that is not a number, shows it.
            if("(自動)" == comboBoxSampling.Text)
            {
                labelIntervalUnits.Visible = false;
            }
            else
            {
                labelIntervalUnits.Visible = true;
            }
        }
    }
}
