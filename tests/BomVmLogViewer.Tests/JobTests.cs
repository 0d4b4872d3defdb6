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
        private static readonly MouseEventArgs DoubleClick = new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0);

        private static List<string> Column(DataGridView grid, int column) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();

        [Fact]
        public void TargetTreeShowsPowerStatesAndRefreshesByMenuAndTimer()
        {
            using (var v = new Viewer())
            {
                TreeView tree = v.Get<TreeView>("treeviewTarget");
                Assert.Equal("esx01", v.Ui(() => tree.Nodes[0].Text));
                Assert.Equal(new[] { "vm-guest01:1", "vm-guest02:3" }, v.Ui(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + n.ImageIndex).ToArray()));
                Assert.Equal(0, v.Ui(() => tree.Nodes[0].ImageIndex));
                try
                {
                    // A third guest, suspended, appears on the menu's refresh and goes on the timer's.
                    ArchiveFixture.Execute("bom6_archive", "INSERT INTO T_AM_Target VALUES ('BOMSRV', 'VMINST01', 'vm-guest03', 'vm-guest03');"
                        + " INSERT INTO T_AM_InventoryJournal SELECT SourceComputer, InstanceId, 'vm-guest03', CollectTime, PropertyName, '2' FROM T_AM_InventoryJournal WHERE TargetName = 'vm-guest01' AND PropertyName = 'runtime.powerState'");
                    v.Call("menuRenew_Click");
                    v.Until(() => tree.Nodes[0].Nodes.Count == 3);
                    Assert.Equal(2, v.Ui(() => tree.Nodes[0].Nodes[2].ImageIndex));
                }
                finally
                {
                    ArchiveFixture.Execute("bom6_archive", "DELETE FROM T_AM_InventoryJournal WHERE TargetName = 'vm-guest03'; DELETE FROM T_AM_Target WHERE TargetName = 'vm-guest03'");
                }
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
                v.Until(() => v.Get<Chart>("chartStrageHost").Series.Count == 2 && v.Get<Chart>("chartCpuHost").Series.Count == 3);
                v.Ui(() =>
                {
                    Assert.Contains("VMware ESXi", Column(v.Get<DataGridView>("datagridviewSummaryHost"), 1));
                    Assert.Equal(new[] { "esx01", "vm-guest01", "vm-guest02" }, Column(v.Get<DataGridView>("datagridviewCpuHost"), 1));
                    Assert.Equal(new[] { "datastore1", "datastore2" }, Column(v.Get<DataGridView>("datagridviewStrageHost"), 1));
                    Assert.Equal(3, v.Get<Chart>("chartCpuHost").Series.Count(s => s.Enabled && s.Points.Count > 0));
                    Assert.Equal(2, v.Get<Chart>("chartStrageHost").Series.Count(s => s.Points.Count > 0));
                });

                v.Select(0, 1);
                v.Until(() => v.Get<TabControl>("tabControl").TabPages.Contains(v.Get<TabPage>("tabpageSummaryGuest")) && v.Get<Chart>("chartStrageGuest").Series.Count == 2 && v.Get<Chart>("chartCpuGuest").Series.Count > 0);
                v.Ui(() =>
                {
                    Assert.Contains("Microsoft Windows Server 2019 (64-bit)", Column(v.Get<DataGridView>("datagridviewSummaryGuest"), 1));
                    Assert.DoesNotContain(v.Get<TabPage>("tabpageSummaryHost"), v.Get<TabControl>("tabControl").TabPages.Cast<TabPage>());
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
                Viewer.Alt(true);
                try
                {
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
            FormRegistCounter dialog = v.Modal<FormRegistCounter>("toolStripButtonRegistCounter" + index + "_Click");
            var list = (ListView)typeof(FormRegistCounter).GetField("listViewCounter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dialog);
            v.Until(() => list.Items.Count > 0);
            dialog.Invoke(new MethodInvoker(() =>
            {
                foreach (ListViewItem item in list.Items)
                {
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
                v.Until(() => v.Get<TextBox>("textBoxPerformanceScaleBegin").Tag != null);
                Register(v, 0, "cpu usage ", "cpu usage 0", "mem usage ");
                DataGridView grid = v.Get<DataGridView>("dataGridViewPerformance0");
                Chart chart = v.Get<Chart>("chartPerformance0");
                v.Until(() => grid.Rows.Count == 3 && chart.Series.Count == 3);
                Assert.Equal(new[] { "esx01", "0", "esx01" }, v.Ui(() => Column(grid, 3)));
                Assert.True(v.Ui(() => chart.Series.All(s => s.Points.Count > 0)));
                Assert.NotEqual("", Property.PerfData0);

                // A guest has no counters in panel 0; back on the host, they are read from the settings.
                v.Select(0, 0);
                v.Until(() => grid.Rows.Count == 0 && v.Get<TabControl>("tabControl").TabPages.Contains(v.Get<TabPage>("tabpageSummaryGuest")));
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
                v.Ui(() => v.Get<TabControl>("tabControl").SelectedTab = v.Get<TabPage>("tabpagePerformance"));
                Register(v, 0, "cpu usage ", "cpu usage 0");
                DataGridView grid = v.Get<DataGridView>("dataGridViewPerformance0");
                Chart chart = v.Get<Chart>("chartPerformance0");
                v.Until(() => grid.Rows.Count == 2 && chart.Series.Count == 2);
                // cpu.usage of the host, 1 + (sample % 6): the last hour holds the samples 4, 5 and 6.
                Assert.Equal(new[] { "6.00", "6.00", "4.00", "5.00" }, v.Ui(() => Enumerable.Range(5, 4).Select(c => grid.Rows[0].Cells[c].FormattedValue.ToString()).ToArray()));

                // One step back: the period ends PerfScaleHour hours ago.
                TrackBar bar = v.Get<TrackBar>("trackBarScale");
                v.Ui(() => bar.Value = bar.Maximum - 1);
                DateTime end = v.Ui(() => (DateTime)v.Get<TextBox>("textBoxPerformanceScaleEnd").Tag);
                Assert.True(end < DateTime.Now.AddHours(-Property.PerfScaleHour + 1));
                v.Until(() => chart.Series.Count == 2 && chart.Series[0].Points.Count > 0 && DateTime.FromOADate(chart.Series[0].Points.Last().XValue) <= end);
                Assert.True(v.Ui(() => v.Get<TextBox>("textBoxPerformanceScaleEnd").Visible));
                v.Until(() => grid.Rows.Count == 2 && grid.Rows[0].Cells[5].FormattedValue.ToString() == "3.00");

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
                v.Until(() => sensors.Items.Count == 5 && log.Rows.Count > 0);
                // Normal and warning icons (image list 4 and 5); the temperature's last change is logged.
                Assert.Equal("FAN1:標準:3700 RPM:4, CPU1 Temp:警告:47 C:5", v.Ui(() => string.Join(", ", sensors.Items.Cast<ListViewItem>().Skip(3).Select(i => string.Join(":", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text)) + ":" + i.ImageIndex))));
                Assert.Equal(new[] { "CPU1 Temp|[標準]が[警告]に変化しました。" }, v.Ui(() => log.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + "|" + r.Cells[3].Value).ToArray()));

                v.Ui(() => v.Get<TabControl>("tabControl").SelectedTab = v.Get<TabPage>("tabpageHardWare"));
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
                Assert.Equal("ファン FAN1", v.Ui(() => chart.Text));
                // The sensor's readings of the day, one for each inventory scan.
                Assert.Equal(new[] { 3400.0, 3500, 3600, 3700 }, v.Ui(() => chart.Controls.OfType<Chart>().Single().Series.Single().Points.Select(p => p.YValues[0]).ToArray()));
                v.Ui(() => chart.Close());
            }
        }
    }
}
