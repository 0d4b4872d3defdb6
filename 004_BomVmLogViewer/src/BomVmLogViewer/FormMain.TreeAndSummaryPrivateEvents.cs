/*
 * Applies data carried by private-event argument objects to this form's controls: the status bar
 * texts, the target tree, tab visibility, the summary inventory grids, the summary charts with
 * their tables, a history-log window and a hardware chart window. Each handler casts the incoming
 * EventArgs to one specific args type and, where that type has an EventType, switches on it. The
 * handlers share form state: _ArchiveDb is stored by the database handler and later handed to
 * every FormChart, and _CurrentTarget decides which tree node is reselected after a redraw. Each
 * summary chart is paired with one grid: the chart handler enables series from the grid rows'
 * ChartKey tags and checkboxes, the table handler rebuilds those rows while keeping selection,
 * checks and sort, and both finish with SetChartColorSummary.
 */
using BomVmCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static BomVmCommon.Utils;

namespace BomVmLogViewer
{
    public partial class FormMain : Form
    {
        #region Private Event Handler


        /// <summary>
        /// データベースイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsArchiveDb( object sender, EventArgs arg )
        {
            // Keeps the database from the event in a field, so DoPrivateEventsHardwareChart passes
            // the most recently received value to each FormChart it opens; the cast throws
            // InvalidCastException if the argument is of another type.
            _ArchiveDb = ( (ArchiveDbArgs)arg ).ArchiveDataBase;
        }


        /// <summary>
        /// 更新時刻表示切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsUpdateTimeText( object sender, EventArgs arg )
        {
            // The status label shows the message exactly as sent; nothing is formatted or appended
            // here.
            toolStripStatusLabelRenewTime.Text = ( (UpdateTimeTextArgs)arg ).Message;
        }


        /// <summary>
        /// タスクログ表示切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsTaskLogText( object sender, EventArgs arg )
        {
            toolStripStatusLabelTaskLog.Text = ( (TaskLogTextArgs)arg ).Message;
        }


        /// <summary>
        /// ツリー表示切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsTreeNode( object sender, EventArgs arg )
        {
            // The tree handler expects TreeNodeArgs; any other args type makes this cast throw
            // before the tree is touched.
            TreeNodeArgs e = (TreeNodeArgs)arg;

            // Event types other than Redrow and Reset fall through the switch and leave the tree
            // as it is.
            switch ( e.EventType )
            {
                // Redrow rebuilds the whole tree as one host root with every other target as its
                // child, then reselects the node for _CurrentTarget.
                case TreeNodeArgs.Event.Redrow:

                    // Clearing first makes each redraw replace the tree instead of appending a
                    // second copy of every node.
                    treeviewTarget.Nodes.Clear();

                    TreeNode root = null;
                    // Only the first target for which IsHostAgent is true becomes the root; the
                    // break stops the search, and the second loop skips all host agents, so any
                    // further host agent in the list appears nowhere.
                    foreach ( TargetStatus status in e.TargetList )
                    {
                        if ( status.Target.IsHostAgent() )
                        {
                            root = new TreeNode( status.Target.DisplayName );
                            root.ImageIndex = IMAGE_INDEX_HOST;
                            root.SelectedImageIndex = IMAGE_INDEX_HOST;
                            root.Tag = status.Target;
                            treeviewTarget.Nodes.Add( root );
                            break;
                        }
                    }
                    // With no host agent in the list, including an empty list, the handler returns
                    // here and leaves the tree empty with no node selected.
                    if ( root == null ) return;

                    // Second pass adds every non-host target under the root, in list order, so the
                    // order of TargetList is the order shown.
                    foreach ( TargetStatus status in e.TargetList )
                    {
                        if ( !status.Target.IsHostAgent() )
                        {
                            int connectStatus = 0;
                            // Maps the guest power state to an icon: POWERON gets the power-on
                            // image, SUSPEND the suspend image, and every other value, including
                            // unknown ones, the power-off image.
                            switch ( status.PowerStatus )
                            {
                                case (int)TargetStatus.GUEST_POWER_STATUS.POWERON:
                                    connectStatus = IMAGE_INDEX_POWER_ON;
                                    break;
                                case (int)TargetStatus.GUEST_POWER_STATUS.SUSPEND:
                                    connectStatus = IMAGE_INDEX_POWER_SUSPEND;
                                    break;
                                default:
                                    connectStatus = IMAGE_INDEX_POWER_OFF;
                                    break;
                            }
                            TreeNode guest = new TreeNode( status.Target.DisplayName );
                            guest.ImageIndex = IMAGE_INDEX_POWER_OFF;
                            guest.SelectedImageIndex = IMAGE_INDEX_POWER_OFF;
                            // The Tag holds the ViewTarget itself, which the reselection loop
                            // below compares against _CurrentTarget.
                            guest.Tag = status.Target;
                            // The icon picked from the power status is used for both the normal
                            // and the selected image, so a node keeps its power icon when
                            // selected.
                            guest.ImageIndex = connectStatus;
                            guest.SelectedImageIndex = connectStatus;

                            root.Nodes.Add( guest );
                        }
                    }

                    // Expanding the root makes the guest nodes visible right after each rebuild.
                    root.Expand();

                    // When nothing is current or the current target is the host, the root is
                    // selected and this break leaves the switch, skipping the guest search.
                    if ( _CurrentTarget == null ||
                        ( (ViewTarget)_CurrentTarget ).IsHostAgent() )
                    {
                        treeviewTarget.SelectedNode = root;
                        break;
                    }
                    // Nodes[0] is the root, because it is the only top-level node added, so only
                    // the guest children are searched; the match uses == on ViewTarget, which
                    // compares references unless ViewTarget defines its own operator.
                    foreach ( TreeNode node in treeviewTarget.Nodes[0].Nodes )
                    {
                        if ( node.Tag != null && ( (ViewTarget)_CurrentTarget == (ViewTarget)node.Tag ) )
                        {
                            treeviewTarget.SelectedNode = node;
                            break;
                        }
                    }
                    // If the current guest is no longer in the list, selection falls back to the
                    // root so some node is always selected after a successful redraw.
                    if ( treeviewTarget.SelectedNode == null )
                        treeviewTarget.SelectedNode = root;
                    break;


                // Reset selects the first top-level node, which after a redraw is the host root;
                // on an empty tree nothing changes.
                case TreeNodeArgs.Event.Reset:

                    if ( 0 < treeviewTarget.Nodes.Count )
                        treeviewTarget.SelectedNode = treeviewTarget.Nodes[0];

                    break;
            }
        }


