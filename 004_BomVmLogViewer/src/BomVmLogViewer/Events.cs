/*
 * Central event hub in which each public event has a Set, Show or Do method that wraps its
 * arguments in the matching args class from AllEventArgs and raises the event. Raising is
 * synchronous on the calling thread, so all handlers have run when the method returns, and any
 * thread marshalling is left to the handlers. Every event is a plain EventHandler, so a handler
 * receives EventArgs and must cast it to the class its raiser builds. The optional sender defaults
 * to null.
 */
using System;
using System.Collections.Generic;
using BomVmCommon;

namespace BomVmLogViewer
{
    /// <summary>
    /// 汎用的に使われるイベントハンドラである。
    /// </summary>
    public class Events
    {
        /// <summary>
        /// マネージャー関連イベント
        /// </summary>
        public event EventHandler CurrentTarget;
        public event EventHandler ArchiveDb;
        public event EventHandler TaskLogText;
        public event EventHandler UpdateTimeText;
        public event EventHandler TreeNode;
        public event EventHandler MessageBox;
        public event EventHandler TabManager;

        /// <summary>
        /// サマリ関連イベント
        /// renew:データ更新(変更箇所のみ)
        /// redrow:データ更新(画面描写)
        /// clear:データクリア
        /// </summary>
        public event EventHandler SummaryInventory;
        public event EventHandler SummaryChart;
        public event EventHandler SummaryTable;
        public event EventHandler SummaryHistoryLog;

        /// <summary>
        /// ハードウェア＞パフォーマンスイベント
        /// redrow:データ更新(画面描写)
        /// clear:データ更新(に伴う、データクリア)
        /// </summary>
        public event EventHandler HardwareChart;

        /// <summary>
        /// ハードウェア＞ステータスイベント
        /// renew:データ更新(変更箇所のみ)
        /// clear:データクリア
        /// </summary>
        public event EventHandler HardwareStatus;

        /// <summary>
        /// ハードウェア＞変更ログイベント
        /// renew:データ更新(変更箇所のみ)
        /// clear:データクリア
        /// </summary>
        public event EventHandler HardwareHistoryLog;

        /// <summary>
        /// パフォーマンスビュー関連イベント
        /// </summary>
        public event EventHandler PerformanceTrackBar;
        public event EventHandler PerformanceChartType;
        public event EventHandler PerformanceChart;
        public event EventHandler PerformanceTable;
        public event EventHandler CustomEvent;

        //表示系のメソッド実行のためのイベントに関すること
        //UI側からの、同期処理の呼び出し

        public void SetCurrentTarget(ViewTarget target, object sender = null)
        {
            // Raises the event by calling the delegate directly, so at least one handler must be
            // subscribed first. With none the delegate is null and the call throws
            // NullReferenceException, and every raiser below follows the same rule.
            CurrentTarget(sender, new CurrentTargetArgs(target));
        }

        public void SetArchiveDb(ArchiveDb archiveDb, object sender = null)
        {
            ArchiveDb(sender, new ArchiveDbArgs(archiveDb));
        }

        public void SetUpdateTimeText(string message, object sender = null)
        {
            UpdateTimeText(sender, new UpdateTimeTextArgs(message));
        }

        public void SetTaskLogText(string message, object sender = null)
        {
            TaskLogText(sender, new TaskLogTextArgs(message));
        }

        public void ShowMessageBox(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon, object sender = null)
        {
            // The method returns void, so whichever button the user picks is not returned to the
            // caller through this call.
            MessageBox(sender, new MessaegBoxArgs(text, caption, buttons, icon));
        }

        public void DoTreeNode(TreeNodeArgs.Event eventType, List<TargetStatus> targets, object sender = null)
        {
            TreeNode(sender, new TreeNodeArgs(eventType, targets));
        }

        public void DoTabManagerEvent(TabManagerArgs.Event eventType, object sender = null)
        {
            TabManager(sender, new TabManagerArgs(eventType));
        }

        //・サマリ＞台数
        public void DoSummaryInventoryEvent(SummaryInventoryArgs.Event eventType, List<SummaryInventory> summaryInventoryList, object sender = null)
        {
            // Calling Invoke on the delegate behaves the same as the direct calls elsewhere,
            // including throwing when nothing is subscribed.
            SummaryInventory.Invoke(sender, new SummaryInventoryArgs(eventType, summaryInventoryList));
        }

        //サマリ＞パフォーマンス
        //SummaryChartView
        public void DoSummaryChartEvent(SummaryChartArgs.Event eventType, Dictionary<ChartKey, ChartData> chartDataMap, object sender = null)
        {
            SummaryChart(sender, new SummaryChartArgs(eventType, chartDataMap));
        }

