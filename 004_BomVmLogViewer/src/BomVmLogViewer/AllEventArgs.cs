/*
 * Defines the payload classes passed through the EventHandler events of Events, one class per
 * event. Each class is a plain holder with public mutable fields that its constructor fills once,
 * without validation, so a null list or string is passed on as given. Most classes carry a nested
 * Event enum that tells the subscriber which action to take, such as redraw or clear, or host or
 * guest, together with the data for that action. Subscribers receive them as EventArgs and must
 * cast to the matching class before reading the fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BomVmCommon;

namespace BomVmLogViewer
{
    /// <summary>
    /// サマリ-パフォーマンス用
    /// </summary>

    public class CurrentTargetArgs : EventArgs
    {
        /// <summary>
        /// Holds the target given to Events.SetCurrentTarget; it is stored as passed, null
        /// included.
        /// </summary>
        public ViewTarget Target;
        public CurrentTargetArgs(ViewTarget target) { Target = target; }
    }

    /// <summary>
    /// マネージャー関連
    /// </summary>

    public class ArchiveDbArgs : EventArgs
    {
        /// <summary>
        /// Holds the database object given to Events.SetArchiveDb, stored without any check.
        /// </summary>
        public ArchiveDb ArchiveDataBase;
        public ArchiveDbArgs(ArchiveDb archiveDataBase) { ArchiveDataBase = archiveDataBase; }
    }
    public class UpdateTimeTextArgs : EventArgs
    {
        /// <summary>
        /// Holds the message given to Events.SetUpdateTimeText, passed on unchanged.
        /// </summary>
        public string Message;
        public UpdateTimeTextArgs(string message) { Message = message; }
    }
    public class TaskLogTextArgs : EventArgs
    {
        /// <summary>
        /// Same shape as UpdateTimeTextArgs, but raised only through the TaskLogText event.
        /// </summary>
        public string Message;
        public TaskLogTextArgs(string message) { Message = message; }
    }

    public class TreeNodeArgs : EventArgs
    {
        public enum Event
        {
            Redrow,
            Reset,
        }
        /// <summary>
        /// Tells the handler whether the list is meant for Redrow or Reset.
        /// </summary>
        public Event EventType;
        /// <summary>
        /// Holds the caller's List instance itself, so changes the caller makes to it after raising
        /// are visible to any handler still holding these args.
        /// </summary>
        public List<TargetStatus> TargetList;

        public TreeNodeArgs(TreeNodeArgs.Event eventType, List<TargetStatus> targets)
        {
            EventType = eventType;
            TargetList = targets;
        }
    }

    /// <summary>
    /// Carries the four values that Events.ShowMessageBox receives, with the button set and icon
    /// kept as the Windows Forms MessageBoxButtons and MessageBoxIcon enums.
    /// </summary>
    public class MessaegBoxArgs : EventArgs
    {
        public string Text;
        public string Caption;
        public MessageBoxButtons Buttons;
        public MessageBoxIcon Icon;
        public MessaegBoxArgs(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
        }
    }

    public class TabManagerArgs : EventArgs
    {
        /// <summary>
        /// Holds only an action, host or guest, and no data.
        /// </summary>
        public enum Event
        {
            ShowHost,
            ShowGuest,
        }
        public Event EventType;

        public TabManagerArgs(TabManagerArgs.Event eventType) {
            EventType = eventType;
        }
    }

    /// <summary>
    /// サマリ＞台数
    /// </summary>
    public class SummaryInventoryArgs : EventArgs
    {
        /// <summary>
        /// Renew and Clear each come in a host form and a guest form, and the inventory list is
        /// carried alongside whichever is chosen.
        /// </summary>
        public enum Event
        {
            RenewHost,
            RenewGuest,
            ClearHost,
            ClearGuest,
        }
        public Event EventType;
        public List<SummaryInventory> SummaryInventoryList;

        public SummaryInventoryArgs(SummaryInventoryArgs.Event eventType, List<SummaryInventory> summaryInventoryList)
        {
            EventType = eventType;
            SummaryInventoryList = summaryInventoryList;
        }
    }

    /// <summary>
    /// サマリ＞パフォーマンス
    /// </summary>
    
    //SummaryChart
    public class SummaryChartArgs : EventArgs
    {
        /// <summary>
        /// Redraw members come first and Clear members follow in the same metric order, so each
        /// ClearX is its RedrawX plus 10 (RedrawCpuHost is 0, ClearCpuHost is 10). Inserting or
        /// reordering members changes these numbers.
        /// </summary>
        public enum Event
        {
            RedrawCpuHost,
            RedrawCpuGuest,
            RedrawMemoryHost,
            RedrawMemoryGuest,
            RedrawNetworkHost,
            RedrawNetworkGuest,
            RedrawDiskHost,
            RedrawDiskGuest,
            RedrawStorageHost,
            RedrawStorageGuest,

            ClearCpuHost,
            ClearCpuGuest,
            ClearMemoryHost,
            ClearMemoryGuest,
            ClearNetworkHost,
            ClearNetworkGuest,
            ClearDiskHost,
            ClearDiskGuest,
            ClearStorageHost,
            ClearStorageGuest,
        }
        public Event EventType;
        /// <summary>
        /// Holds the caller's Dictionary instance, so it is shared with the raiser and not copied.
        /// </summary>
        public Dictionary<ChartKey, ChartData> ChartDataMap;

        public SummaryChartArgs(SummaryChartArgs.Event eventType, Dictionary<ChartKey, ChartData> chartDataMap)
        {
            EventType = eventType;
            ChartDataMap = chartDataMap;
        }
    }

    //SummaryTable
    public class SummaryTableArgs : EventArgs
    {
        //データ追加時は、event を渡さない
        //データ表示しない時は、event を渡す
        public enum Event
        {
            RenewCpuHost,
            RenewCpuGuest,
            RenewMemoryHost,
            RenewMemoryGuest,
            RenewNetworkHost,
            RenewNetworkGuest,
            RenewDiskHost,
            RenewDiskGuest,
            RenewStorageHost,
            RenewStorageGuest,

            ClearCpuHost,
            ClearCpuGuest,
            ClearMemoryHost,
            ClearMemoryGuest,
            ClearNetworkHost,
            ClearNetworkGuest,
            ClearDiskHost,
            ClearDiskGuest,
            ClearStorageHost,
            ClearStorageGuest,
        }
        public Event EventType;
        public List<SummaryPerformance> PerformanceDataList;
        public List<SummaryStorage> StorageList;
        public List<ViewTarget> TargetList;

        /// <summary>
        /// Performance constructor. It leaves StorageList null, and when targetList is omitted
        /// TargetList is null as well.
        /// </summary>
        public SummaryTableArgs(SummaryTableArgs.Event eventType, List<SummaryPerformance> performanceDataList, List<ViewTarget> targetList = null)
        {
            EventType = eventType;
            PerformanceDataList = performanceDataList;
            TargetList = targetList;
        }
        /// <summary>
        /// Storage constructor. It leaves PerformanceDataList and TargetList null, so a handler can
        /// tell which constructor built the args by which list is set, unless the list passed was
        /// itself null.
        /// </summary>
        public SummaryTableArgs(SummaryTableArgs.Event eventType, List<SummaryStorage> storageList)
        {
            EventType = eventType;
            StorageList = storageList;
        }
    }
    

    /// <summary>
    /// サマリ＞変更ログ
    /// </summary>
    public class SummaryHistoryLogArgs : EventArgs
    {
        public enum Event
        {
            Renew,
            Clear,
        }
        public Event EventType;
        /// <summary>
        /// The title travels next to the change list and is stored as given.
        /// </summary>
        public string Title;
        public List<SummaryInventoryChangeInfo> SummaryChangeInfoList;

        public SummaryHistoryLogArgs(SummaryHistoryLogArgs.Event eventType, string title, List<SummaryInventoryChangeInfo> summaryChangeInfos)
        {
            EventType = eventType;
            Title = title;
            SummaryChangeInfoList = summaryChangeInfos;
        }
    }

    /// <summary>
    /// ハードウェア＞パフォーマンス
    /// </summary>
    public class HardwareChartArgs : EventArgs
    {
        public enum Event
        {
            Redraw,
            Clear,
        }
        /// <summary>
        /// Only Redraw and Clear exist here; the summary split by metric and by host or guest does
        /// not apply.
        /// </summary>
        public Event EventType;
        public Dictionary<ChartKey, ChartData> ChartDataMap;

        public HardwareChartArgs(HardwareChartArgs.Event eventType, Dictionary<ChartKey, ChartData> chartDataMap)
        {
            EventType = eventType;
            ChartDataMap = chartDataMap;
        }
    }


    /// <summary>
    /// ハードウェア＞ステータス
    /// </summary>
    public class HardwareStatusArgs : EventArgs
    {
        public enum Event
        {
            Renew,
            Clear,
        }
        public Event EventType;
        public List<HardwareStatus> HardwareStatusList;

        public HardwareStatusArgs(HardwareStatusArgs.Event eventType, List<HardwareStatus> hardwareStatusList)
        {
            EventType = eventType;
            HardwareStatusList = hardwareStatusList;
        }
    }

    /// <summary>
    /// ハードウェア＞変更ログ
    /// </summary>
    public class HardwareHistoryLogArgs : EventArgs
    {
        /// <summary>
        /// This is the only hardware args class whose update action is Append rather than Renew or
        /// Redraw.
        /// </summary>
        public enum Event
        {
            Append,
            Clear,
        }
        public Event EventType;
        public List<HardwareChangeInfo> HardwareChangeInfoList;

        public HardwareHistoryLogArgs(HardwareHistoryLogArgs.Event eventType, List<HardwareChangeInfo> hardwareChangeInfos)
        {
            EventType = eventType;
            HardwareChangeInfoList = hardwareChangeInfos;
        }
    }

    /// <summary>
    /// パフォーマンスビュー用
    /// </summary>

    public class PerformanceTrackBarArgs : EventArgs
    {
        public enum Event
        {
            /// <summary>
            /// Reset is the only member, so the event type carries no choice yet.
            /// </summary>
            Reset,
        }
        public Event EventType;

        public PerformanceTrackBarArgs(PerformanceTrackBarArgs.Event eventType) {
            EventType = eventType;
        }
    }

    public class PerformanceChartTypeArgs : EventArgs
    {
        public enum Event
        {
            Reset,
        }
        /// <summary>
        /// Index is stored as passed, without any range check.
        /// </summary>
        public Int32 Index;
        public Event EventType;
        public List<string> UnitStringList;

        public PerformanceChartTypeArgs(Int32 index, PerformanceChartTypeArgs.Event eventType, List<string> unitStringList)
        {
            Index = index;
            EventType = eventType;
            UnitStringList = unitStringList;
        }
    }

    public class PerformanceChartArgs : EventArgs
    {
        public enum Event
        {
            Redrow,
            Clear,
        }
        public Int32 Index;
        public Event EventType;
        public PerformanceInfo Info;

        /// <summary>
        /// info is a nullable struct, and GetValueOrDefault turns null into
        /// default(PerformanceInfo). Info therefore always holds a value, and a handler cannot tell
        /// a missing info from one whose fields are all default. The Events overloads that take no
        /// info pass null and end here.
        /// </summary>
        public PerformanceChartArgs(Int32 index, PerformanceChartArgs.Event eventType, PerformanceInfo? info)
        {
            Index = index;
            EventType = eventType;
            Info = info.GetValueOrDefault();
        }
    }

    public class PerformanceTableArgs : EventArgs
    {
        public enum Event
        {
            Redrow,
            Clear,
        }
        public Int32 Index;
        public Event EventType;
        public PerformanceInfo Info;

        public PerformanceTableArgs(Int32 index, PerformanceTableArgs.Event eventType, PerformanceInfo? info)
        {
            Index = index;
            EventType = eventType;
            // Same null handling as PerformanceChartArgs: a null info becomes
            // default(PerformanceInfo).
            Info = info.GetValueOrDefault();
        }
    }

    /// <summary>
    /// 汎用イベント
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
        /// <summary>
        /// Method is an untyped Delegate, and nothing here checks that Arguments match its
        /// parameters in count or type.
        /// </summary>
        public Delegate Method;
        public object[] Arguments;

        public CustomEventArgs(Delegate method, object[] arguments)
        {
            Method = method;
            Arguments = arguments;
        }
    }
}