        /// <summary>
        /// メッセージ表示切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsMessageBox( object sender, EventArgs arg )
        {
            // Passes text, caption, buttons and icon straight to ShowMessageBox; the result of the
            // box is not used by this handler.
            MessaegBoxArgs e = (MessaegBoxArgs)arg;
            ShowMessageBox( e.Text, e.Caption, e.Buttons, e.Icon );
        }


        /// <summary>
        /// タブ管理切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsTabManager( object sender, EventArgs arg )
        {
            // ShowHost makes the host and hardware tabs visible and hides the guest tab; ShowGuest
            // does the reverse and also hides hardware; any other event type leaves every tab as
            // it is.
            switch ( ( (TabManagerArgs)arg ).EventType )
            {
                case TabManagerArgs.Event.ShowHost:
                    _TabManager.ChangeTabPageVisible( (int)TabManager.TAB_INDEX.TAB_HOST, true );
                    _TabManager.ChangeTabPageVisible( (int)TabManager.TAB_INDEX.TAB_GUEST, false );
                    _TabManager.ChangeTabPageVisible( (int)TabManager.TAB_INDEX.TAB_HARDWARE, true );
                    break;
                case TabManagerArgs.Event.ShowGuest:
                    _TabManager.ChangeTabPageVisible( (int)TabManager.TAB_INDEX.TAB_GUEST, true );
                    _TabManager.ChangeTabPageVisible( (int)TabManager.TAB_INDEX.TAB_HOST, false );
                    _TabManager.ChangeTabPageVisible( (int)TabManager.TAB_INDEX.TAB_HARDWARE, false );
                    break;
            }
        }


        /// <summary>
        /// サマリー-インベントリ切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsSummaryInventory( object sender, EventArgs arg )
        {
            // Host events work on the host summary grid and guest events on the guest summary
            // grid; Renew refills it and Clear empties it.
            SummaryInventoryArgs e = (SummaryInventoryArgs)arg;
            DataGridView targetView = null;
            switch ( e.EventType )
            {
                case SummaryInventoryArgs.Event.RenewHost:
                case SummaryInventoryArgs.Event.ClearHost:
                    targetView = datagridviewSummaryHost;
                    break;
                case SummaryInventoryArgs.Event.RenewGuest:
                case SummaryInventoryArgs.Event.ClearGuest:
                    targetView = datagridviewSummaryGuest;
                    break;
            }
            // Rows are cleared for both Renew and Clear events, so a Renew never mixes old and new
            // inventory rows.
            targetView.Rows.Clear();
            switch ( e.EventType )
            {
                case SummaryInventoryArgs.Event.ClearHost:
                case SummaryInventoryArgs.Event.ClearGuest:
                    // Clear events stop here, leaving the chosen grid empty.
                    return;
            }

            // One row per inventory item in list order, with the label in the first column and the
            // display value in the second; CurrentCell is set to null before each add so no cell
            // stays current while rows are appended.
            foreach ( SummaryInventory inventory in e.SummaryInventoryList )
            {
                targetView.CurrentCell = null;
                targetView.Rows.Add( new object[] { inventory.Label, inventory.DisplayValue } );
            }
        }