        //SummaryTableView
        public void DoSummaryTableEvent(SummaryTableArgs.Event eventType, List<SummaryPerformance> performanceDataList, object sender = null)
        {
            // This overload leaves both TargetList and StorageList null in the args.
            SummaryTable(sender, new SummaryTableArgs(eventType, performanceDataList));
        }
        public void DoSummaryTableEvent(SummaryTableArgs.Event eventType, List<SummaryPerformance> performanceDataList, List<ViewTarget> targetList, object sender = null)
        {
            // Same as the overload above, but it also passes targetList through.
            SummaryTable(sender, new SummaryTableArgs(eventType, performanceDataList, targetList));
        }
        public void DoSummaryTableEvent(SummaryTableArgs.Event eventType, List<SummaryStorage> storageList, object sender = null)
        {
            // Storage overload: the handler receives StorageList set, with PerformanceDataList and
            // TargetList null.
            SummaryTable(sender, new SummaryTableArgs(eventType, storageList));
        }

        //サマリ＞変更ログ
        public void DoSummaryHistoryLogEvent(SummaryHistoryLogArgs.Event eventType, string title, List<SummaryInventoryChangeInfo> summaryChangeInfos, object sender = null)
        {
            SummaryHistoryLog(sender, new SummaryHistoryLogArgs(eventType, title, summaryChangeInfos));
        }

        //ハードウェア＞パフォーマンス
        public void DoHardwareChartEvent(HardwareChartArgs.Event eventType, Dictionary<ChartKey, ChartData> chartDataMap, object sender = null)
        {
            HardwareChart(sender, new HardwareChartArgs(eventType, chartDataMap));
        }

        //ハードウェア＞ステータス
        public void DoHardwareStatusEvent(HardwareStatusArgs.Event eventType, List<HardwareStatus> hardwareInfos, object sender = null)
        {
            HardwareStatus.Invoke(sender, new HardwareStatusArgs(eventType, hardwareInfos));
        }

        //ハードウェア＞変更ログ
        public void DoHardwareHistoryLogEvent(HardwareHistoryLogArgs.Event eventType, List<HardwareChangeInfo> hardwareChangeInfos, object sender = null)
        {
            HardwareHistoryLog(sender, new HardwareHistoryLogArgs(eventType, hardwareChangeInfos));
        }

        //パフォーマンスビュー

        public void DoPerformanceTrackBarEvent(PerformanceTrackBarArgs.Event eventType, object sender = null)
        {
            // Carries only the event type.
            PerformanceTrackBar(sender, new PerformanceTrackBarArgs(eventType));
        }

        public void DoPerformanceChartTypeEvent(Int32 index, PerformanceChartTypeArgs.Event eventType, List<string> unitStringList, object sender = null)
        {
            PerformanceChartType(sender, new PerformanceChartTypeArgs(index, eventType, unitStringList));
        }

        public void DoPerformanceChartEvent(Int32 index, PerformanceChartArgs.Event eventType, object sender = null)
        {
            // Passes null for info, which PerformanceChartArgs turns into
            // default(PerformanceInfo).
            PerformanceChart(sender, new PerformanceChartArgs(index, eventType, null));
        }

        public void DoPerformanceChartEvent(Int32 index, PerformanceChartArgs.Event eventType, PerformanceInfo info, object sender = null)
        {
            // info is wrapped as a nullable and unwrapped again, so Info holds the value exactly
            // as passed.
            PerformanceChart(sender, new PerformanceChartArgs(index, eventType, info));
        }

        public void DoPerformanceTableEvent(Int32 index, PerformanceTableArgs.Event eventType, object sender = null)
        {
            // Passes null for info, which PerformanceTableArgs turns into
            // default(PerformanceInfo).
            PerformanceTable(sender, new PerformanceTableArgs(index, eventType, null));
        }

        public void DoPerformanceTableEvent(Int32 index, PerformanceTableArgs.Event eventType, PerformanceInfo info, object sender = null)
        {
            PerformanceTable(sender, new PerformanceTableArgs(index, eventType, info));
        }


        public void DoCustomEvent( Delegate method, Object[] args, Object sender = null)
        {
            // Keeps the caller's sender, and Arguments is the given array itself, which may be
            // null.
            CustomEvent(sender, new CustomEventArgs(method, args));
        }
        public void DoCustomEvent(Delegate method, params Object[] args)
        {
            // In params form, loose arguments are gathered into a new array and sender is always
            // null. A call with an object[] plus a sender binds to the overload above in its
            // normal form, and a call with only an array gets a null sender either way.
            CustomEvent(null, new CustomEventArgs(method, args));
        }
    }
}
