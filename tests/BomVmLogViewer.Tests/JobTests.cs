/*
 * Drives each job of the viewer's main window through a Viewer, which runs FormMain on a UI thread
 * of its own. Handlers are invoked by reflection, and the test thread polls with Until until the
 * request worker's results reach the controls. Field and Register reach into the dialogs' private
 * controls, and Alt sets the keyboard state that the double-click handlers read. All tests share
 * the one seeded archive of the viewer collection, so a test that adds rows removes them again in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace BomVmLogViewer.Tests
{
    /// <summary>
    /// One test per job of the main window, on the test archive (host esx01, guests vm-guest01
    /// powered on and vm-guest02 powered off), through FormMain's own handlers.
    /// </summary>
    [Collection("viewer")]
    public class JobTests
    {
        /// <summary>
        /// A left-button event with a click count of 2, passed as the event args to the
        /// double-click handlers.
        /// </summary>
        private static readonly MouseEventArgs DoubleClick = new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0);

        /// <summary>
        /// Convert.ToString turns a null cell value into an empty string, so empty cells still
        /// compare as text.
        /// </summary>
        private static List<string> Column(DataGridView grid, int column) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();

        [Fact]
        public void TargetTreeShowsPowerStatesAndRefreshesByMenuAndTimer()
        {
            using (var v = new Viewer())
            {
                TreeView tree = v.Get<TreeView>("treeviewTarget");
                Assert.Equal("esx01", v.Ui(() => tree.Nodes[0].Text));
                // The image index follows the power state: vm-guest01, powered on, shows 1, and
                // vm-guest02, powered off, shows 3.
                Assert.Equal(new[] { "vm-guest01:1", "vm-guest02:3" }, v.Ui(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + n.ImageIndex).ToArray()));
                Assert.Equal(0, v.Ui(() => tree.Nodes[0].ImageIndex));
                try
                {
                    // A third guest, suspended, appears on the menu's refresh and goes on the timer's.
                    ArchiveFixture.Execute("bom6_archive", "INSERT INTO T_AM_Target VALUES ('BOMSRV', 'VMINST01', 'vm-guest03', 'vm-guest03');"
                        + " INSERT INTO T_AM_InventoryJournal SELECT SourceComputer, InstanceId, 'vm-guest03', CollectTime, PropertyName, '2' FROM T_AM_InventoryJournal WHERE TargetName = 'vm-guest01' AND PropertyName = 'runtime.powerState'");
                    // The refresh goes through the request worker, so the tree is polled rather
                    // than read right after the call.
                    v.Call("menuRenew_Click");
                    v.Until(() => tree.Nodes[0].Nodes.Count == 3);
                    // The copied power state '2' gives the suspended guest image index 2.
                    Assert.Equal(2, v.Ui(() => tree.Nodes[0].Nodes[2].ImageIndex));
                }
                finally
                {
                    // This runs even when an assertion fails, so the following tests in the
                    // collection still see exactly two guests.
                    ArchiveFixture.Execute("bom6_archive", "DELETE FROM T_AM_InventoryJournal WHERE TargetName = 'vm-guest03'; DELETE FROM T_AM_Target WHERE TargetName = 'vm-guest03'");
                }
                // The timer's tick refreshes the tree the same way the menu does, and the removed
                // guest disappears again.
                v.Call("timerRenew_Tick");
                v.Until(() => tree.Nodes[0].Nodes.Count == 2);
            }
        }

        [Fact]
        public void SelectingHostAndGuestShowsTheirSummaries()
        {
            using (var v = new Viewer())
            {
                v.Select(0);
                // Both charts are filled asynchronously: two datastores on the storage chart, and
                // the host plus two guests on the CPU chart.
                v.Until(() => v.Get<Chart>("chartStrageHost").Series.Count == 2 && v.Get<Chart>("chartCpuHost").Series.Count == 3);
                v.Ui(() =>
                {
                    Assert.Contains("VMware ESXi", Column(v.Get<DataGridView>("datagridviewSummaryHost"), 1));
                    Assert.Equal(new[] { "esx01", "vm-guest01", "vm-guest02" }, Column(v.Get<DataGridView>("datagridviewCpuHost"), 1));
                    Assert.Equal(new[] { "datastore1", "datastore2" }, Column(v.Get<DataGridView>("datagridviewStrageHost"), 1));
                    Assert.Equal(3, v.Get<Chart>("chartCpuHost").Series.Count(s => s.Enabled && s.Points.Count > 0));
                    Assert.Equal(2, v.Get<Chart>("chartStrageHost").Series.Count(s => s.Points.Count > 0));
                });

                // Guest 1 under the host is vm-guest02.
                v.Select(0, 1);
                // The guest summary tab page is inserted only when a guest is selected, so waiting
                // on it also waits for the tab switch.
                v.Until(() => v.Get<TabControl>("tabControl").TabPages.Contains(v.Get<TabPage>("tabpageSummaryGuest")) && v.Get<Chart>("chartStrageGuest").Series.Count == 2 && v.Get<Chart>("chartCpuGuest").Series.Count > 0);
                v.Ui(() =>
                {
                    Assert.Contains("Microsoft Windows Server 2019 (64-bit)", Column(v.Get<DataGridView>("datagridviewSummaryGuest"), 1));
                    // Selecting a guest removes the host summary page from the tab control.
                    Assert.DoesNotContain(v.Get<TabPage>("tabpageSummaryHost"), v.Get<TabControl>("tabControl").TabPages.Cast<TabPage>());
                    Assert.True(v.Get<TabPage>("tabpageSummaryGuest").Visible);
                    Assert.Equal(new[] { "C:\\", "D:\\" }, Column(v.Get<DataGridView>("datagridviewStrageGuest"), 1));
                    Assert.Single(v.Get<DataGridView>("datagridviewCpuGuest").Rows.Cast<DataGridViewRow>());
                    Assert.True(v.Get<Chart>("chartCpuGuest").Series.Count(s => s.Points.Count > 0) > 0);
                });
            }
        }

        [Fact]
        public void AltDoubleClickOnGuestSummaryOpensItsInventoryHistory()
        {
            using (var v = new Viewer())
            {
                v.Select(0, 1);
                v.Until(() => v.Get<DataGridView>("datagridviewSummaryGuest").Rows.Count > 0);
                // Alt is held in the static keyboard table, so it is released in the finally
                // block; otherwise it would stay down for the later tests.
                Viewer.Alt(true);
                try
                {
                    // With Alt held, the double click opens the inventory history in a FormTable
                    // instead of acting as a plain double click.
                    v.Call("datagridviewSummaryGuest_MouseDoubleClick", v.Form, DoubleClick);
                }
                finally
                {
                    Viewer.Alt(false);
                }
                FormTable table = v.Window<FormTable>();
                string rows = v.Ui(() => string.Join("\n", table.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)))));
                Assert.Contains("16384", rows);
                v.Ui(() => table.Close());
            }
        }

        /// <summary>Registers the counters named "group counter instance" in a panel through its button and FormRegistCounter.</summary>
        private static void Register(Viewer v, int index, params string[] counters)
        {
            // The handler for panel index opens FormRegistCounter modally; Modal returns the
            // dialog once it is visible.
            FormRegistCounter dialog = v.Modal<FormRegistCounter>("toolStripButtonRegistCounter" + index + "_Click");
            var list = Field<ListView>(dialog, "listViewCounter");
            // The counter list fills after the dialog shows, so the test waits for items before it
            // checks any.
            v.Until(() => list.Items.Count > 0);
            // The dialog's controls belong to the UI thread, so they are changed through Invoke.
            dialog.Invoke(new MethodInvoker(() =>
            {
                foreach (ListViewItem item in list.Items)
                {
                    // Every item is set, so counters that are not named are unchecked; "cpu usage
                    // " with a trailing space matches an empty instance.
                    item.Checked = counters.Contains(item.SubItems[0].Text + " " + item.SubItems[1].Text + " " + item.SubItems[2].Text);
                }
                dialog.AcceptButton.PerformClick();
            }));
        }

        [Fact]
        public void RegisteredCountersAreDrawnAndSavedToTheSettings()
        {
            using (var v = new Viewer())
            {
                v.Select(0);
                // The Tag of the scale's begin box is set once the performance period has been
                // computed; registering before that would draw nothing.
                v.Until(() => v.Get<TextBox>("textBoxPerformanceScaleBegin").Tag != null);
                Register(v, 0, "cpu usage ", "cpu usage 0", "mem usage ");
                DataGridView grid = v.Get<DataGridView>("dataGridViewPerformance0");
                Chart chart = v.Get<Chart>("chartPerformance0");
                v.Until(() => grid.Rows.Count == 3 && chart.Series.Count == 3);
                // Column 3 shows "0" for the counter with instance 0 and the host's name for the
                // two counters with an empty instance.
                Assert.Equal(new[] { "esx01", "0", "esx01" }, v.Ui(() => Column(grid, 3)));
                Assert.True(v.Ui(() => chart.Series.All(s => s.Points.Count > 0)));
                // Registering writes panel 0's counters into the settings.
                Assert.NotEqual("", Property.PerfData0);

                // A guest has no counters in panel 0; back on the host, all three are read from the
                // settings as the next start reads them from user.config.
                v.Select(0, 0);
                v.Until(() => grid.Rows.Count == 0 && v.Get<TabControl>("tabControl").TabPages.Contains(v.Get<TabPage>("tabpageSummaryGuest")));
                // Reload drops the settings held in memory and reads the saved ones, so the three
                // rows that come back show they were saved to the file.
                Viewer.Settings.Reload();
                v.Select(0);
                v.Until(() => grid.Rows.Count == 3 && chart.Series.Count == 3);
            }
        }

        [Fact]
        public void PerformancePanelFollowsTrackBarChartKind3DAndCheckColumn()
        {
            using (var v = new Viewer())
            {
                v.Select(0);
                v.Until(() => v.Get<TextBox>("textBoxPerformanceScaleBegin").Tag != null);
                // The performance tab is shown so that its panel is laid out while the counters
                // are registered and drawn.
                v.Ui(() => v.Get<TabControl>("tabControl").SelectedTab = v.Get<TabPage>("tabpagePerformance"));
                Register(v, 0, "cpu usage ", "cpu usage 0");
                DataGridView grid = v.Get<DataGridView>("dataGridViewPerformance0");
                Chart chart = v.Get<Chart>("chartPerformance0");
                v.Until(() => grid.Rows.Count == 2 && chart.Series.Count == 2);
                // cpu.usage of the host, 1 + (sample % 6): the last hour holds the samples 4, 5 and 6.
                Assert.Equal(new[] { "6.00", "6.00", "4.00", "5.00" }, v.Ui(() => Enumerable.Range(5, 4).Select(c => grid.Rows[0].Cells[c].FormattedValue.ToString()).ToArray()));

                // One step back: the period ends PerfScaleHour hours ago.
                TrackBar bar = v.Get<TrackBar>("trackBarScale");
                // The track bar's maximum is the present period, so one step below it moves the
                // period back.
                v.Ui(() => bar.Value = bar.Maximum - 1);
                DateTime end = v.Ui(() => (DateTime)v.Get<TextBox>("textBoxPerformanceScaleEnd").Tag);
                // The end now lies before the present minus PerfScaleHour, with one hour of slack
                // for the sampling step.
                Assert.True(end < DateTime.Now.AddHours(-Property.PerfScaleHour + 1));
                v.Until(() => chart.Series.Count == 2 && chart.Series[0].Points.Count > 0 && DateTime.FromOADate(chart.Series[0].Points.Last().XValue) <= end);
                Assert.True(v.Ui(() => v.Get<TextBox>("textBoxPerformanceScaleEnd").Visible));
                // One step back, the first row's value in cell 5 is read from the earlier hour and
                // becomes 3.00.
                v.Until(() => grid.Rows.Count == 2 && grid.Rows[0].Cells[5].FormattedValue.ToString() == "3.00");

                // Chart kind 1 turns every series into stacked columns.
                v.Ui(() => v.Get<ToolStripComboBox>("toolStripComboBoxChartKind0").SelectedIndex = 1);
                Assert.True(v.Ui(() => chart.Series.All(s => s.ChartType == SeriesChartType.StackedColumn)));
                v.Ui(() => v.Get<ToolStripButton>("toolStripButton3D0").Checked = true);
                Assert.True(v.Ui(() => chart.ChartAreas[0].Area3DStyle.Enable3D));

                // Unchecking a row hides its series.
                v.Ui(() => grid.Rows[1].Cells[0].Value = FormMain.LISTCHECK_FALSE);
                Assert.Equal(new[] { true, false }, v.Ui(() => chart.Series.Select(s => s.Enabled).ToArray()));
            }
        }

        [Fact]
        public void HostHardwareListsSensorsAndAltDoubleClickChartsOne()
        {
            // A day's period holds the inventory scans of the sensors and the last change of one.
            using (var v = new Viewer(() => { Property.PerfScaleHour = 24; Property.HWHistoryHour = 24; }))
            {
                v.Select(0);
                ListView sensors = v.Get<ListView>("listviewHardWareState");
                DataGridView log = v.Get<DataGridView>("dataGridViewHardWareLog");
                // The sensors and the change log are filled by separate requests, so the test
                // waits for both.
                v.Until(() => sensors.Items.Count == 5 && log.Rows.Count > 0);
                // Normal and warning icons (image list 4 and 5); the temperature's last change is logged.
                Assert.Equal("FAN1:標準:3700 RPM:4, CPU1 Temp:警告:47 C:5", v.Ui(() => string.Join(", ", sensors.Items.Cast<ListViewItem>().Skip(3).Select(i => string.Join(":", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text)) + ":" + i.ImageIndex))));
                Assert.Equal(new[] { "CPU1 Temp|[標準]が[警告]に変化しました。" }, v.Ui(() => log.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + "|" + r.Cells[3].Value).ToArray()));

                v.Ui(() => v.Get<TabControl>("tabControl").SelectedTab = v.Get<TabPage>("tabpageHardWare"));
                // The double click acts on the selected sensor, so FAN1 is selected first.
                v.Ui(() => sensors.Items.Cast<ListViewItem>().First(i => i.Text == "FAN1").Selected = true);
                Viewer.Alt(true);
                try
                {
                    v.Call("listviewHardWareState_MouseDoubleClick", v.Form, DoubleClick);
                }
                finally
                {
                    Viewer.Alt(false);
                }
                FormChart chart = v.Window<FormChart>();
                // The chart window is titled with the sensor's type and name.
                Assert.Equal("ファン FAN1", v.Ui(() => chart.Text));
                // The sensor's readings of the day, one for each inventory scan.
                Assert.Equal(new[] { 3400.0, 3500, 3600, 3700 }, v.Ui(() => chart.Controls.OfType<Chart>().Single().Series.Single().Points.Select(p => p.YValues[0]).ToArray()));
                v.Ui(() => chart.Close());
            }
        }

        [Fact]
        public void CsvOutputWritesThePanelsCountersOfThePeriod()
        {
            // A new folder with a unique name, so the single file found afterwards is the one this
            // export wrote.
            string folder = Path.Combine(Path.GetTempPath(), "vmcsv_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var v = new Viewer(() => Property.CSVOutPath = folder))
                {
                    v.Select(0);
                    v.Until(() => v.Get<TextBox>("textBoxPerformanceScaleBegin").Tag != null);
                    Register(v, 0, "cpu usage ");
                    v.Until(() => v.Get<DataGridView>("dataGridViewPerformance0").Rows.Count == 1);

                    FormCsvOut dialog = v.Modal<FormCsvOut>("toolStripButtonCsvOut0_Click");
                    // Invokes one of the dialog's private handlers by reflection, with the dialog
                    // as the sender.
                    void Click(string handler) => typeof(FormCsvOut).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dialog, new object[] { dialog, EventArgs.Empty });
                    dialog.Invoke(new MethodInvoker(() => Click("buttonNext_Click")));
                    // The finish button becomes usable only after the step that Next starts, so
                    // the test polls for it.
                    v.Until(() => Field<Button>(dialog, "buttonFinished").Visible && Field<Button>(dialog, "buttonFinished").Enabled);
                    dialog.Invoke(new MethodInvoker(() =>
                    {
                        // The output folder is not opened, so no outside window is left behind.
                        Field<CheckBox>(dialog, "checkBoxOpenOutputFolder").Checked = false;
                        Click("buttonFinished_Click");
                    }));
                    v.Until(() => !dialog.Visible);
                }
                // The last hour: the host's cpu.usage samples 4, 5 and 6.
                string file = Directory.GetFiles(folder).Single();
                // The file is named after the date the period begins, one hour back; shortly after
                // midnight that date is still the previous day.
                Assert.Equal("VmCounter_" + DateTime.Now.AddHours(-1).ToString("yyyyMMdd") + ".csv", Path.GetFileName(file));
                // The file is written in Shift-JIS, so it is read back with that encoding.
                string[] lines = File.ReadAllLines(file, System.Text.Encoding.GetEncoding("shift-jis"));
                Assert.Equal("日時,ターゲット,グループ,カウンター,カウンターID,インスタンス,値,単位", lines[0]);
                // The first field, the date and time, changes from run to run and is cut off
                // before the rows are compared.
                Assert.Equal(new[] { "esx01,cpu,usage,1,esx01,4,%", "esx01,cpu,usage,1,esx01,5,%", "esx01,cpu,usage,1,esx01,6,%" }, lines.Skip(1).Select(l => l.Substring(l.IndexOf(',') + 1)));
            }
            finally
            {
                // The folder is deleted recursively even when the test fails.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A private field of owner, declared by its class or a base class.</summary>
        private static T Field<T>(object owner, string name)
        {
            // The loop walks up the base classes until one declares the field; a name that no
            // class declares ends with a null type, and the next GetField call throws.
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (field != null) return (T)field.GetValue(owner);
            }
        }

        [Fact]
        public void SettingsAreSavedAndAppliedAndReadOnlyWhileAnotherHoldsThem()
        {
            using (var v = new Viewer())
            {
                v.Select(0);
                Chart chart = v.Get<Chart>("chartCpuHost");
                v.Until(() => chart.Series.Count == 3);
                // The axis minimum is recorded so that the redraw with a longer period can be
                // compared against it.
                double begin = v.Ui(() => chart.ChartAreas[0].AxisX.Minimum);
                int hours = Property.SummaryScaleHour;

                // Six more hours of summary and the Y axis labels: the summary is redrawn from the new period.
                FormSetting dialog = v.Modal<FormSetting>("menuSetting_Click");
                dialog.Invoke(new MethodInvoker(() =>
                {
                    // Six more hours on the summary scale.
                    Field<NumericUpDown>(dialog, "UpDownSummaryScaleHour").Value += 6;
                    Field<CheckBox>(dialog, "checkBoxAxisYVisible").Checked = true;
                    Field<Button>(dialog, "buttonOK").PerformClick();
                }));
                v.Until(() => !dialog.Visible && chart.ChartAreas[0].AxisY.LabelStyle.Enabled && chart.Series.Count == 3 && chart.ChartAreas[0].AxisX.Minimum < begin);
                // As an OLE Automation date, six hours are 6 / 24 = 0.25 days, so the axis begins
                // exactly 0.25 earlier.
                Assert.Equal(begin - 0.25, v.Ui(() => chart.ChartAreas[0].AxisX.Minimum), 3);
                var settings = Viewer.Settings;
                // Reload reads the saved file, so the new hours being there proves that OK saved
                // them.
                settings.Reload();
                Assert.Equal(hours + 6, Property.SummaryScaleHour);
                // Settings left at their defaults are saved with their values (the counter id map the next start reads).
                Assert.StartsWith("0,CpuUsage,", (string)settings["PerfCounterIDMap"]);
                Assert.True(Property.SummaryAxisYVisible);

                // Another holder of the settings' mutex: the dialog opens read-only.
                using (var held = new ManualResetEventSlim())
                using (var release = new ManualResetEventSlim())
                {
                    // A mutex must be released by the thread that acquired it, so a thread of its
                    // own holds it and uses two events to hand control back and forth.
                    var holder = new Thread(() =>
                    {
                        // The mutex name includes the user's name, so only a holder under the same
                        // user blocks the dialog.
                        using (var mutex = new Mutex(false, string.Format(@"Global\MUTEX_TORVATRA_BOM8_BomVmLogViewer_Setting[{0}]", Environment.UserName)))
                        {
                            mutex.WaitOne();
                            held.Set();
                            // The mutex stays held until the test has seen the read-only dialog.
                            release.Wait();
                            mutex.ReleaseMutex();
                        }
                    });
                    holder.Start();
                    held.Wait();
                    FormSetting readOnly = v.Modal<FormSetting>("menuSetting_Click");
                    // Both the OK button and the settings are disabled, so nothing can be changed
                    // or saved.
                    Assert.False(v.Ui(() => Field<Button>(readOnly, "buttonOK").Enabled || Field<CheckBox>(readOnly, "checkBoxAxisYVisible").Enabled));
                    readOnly.Invoke(new MethodInvoker(() => Field<Button>(readOnly, "buttonCancel").PerformClick()));
                    v.Until(() => !readOnly.Visible);
                    // Release is signalled before Join; without it the holder would never finish
                    // and Join would wait forever.
                    release.Set();
                    holder.Join();
                }
            }
        }

        [Fact]
        public void SettingsExportToAFileAndImportBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vmset_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The exported file is meant to carry PerfScaleHour as 6.
                using (var v = new Viewer(() => Property.PerfScaleHour = 6))
                {
                    // Accepts the file dialog the handler opens, in the folder of the test.
                    string Accept(string handler, string name, bool box = true)
                    {
                        // Export handlers use the save dialog, and all other handlers use the open
                        // dialog.
                        FileDialog dialog = v.Get<FileDialog>(handler.StartsWith("menuPropertyExport") ? "saveFileDialog" : "openFileDialog");
                        // The handler blocks inside the file dialog, so it is started with
                        // BeginInvoke and the test thread drives the dialog.
                        v.Form.BeginInvoke(new MethodInvoker(() => typeof(FormMain).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(v.Form, new object[] { v.Form, EventArgs.Empty })));
                        v.Until(() => Field<Form>(dialog, "form").Visible);
                        v.Ui(() =>
                        {
                            ComboBox box = Field<ComboBox>(dialog, "fileNameComboBox");
                            // With a null name, the name the dialog proposes is kept and placed in
                            // the test's folder.
                            box.Text = Path.Combine(folder, name ?? box.Text);
                            // Invokes the dialog's own open/save button handler, as a click on
                            // that button would.
                            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dialog, new object[] { dialog, EventArgs.Empty });
                        });
                        // If box is true, it returns the text of the message box that follows and
                        // closes that box.
                        return box ? v.Box() : null;
                    }

                    Assert.Equal("設定情報のエクスポートが完了しました。", Accept("menuPropertyExport_Click", null));
                    string file = Directory.GetFiles(folder).Single();
                    // The proposed name is VMSetting_ followed by fourteen digits.
                    Assert.Matches(@"^VMSetting_\d{14}\.xml$", Path.GetFileName(file));

                    // Changed after the export; the import brings the exported value back.
                    Property.PerfScaleHour = 12;
                    Accept("menuPropertyImport_Click", Path.GetFileName(file), false);
                    // The import shows no message box here; the test waits until the open dialog
                    // has closed.
                    v.Until(() => !Field<Form>(v.Get<FileDialog>("openFileDialog"), "form").Visible);
                    Assert.Equal(6, Property.PerfScaleHour);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void QuitClosesTheWindowAndStopsTheRequests()
        {
            using (var v = new Viewer())
            {
                // Worker reads through the form's fields, so it is captured before the quit closes
                // the form.
                var worker = v.Worker;
                v.Call("menuQuit_Click");
                Assert.True(v.Ended(30000), "Application.Run did not return");
                // Quitting must also end the request worker, not only the window.
                Assert.True(worker.Join(10000), "the request worker did not stop");
            }
        }
    }
}