        /// <summary>
        /// サマリー-グラフ切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsSummaryChart( object sender, EventArgs arg )
        {
            // Picks the chart, its paired grid, the Y-axis title and the series type for named
            // targets from the event, then rebuilds the chart's series from e.ChartDataMap.
            SummaryChartArgs e = (SummaryChartArgs)arg;
            // The Y-axis title is a word line followed by a line holding one full-width space, or
            // two such blank lines for the guest memory, network and disk charts.
            string unit = "";
            System.Windows.Forms.DataVisualization.Charting.Chart targetChart = null;
            DataGridView targetView = null;
            // Every case sets hostType; the Pie default is only its initial value.
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            // Series whose key has an empty TargetName are always drawn as Line; all other series
            // take hostType from the case below.
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType guestType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            // Redraw and Clear of the same metric share one chart, grid and title; an event type
            // not listed returns before anything is changed.
            switch ( e.EventType )
            {
                case SummaryChartArgs.Event.RedrawCpuHost:
                case SummaryChartArgs.Event.ClearCpuHost:
                    unit = "使用量" + "\n" + "　";
                    targetChart = chartCpuHost;
                    targetView = datagridviewCpuHost;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryChartArgs.Event.RedrawMemoryHost:
                case SummaryChartArgs.Event.ClearMemoryHost:
                    unit = "消費" + "\n" + "　";
                    targetChart = chartMemoryHost;
                    targetView = datagridviewMemoryHost;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryChartArgs.Event.RedrawNetworkHost:
                case SummaryChartArgs.Event.ClearNetworkHost:
                    unit = "使用量" + "\n" + "　";
                    targetChart = chartNetworkHost;
                    targetView = datagridviewNetworkHost;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryChartArgs.Event.RedrawDiskHost:
                case SummaryChartArgs.Event.ClearDiskHost:
                    unit = "使用量" + "\n" + "　";
                    targetChart = chartDiskHost;
                    targetView = datagridviewDiskHost;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryChartArgs.Event.RedrawStorageHost:
                case SummaryChartArgs.Event.ClearStorageHost:
                    unit = "使用率" + "\n" + "　";
                    targetChart = chartStrageHost;
                    targetView = datagridviewStrageHost;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                case SummaryChartArgs.Event.RedrawCpuGuest:
                case SummaryChartArgs.Event.ClearCpuGuest:
                    unit = "使用率" + "\n" + "　";
                    targetChart = chartCpuGuest;
                    targetView = datagridviewCpuGuest;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryChartArgs.Event.RedrawMemoryGuest:
                case SummaryChartArgs.Event.ClearMemoryGuest:
                    unit = "　" + "\n" + "　";
                    targetChart = chartMemoryGuest;
                    targetView = datagridviewMemoryGuest;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryChartArgs.Event.RedrawNetworkGuest:
                case SummaryChartArgs.Event.ClearNetworkGuest:
                    unit = "　" + "\n" + "　";
                    targetChart = chartNetworkGuest;
                    targetView = datagridviewNetworkGuest;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                case SummaryChartArgs.Event.RedrawDiskGuest:
                case SummaryChartArgs.Event.ClearDiskGuest:
                    unit = "　" + "\n" + "　";
                    targetChart = chartDiskGuest;
                    targetView = datagridviewDiskGuest;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                case SummaryChartArgs.Event.RedrawStorageGuest:
                case SummaryChartArgs.Event.ClearStorageGuest:
                    unit = "使用率" + "\n" + "　";
                    targetChart = chartStrageGuest;
                    targetView = datagridviewStrageGuest;
                    hostType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                default:
                    return;
            }

            // Without a series collection there is nothing to rebuild, so the chart is left
            // untouched.
            if ( targetChart.Series == null ) return;

            // Removes every old series, recalculates the axes on the now-empty area and resets the
            // Y range to 0 to 0, which the maximum logic below relies on as its starting state.
            targetChart.Series.Clear();
            targetChart.ChartAreas[0].RecalculateAxesScale();
            targetChart.ChartAreas[0].AxisY.Minimum = 0;
            targetChart.ChartAreas[0].AxisY.Maximum = 0;

            // Clear events stop after the reset above, leaving an empty chart with a Y range of 0
            // to 0.
            switch ( e.EventType )
            {
                case SummaryChartArgs.Event.ClearCpuHost:
                case SummaryChartArgs.Event.ClearMemoryHost:
                case SummaryChartArgs.Event.ClearNetworkHost:
                case SummaryChartArgs.Event.ClearDiskHost:
                case SummaryChartArgs.Event.ClearStorageHost:
                case SummaryChartArgs.Event.ClearCpuGuest:
                case SummaryChartArgs.Event.ClearMemoryGuest:
                case SummaryChartArgs.Event.ClearNetworkGuest:
                case SummaryChartArgs.Event.ClearDiskGuest:
                case SummaryChartArgs.Event.ClearStorageGuest:
                    return;
            }

            // For each series: choose its type, border width and tag, enable it from the grid
            // checkbox, and set the X range, Y title and Y maximum of the single chart area.
            foreach ( KeyValuePair<ChartKey, ChartData> entry in e.ChartDataMap )
            {
                // An empty TargetName marks a series that gets guestType (Line); any named target
                // gets the hostType of this event, for example StackedArea on the host CPU chart.
                if ( entry.Key.TargetName.Length == 0 )
                {
                    entry.Value.ChartSeries.ChartType = guestType;
                }
                else
                {
                    entry.Value.ChartSeries.ChartType = hostType;
                }

                // Line series get CHART_DESIGN_SUMMARY_LINE_WIDTH and stacked-area series
                // CHART_DESIGN_STACKLINE_WIDTH; any other type keeps a width of 1.
                int width = 1;
                switch ( entry.Value.ChartSeries.ChartType )
                {
                    case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line:
                        width = CHART_DESIGN_SUMMARY_LINE_WIDTH;
                        break;
                    case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea:
                        width = CHART_DESIGN_STACKLINE_WIDTH;
                        break;
                }
                entry.Value.ChartSeries.BorderWidth = width;

                // The Tag holds the ChartKey, the same kind of key DoPrivateEventsSummaryTable
                // stores in row tags, so a series and its grid row can be matched.
                entry.Value.ChartSeries.Tag = entry.Key;
                // The series is enabled only when the first row with an equal key has a checkbox
                // value equal to LISTCHECK_TRUE; with no matching row, Enabled is left as the
                // series already had it.
                foreach ( DataGridViewRow row in targetView.Rows )
                {
                    if ( row.Tag != null && (ChartKey)row.Tag == entry.Key )
                    {
                        entry.Value.ChartSeries.Enabled = (string)row.Cells[LISTIDX_CHECKBOX].Value == LISTCHECK_TRUE;
                        break;
                    }
                }
                // The X format and range are rewritten for every entry, so the last entry in map
                // order decides the shown time span; with an empty map the axis keeps its previous
                // range.
                targetChart.ChartAreas[0].AxisX.LabelStyle.Format = GetChartAxisXFormat( Property.SummaryOutPutScale );
                targetChart.ChartAreas[0].AxisX.Minimum = entry.Value.BeginTime.ToOADate();
                targetChart.ChartAreas[0].AxisX.Maximum = entry.Value.EndTime.ToOADate();
                targetChart.ChartAreas[0].AxisY.Title = unit;

                // A positive MaxYScale fixes the Y maximum at that value only while every point
                // fits under it; a NaN maximum lets the chart scale automatically.
                if ( 0 < entry.Value.MaxYScale )
                {
                    // Starting at double.MinValue means a series with no points leaves ymax below
                    // any MaxYScale, so the fixed maximum is used for it.
                    double ymax = double.MinValue;
                    foreach ( System.Windows.Forms.DataVisualization.Charting.DataPoint point in entry.Value.ChartSeries.Points )
                    {
                        foreach ( Double d in point.YValues )
                        {
                            ymax = ( ymax < d ) ? d : ymax;
                        }
                    }
                    // Once the maximum is NaN it stays NaN for the rest of the loop. Example:
                    // MaxYScale 100 with a peak of 85 gives a maximum of 100; a later series
                    // peaking at 120 gives NaN, and every following series leaves it NaN.
                    if ( !double.IsNaN( targetChart.ChartAreas[0].AxisY.Maximum ) )
                    {
                        targetChart.ChartAreas[0].AxisY.Maximum = ( ymax <= entry.Value.MaxYScale ) ? entry.Value.MaxYScale : double.NaN;
                    }
                }
                else
                {
                    // Any entry without a positive MaxYScale switches the Y axis to automatic
                    // scaling for the whole chart.
                    targetChart.ChartAreas[0].AxisY.Maximum = double.NaN;
                }
            }

            // Named-target series are added first and series with an empty TargetName after them,
            // each group in map order.
            foreach ( KeyValuePair<ChartKey, ChartData> entry in e.ChartDataMap )
            {
                if ( "" != entry.Key.TargetName )
                    targetChart.Series.Add( entry.Value.ChartSeries );
            }
            foreach ( KeyValuePair<ChartKey, ChartData> entry in e.ChartDataMap )
            {
                if ( "" == entry.Key.TargetName )
                    targetChart.Series.Add( entry.Value.ChartSeries );
            }

            // Colours are set only after all series are in the chart, using the grid and both
            // series types.
            SetChartColorSummary( targetView, targetChart, hostType, guestType );
        }


