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
    }
}