        /// <summary>
        /// サマリー-テーブル切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsSummaryTable( object sender, EventArgs arg )
        {
            // Rebuilds the grid that pairs with one summary chart while keeping the user's
            // selected row, checkbox states and sort across the rebuild.
            SummaryTableArgs e = (SummaryTableArgs)arg;
            System.Windows.Forms.DataVisualization.Charting.Chart targetChart = null;
            DataGridView targetView = null;
            // The type chosen per metric matches hostType in DoPrivateEventsSummaryChart for the
            // same metric, so both handlers give SetChartColorSummary the same pair.
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            switch ( e.EventType )
            {
                case SummaryTableArgs.Event.RenewCpuHost:
                case SummaryTableArgs.Event.ClearCpuHost:
                    targetChart = chartCpuHost;
                    targetView = datagridviewCpuHost;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryTableArgs.Event.RenewMemoryHost:
                case SummaryTableArgs.Event.ClearMemoryHost:
                    targetChart = chartMemoryHost;
                    targetView = datagridviewMemoryHost;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryTableArgs.Event.RenewNetworkHost:
                case SummaryTableArgs.Event.ClearNetworkHost:
                    targetChart = chartNetworkHost;
                    targetView = datagridviewNetworkHost;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryTableArgs.Event.RenewDiskHost:
                case SummaryTableArgs.Event.ClearDiskHost:
                    targetChart = chartDiskHost;
                    targetView = datagridviewDiskHost;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryTableArgs.Event.RenewStorageHost:
                case SummaryTableArgs.Event.ClearStorageHost:
                    targetChart = chartStrageHost;
                    targetView = datagridviewStrageHost;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                case SummaryTableArgs.Event.RenewCpuGuest:
                case SummaryTableArgs.Event.ClearCpuGuest:
                    targetChart = chartCpuGuest;
                    targetView = datagridviewCpuGuest;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryTableArgs.Event.RenewMemoryGuest:
                case SummaryTableArgs.Event.ClearMemoryGuest:
                    targetChart = chartMemoryGuest;
                    targetView = datagridviewMemoryGuest;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea;
                    break;
                case SummaryTableArgs.Event.RenewNetworkGuest:
                case SummaryTableArgs.Event.ClearNetworkGuest:
                    targetChart = chartNetworkGuest;
                    targetView = datagridviewNetworkGuest;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                case SummaryTableArgs.Event.RenewDiskGuest:
                case SummaryTableArgs.Event.ClearDiskGuest:
                    targetChart = chartDiskGuest;
                    targetView = datagridviewDiskGuest;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                case SummaryTableArgs.Event.RenewStorageGuest:
                case SummaryTableArgs.Event.ClearStorageGuest:
                    targetChart = chartStrageGuest;
                    targetView = datagridviewStrageGuest;
                    chartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                    break;
                default:
                    return;
            }

            // Clear events empty the grid and return without touching the chart or its colours.
            switch ( e.EventType )
            {
                case SummaryTableArgs.Event.ClearCpuHost:
                case SummaryTableArgs.Event.ClearMemoryHost:
                case SummaryTableArgs.Event.ClearNetworkHost:
                case SummaryTableArgs.Event.ClearDiskHost:
                case SummaryTableArgs.Event.ClearStorageHost:
                case SummaryTableArgs.Event.ClearCpuGuest:
                case SummaryTableArgs.Event.ClearMemoryGuest:
                case SummaryTableArgs.Event.ClearNetworkGuest:
                case SummaryTableArgs.Event.ClearDiskGuest:
                case SummaryTableArgs.Event.ClearStorageGuest:
                    targetView.Rows.Clear();
                    return;
            }

            // Remembers the key of the selected row; if several rows are selected, the last one
            // enumerated wins, and with none selected the default ChartKey is kept.
            ChartKey selectedKey = new ChartKey();
            foreach ( DataGridViewRow row in targetView.SelectedRows )
            {
                if ( row.Selected && row.Tag != null )
                {
                    selectedKey = (ChartKey)row.Tag;
                }
            }

            // Saves each row's checkbox value by key so it can be put back on rebuilt rows; two
            // rows with equal keys would make Add throw ArgumentException.
            Dictionary<ChartKey, string> checkedMap = new Dictionary<ChartKey, string>();
            foreach ( DataGridViewRow row in targetView.Rows )
            {
                if ( row.Tag != null ) checkedMap.Add( (ChartKey)row.Tag, (string)row.Cells[LISTIDX_CHECKBOX].Value );
            }

            // The sort column and order are saved so the same sort can be reapplied after rows are
            // re-added in data order.
            int sortColumn = -1;
            SortOrder sortOrder = SortOrder.None;
            if ( targetView.SortedColumn != null )
            {
                sortColumn = targetView.SortedColumn.Index;
                sortOrder = targetView.SortOrder;
            }

            targetView.Rows.Clear();
            // Three row layouts: one row per target for the host metrics and guest CPU, one row
            // per counter instance for guest memory, network and disk, and one row per datastore
            // for storage.
            switch ( e.EventType )
            {
                case SummaryTableArgs.Event.RenewCpuHost:
                case SummaryTableArgs.Event.RenewCpuGuest:
                case SummaryTableArgs.Event.RenewMemoryHost:
                case SummaryTableArgs.Event.RenewNetworkHost:
                case SummaryTableArgs.Event.RenewDiskHost:

                    // An empty performance list leaves the grid empty after the clear above.
                    if ( 0 != e.PerformanceDataList.Count )
                    {
                        // One SI prefix is chosen from the largest value in the whole list and the
                        // unit of the last item, so every column formatted with prefix shares a
                        // scale; for example 3 and 5000 are both shown with the prefix picked for
                        // 5000.
                        double max = double.MinValue;
                        string unitString = "";
                        SiPrefix prefix = SiPrefix.SP_AUTO;
                        foreach ( SummaryPerformance data in e.PerformanceDataList )
                        {
                            max = ( max < data.Value ) ? data.Value : max;
                            unitString = data.UnitsString;
                        }
                        prefix = Utils.GetSiPrefix( Utils.PerfDataToSiPrefixString( max, unitString, SiPrefix.SP_AUTO, "0" ) );

                        // Every target in TargetList gets a row, even with no data; its data is
                        // found with == on ViewTarget.
                        foreach ( ViewTarget target in e.TargetList )
                        {
                            List<SummaryPerformance> dataList =
                                e.PerformanceDataList.FindAll( ( SummaryPerformance obj ) => target == obj.Target );

                            int row = targetView.Rows.Add();
                            targetView.Rows[row].Cells[LISTIDX_CHECKBOX].Value = LISTCHECK_TRUE;
                            targetView.Rows[row].Cells[LISTIDX_TARGET].Value = target;

                            // Without data, the row gets a key made from the target name and the
                            // same counter whose data.Key tags a row that does have data, so its
                            // check and selection state can still be restored.
                            if ( dataList.Count == 0 )
                            {
                                ChartKey key = new ChartKey();
                                switch ( e.EventType )
                                {
                                    case SummaryTableArgs.Event.RenewCpuHost:
                                        key = new ChartKey( target.Name, Property.PerformanceID_CpuUsagemhz, "" );
                                        break;
                                    case SummaryTableArgs.Event.RenewCpuGuest:
                                        key = new ChartKey( target.Name, Property.PerformanceID_CpuUsage, "" );
                                        break;
                                    case SummaryTableArgs.Event.RenewMemoryHost:
                                        key = new ChartKey( target.Name, Property.PerformanceID_MemConsumed, "" );
                                        break;
                                    case SummaryTableArgs.Event.RenewNetworkHost:
                                        key = new ChartKey( target.Name, Property.PerformanceID_NetUsage, "" );
                                        break;
                                    case SummaryTableArgs.Event.RenewDiskHost:
                                        key = new ChartKey( target.Name, Property.PerformanceID_DiskUsage, "" );
                                        break;
                                }
                                targetView.Rows[row].Tag = key;
                            }

                            // Granted and consumed memory of this row are collected for the guest
                            // usage percentage computed after the loop.
                            double hostMemGranted = 0;
                            double hostMemConsumed = 0;
                            // Each counter writes a fixed column: CPU in 2 and 3, memory in 2 to
                            // 9, disk or network read, write and usage in 2, 3 and 4; a repeated
                            // counter overwrites its cell and unlisted counters are ignored.
                            foreach ( SummaryPerformance data in dataList )
                            {
                                if ( Property.PerformanceID_CpuUsage == data.CounterId )
                                {
                                    // CPU usage uses an automatic prefix with two decimals, while
                                    // CPU MHz below is forced to the M prefix with no decimals.
                                    targetView.Rows[row].Cells[2].Value = new CellData( data.Value, data.UnitsString, SiPrefix.SP_AUTO, "0.00" );
                                    if ( SummaryTableArgs.Event.RenewCpuGuest == e.EventType )
                                    {
                                        targetView.Rows[row].Tag = data.Key;
                                    }
                                }
                                else if ( Property.PerformanceID_CpuUsagemhz == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[3].Value = new CellData( data.Value, data.UnitsString, SiPrefix.SP_M, "0" );
                                    switch ( e.EventType )
                                    {
                                        case SummaryTableArgs.Event.RenewCpuHost:
                                            targetView.Rows[row].Tag = data.Key;
                                            break;
                                    }
                                }
                                else if ( Property.PerformanceID_MemUsage == data.CounterId )
                                {
                                    // Column 2 takes the memory usage counter only on the host
                                    // row; guest rows get column 2 from the percentage computed
                                    // below.
                                    if ( target.IsHostAgent() )
                                    {
                                        targetView.Rows[row].Cells[2].Value = new CellData( data.Value, data.UnitsString, SiPrefix.SP_AUTO, "0.00" );
                                    }
                                }
                                else if ( Property.PerformanceID_MemGranted == data.CounterId )
                                {
                                    // On the host row the granted cell is blank; on guest rows it
                                    // uses the shared prefix, and the value is recorded for
                                    // either.
                                    if ( target.IsHostAgent() )
                                    {
                                        targetView.Rows[row].Cells[3].Value = new CellData( "" );
                                    }
                                    else
                                    {
                                        targetView.Rows[row].Cells[3].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                    }
                                    hostMemGranted = data.Value;
                                }
                                else if ( Property.PerformanceID_MemConsumed == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[4].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                    hostMemConsumed = data.Value;
                                    // The consumed-memory key tags the row, matching the key built
                                    // for rows without data on the memory event.
                                    targetView.Rows[row].Tag = data.Key;
                                }
                                else if ( Property.PerformanceID_MemShared == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[5].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                }
                                else if ( Property.PerformanceID_MemVmmemctl == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[6].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                }
                                else if ( Property.PerformanceID_MemSwapped == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[7].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                }
                                else if ( Property.PerformanceID_MemCompressed == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[8].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                }
                                else if ( Property.PerformanceID_MemActive == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[9].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                }
                                else if ( Property.PerformanceID_DiskRead == data.CounterId
                                    || Property.PerformanceID_NetReceived == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[2].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                }
                                else if ( Property.PerformanceID_DiskWrite == data.CounterId
                                    || Property.PerformanceID_NetTransmitted == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[3].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                }
                                else if ( Property.PerformanceID_DiskUsage == data.CounterId
                                    || Property.PerformanceID_NetUsage == data.CounterId )
                                {
                                    targetView.Rows[row].Cells[4].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                                    // Usage is the counter whose key tags disk and network rows.
                                    targetView.Rows[row].Tag = data.Key;
                                }
                            }

                            // For guests with granted memory above zero, column 2 becomes consumed
                            // over granted as a percentage: 512 consumed of 2048 granted gives
                            // 100*512/2048 = 25.00 ％; zero granted skips the division.
                            if ( !target.IsHostAgent()
                                && 0 < hostMemGranted )
                            {
                                targetView.Rows[row].Cells[2].Value = new CellData( 100 * hostMemConsumed / hostMemGranted, "％", SiPrefix.SP_AUTO, "0.00" );
                            }
                        }
                    }

                    break;
                case SummaryTableArgs.Event.RenewMemoryGuest:
                case SummaryTableArgs.Event.RenewNetworkGuest:
                case SummaryTableArgs.Event.RenewDiskGuest:

                    // An empty list leaves these guest grids empty.
                    if ( 0 != e.PerformanceDataList.Count )
                    {
                        double max = double.MinValue;
                        string unitString = "";
                        SiPrefix prefix = SiPrefix.SP_AUTO;
                        foreach ( SummaryPerformance data in e.PerformanceDataList )
                        {
                            max = ( max < data.Value ) ? data.Value : max;
                            unitString = data.UnitsString;
                        }
                        prefix = Utils.GetSiPrefix( Utils.PerfDataToSiPrefixString( max, unitString, SiPrefix.SP_AUTO, "0" ) );

                        // Sorts the event's own list in place by instance, then by counter ID, so
                        // rows of one instance stay together.
                        e.PerformanceDataList.Sort( ( SummaryPerformance obj1, SummaryPerformance obj2 ) =>
                        {
                            int ret = obj1.Instance.CompareTo( obj2.Instance );
                            if ( ret == 0 ) ret = (int)( obj1.CounterId - obj2.CounterId );
                            return ret;
                        } );
                        foreach ( SummaryPerformance data in e.PerformanceDataList )
                        {
                            int row = targetView.Rows.Add();
                            targetView.Rows[row].Cells[LISTIDX_CHECKBOX].Value = LISTCHECK_TRUE;
                            // The target column shows the instance, or the target's display name
                            // when the instance is empty.
                            targetView.Rows[row].Cells[LISTIDX_TARGET].Value = ( 0 == data.Instance.Length ) ? data.Target.DisplayName : data.Instance;
                            targetView.Rows[row].Cells[2].Value = data.CounterName;
                            targetView.Rows[row].Cells[3].Value = new CellData( data.Value, data.UnitsString, prefix, "0.00" );
                            // Each row is tagged with its item's key, the key
                            // DoPrivateEventsSummaryChart uses to match series to rows.
                            targetView.Rows[row].Tag = data.Key;
                        }
                    }
                    break;
                case SummaryTableArgs.Event.RenewStorageHost:
                case SummaryTableArgs.Event.RenewStorageGuest:

                    // Storage entries are sorted in place by name; an empty list simply adds no
                    // rows.
                    e.StorageList.Sort( (SummaryStorage obj1, SummaryStorage obj2 ) =>
                    {
                        return obj1.Name.CompareTo( obj2.Name );
                    } );
                    foreach ( SummaryStorage data in e.StorageList )
                    {
                        // Usage is the used share of capacity: capacity 200 with 50 free gives 100
                        // - 100*50/200 = 75.00 ％; zero capacity shows 0 instead of dividing by
                        // zero.
                        double usage = ( 0 == data.Capacity ) ? 0 : 100d - 100d * data.FreeSpace / data.Capacity;
                        int row = targetView.Rows.Add( new object[] {
                            LISTCHECK_TRUE,
                            data.Name,
                            new CellData( usage, "％", SiPrefix.SP_AUTO, "0.00" ),
                            new CellData( (double)data.Capacity, "B", SiPrefix.SP_AUTO, "0.00" ),
                            new CellData( (double)data.FreeSpace, "B", SiPrefix.SP_AUTO, "0.00" ) } );
                        targetView.Rows[row].Tag = data.Key;
                    }
                    break;
            }

            // The current cell is cleared before the previous selection is restored below.
            targetView.CurrentCell = null;

            // Reselects the first rebuilt row whose key equals the saved one; if no row matches,
            // no row is selected by this loop.
            foreach ( DataGridViewRow row in targetView.Rows )
            {
                if ( row.Tag != null && selectedKey == (ChartKey)row.Tag )
                {
                    row.Selected = true;
                    break;
                }
            }

            // Keys that existed before the rebuild get back their old checkbox value; new keys
            // keep LISTCHECK_TRUE from creation.
            foreach ( DataGridViewRow row in targetView.Rows )
            {
                if ( row.Tag != null && checkedMap.ContainsKey( (ChartKey)row.Tag ) )
                {
                    row.Cells[LISTIDX_CHECKBOX].Value = checkedMap[(ChartKey)row.Tag];
                }
            }

            // The saved sort is reapplied only when a column was sorted before, mapping SortOrder
            // to ListSortDirection.
            if ( 0 <= sortColumn && sortOrder != SortOrder.None )
            {
                ListSortDirection direction;
                if ( SortOrder.Ascending == sortOrder )
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    direction = ListSortDirection.Descending;
                }
                targetView.Sort( targetView.Columns[sortColumn], direction );
            }

            // Colours are reapplied after the rows, checks and sort are final, with Line as the
            // second series type, as in the chart handler.
            SetChartColorSummary( targetView, targetChart, chartType, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line );
        }


        /// <summary>
        /// サマリーイベント切替イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsSummaryHistoryLog( object sender, EventArgs arg )
        {
            SummaryHistoryLogArgs e = (SummaryHistoryLogArgs)arg;
            // Only Renew is handled; any other event type does nothing.
            switch ( e.EventType )
            {
                // Each Renew opens a new modeless window with read-only date, property and
                // message columns. The message column fills the remaining width. There is one row
                // per change entry, in list order.
                case SummaryHistoryLogArgs.Event.Renew:

                    string title = e.Title;
                    // Columns and rows are built as parallel lists: the three values of each inner
                    // list line up by position with the three columns.
                    List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
                    List<List<object>> objects = new List<List<object>>();

                    DataGridViewTextBoxColumn columnDateTime = new DataGridViewTextBoxColumn();
                    columnDateTime.Name = "columnDateTime";
                    columnDateTime.Width = 150;
                    columnDateTime.HeaderText = "日時";
                    columnDateTime.ReadOnly = true;
                    columns.Add( columnDateTime );

                    DataGridViewTextBoxColumn columnPropertyName = new DataGridViewTextBoxColumn();
                    columnPropertyName.Name = "columnPropertyName";
                    columnPropertyName.Width = 200;
                    columnPropertyName.HeaderText = "プロパティ";
                    columnPropertyName.ReadOnly = true;
                    columns.Add( columnPropertyName );

                    DataGridViewTextBoxColumn columnMessage = new DataGridViewTextBoxColumn();
                    columnMessage.Name = "columnMessage";
                    columnMessage.Width = 75;
                    columnMessage.HeaderText = "メッセージ";
                    columnMessage.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    columnMessage.ReadOnly = true;
                    columns.Add( columnMessage );

                    foreach ( SummaryInventoryChangeInfo info in e.SummaryChangeInfoList )
                    {
                        objects.Add( new List<object>() { info.Time, info.Name, info.Message } );
                    }

                    new FormTable( title, columns, objects ).Show();
                    break;
            }
        }


        /// <summary>
        /// グラフハードウェアイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void DoPrivateEventsHardwareChart( object sender, EventArgs arg )
        {
            // Each Redraw opens a separate chart window; other event types are ignored.
            HardwareChartArgs e = (HardwareChartArgs)arg;
            switch ( e.EventType )
            {
                case HardwareChartArgs.Event.Redraw:
                    // Every series in the map is switched to Line and tagged with its key before
                    // the window is opened.
                    foreach ( KeyValuePair<ChartKey, ChartData> data in e.ChartDataMap )
                    {
                        data.Value.ChartSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                        data.Value.ChartSeries.Tag = data.Key;
                    }
                    // FormChart receives the database last stored by DoPrivateEventsArchiveDb, an
                    // empty string and the series map just prepared.
                    new FormChart( _ArchiveDb, "", e.ChartDataMap ).Show();
                    break;
            }
        }
        #endregion
    }
}
