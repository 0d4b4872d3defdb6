/*
 * Runs the log viewer's data work on a request queue. DoEvent maps each RequestId to a handler
 * that reads the archive database through _ArchiveDb and reports every result through calls on
 * _Events. Initialize must run first to create the ArchiveDb for the connection mode, and
 * Redraw_TargetTree must then fill _TargetList, because most handlers return without work while
 * either is null. Summary, performance and hardware charts are cached as ChartData dictionaries
 * between requests. Each redraw trims points older than its window and fetches only data after the
 * newest cached point. The chart data is cloned before it is handed to _Events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using BomVmCommon;

namespace BomVmLogViewer
{
    /// <summary>
    /// Subclass of RequestQueue whose DoEvent override is the entry point for queued requests.
    /// QueuePush, from the base, is used to enqueue follow-up work, such as the summary redraw
    /// after a target change, with a priority and an after-method.
    /// </summary>
    public class RequestManage : RequestQueue
    {
        /// <summary>
        /// _Events is the only outlet to the UI: task log text, the target tree, tabs, charts,
        /// tables and message boxes are all driven through it. Many calls pass the calling method's
        /// name as their last string argument.
        /// </summary>
        private Events      _Events;

        /// <summary>
        /// Stays null until DoEvent_Initialize matches a connection mode. Each DoEvent_ handler
        /// below except DoEvent_Initialize starts by returning when it is null, so requests
        /// processed before initialization have no effect.
        /// </summary>
        private ArchiveDb   _ArchiveDb;

        /// <summary>
        /// Starts as ViewTarget("", "") and is replaced only in DoEvent_ChangeTarget. The summary
        /// handlers use its IsHostAgent() to choose between the host and guest paths. Performance
        /// reload and registration use it as the target whose counters are loaded and stored.
        /// </summary>
        private ViewTarget  _CurrentTarget;

        /// <summary>
        /// True from construction until RenewSummaryInventoryHost first finds
        /// config.product.version; it is then set to false, so Property.SetPerformanceCounter
        /// receives the version once per RequestManage instance.
        /// </summary>
        private bool        _EsxVersionCheck;

        // アーカイブ状態
        private List<ViewTarget>    _TargetList;

        // サマリーインベントリ
        private Dictionary<ChartKey, ChartData>     _ChartRegistCPU     = new Dictionary<ChartKey, ChartData>();
        /// <summary>
        /// The host chart registers (CPU above, then memory, network and disk) map each ChartKey to
        /// its cached series. RenewSummaryPerformanceChartHost reuses them across redraws so that
        /// only new points are appended, and SummaryInitializeHost empties them.
        /// </summary>
        private Dictionary<ChartKey, ChartData>     _ChartRegistMemory  = new Dictionary<ChartKey, ChartData>();
        private Dictionary<ChartKey, ChartData>     _ChartRegistNetwork = new Dictionary<ChartKey, ChartData>();
        private Dictionary<ChartKey, ChartData>     _ChartRegistDisk    = new Dictionary<ChartKey, ChartData>();

        // サマリーインベントリ（ゲスト用）
        private Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>     _ChartRegistCPU_Guest     = new Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>();
        /// <summary>
        /// The guest registers add an outer level keyed by ViewTarget, so each guest keeps its own
        /// cached series. The inner dictionary is created on first use in
        /// RenewSummaryPerformanceChartGuest, and SummaryInitializeGuest drops all guests together.
        /// </summary>
        private Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>     _ChartRegistMemory_Guest  = new Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>();
        private Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>     _ChartRegistNetwork_Guest = new Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>();
        private Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>     _ChartRegistDisk_Guest    = new Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>();

        /// <summary>
        /// The storage registers follow the same host and per-guest split, but they are filled by
        /// RenewSummaryStorageChartHost and RenewSummaryStorageChartGuest from storage series
        /// instead of counters.
        /// </summary>
        private Dictionary<ChartKey, ChartData>     _ChartRegistStrage = new Dictionary<ChartKey, ChartData>();
        private Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>> _ChartRegistStrage_Guest = new Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>>();

        // クリック時処理用
        private Dictionary<Int32, PerformanceInfo>  _ChartPerformanceInfo  = new Dictionary<Int32, PerformanceInfo>();

        // Hardware Healthy 
        private DateTime? _HardWareLogLastTime;

        /// <summary>
        /// 
        /// </summary>
        public RequestManage(Events events) : base()
        {
            // The constructor only stores references and defaults and does no database work. An
            // Initialize request must therefore be processed before any other request can have an
            // effect.
            _Events     = events;

            _ArchiveDb  = null;

            // アーカイブ状態
            _CurrentTarget = new ViewTarget("", "");

            // パフォーマンスカウンター番号レジストリ使用判定
            _EsxVersionCheck = true;
        }

        /// <summary>
        /// DoEventメソッド
        /// </summary>
        /// <param name="requestId">リクエストの種別</param>
        /// <param name="methodArgs">引数</param>
        protected override void DoEvent(RequestIdBase requestId, params object[] methodArgs)
        {
            // Each case casts methodArgs by position, so the caller that pushes the request must
            // supply the exact types and count. For example, Regist_Performance needs an Int32
            // panel index, a Dictionary<ulong, List<string>> from counter ID to instance names,
            // and begin and end DateTime values. A wrong type throws InvalidCastException and too
            // few arguments throw IndexOutOfRangeException. A RequestId not listed here falls
            // through and does nothing. Handlers report failures by throwing, and DoEvent does not
            // catch the exceptions.
            switch (requestId)
            {
                case RequestId.UserMethod:
                    // ユーザーメソッドの呼び出し
                    DoEvent_UserMethod(methodArgs);
                    break;

                case RequestId.Initialize:
                    // 初期化
                    DoEvent_Initialize();
                    break;

                case RequestId.Change_Target:
                    // ターゲットの選択変化
                        DoEvent_ChangeTarget((ViewTarget)methodArgs[0]);
                    break;

                case RequestId.Change_Property:
                    // プロパティの値が変化した
                    DoEvent_ChangeProperty((Boolean)methodArgs[0],
                                           (Boolean)methodArgs[1],
                                           (Boolean)methodArgs[2],
                                           (Boolean)methodArgs[3]);
                    break;

                case RequestId.Redraw_TargetTree:
                    // ターゲット一覧再描画
                    DoEvent_RedrawTargetTree();
                    break;

                case RequestId.Redraw_Summary:
                    // サマリ再描画
                    DoEvent_RedrawSummary();
                    break;

                case RequestId.Redraw_Performance:
                    // パフォーマンスチャート再描画
                    DoEvent_RedrawPerformance((DateTime)methodArgs[0],
                                              (DateTime)methodArgs[1]);
                    break;

                case RequestId.Reload_Performance:
                    // パフォーマンスチャート再読込
                    DoEvent_ReloadPerformance((DateTime)methodArgs[0],
                                              (DateTime)methodArgs[1]);
                    break;

                case RequestId.Regist_Performance:
                    // パフォーマンス情報の登録
                    DoEvent_RegistPerformance((Int32)methodArgs[0],
                                              (Dictionary<ulong, List<string>>)methodArgs[1],
                                              (DateTime)methodArgs[2],
                                              (DateTime)methodArgs[3]);
                    break;

                case RequestId.Redraw_Hardware:
                    // ハードウェア再描画
                    DoEvent_RedrawHardware();
                    break;

                case RequestId.Redraw_HardwareChart:
                    // ハードウェアチャート再描画
                    DoEvent_RedrawHardwareChart((String)methodArgs[0],
                                                (String)methodArgs[1],
                                                (DateTime)methodArgs[2],
                                                (DateTime)methodArgs[3]);
                    break;

                case RequestId.Redraw_SummaryHistoryLog:
                    // サマリ履歴再描画
                    DoEvent_RedrawSummaryHistoryLog();
                    break;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected void DoEvent_Initialize()
        {
            // The connection mode decides which ArchiveDb implementation is created. Both helper
            // modes create ArchiveDbHelper: the local mode passes only the instance ID, and the
            // remote mode adds server, port, user mode and password. CM_ARCHIVE_SERVER creates
            // ArchiveDbArchiveServer with the source computer and Property.PasswordPlain. Any
            // other mode leaves _ArchiveDb unchanged, which on a first call means null, so later
            // requests become no-ops.
            switch (Property.ConnectionMode)
            {
                case Property.ConnectionType.CM_LOCAL_HELPER:
                    // ローカルヘルパーモード
                    _ArchiveDb = new ArchiveDbHelper(Property.BomInstanceId);
                    break;

                case Property.ConnectionType.CM_REMOTE_HELPER:
                    // リモートヘルパーモード
                    _ArchiveDb = new ArchiveDbHelper(Property.BomInstanceId,
                                                     Property.Server,
                                                     Property.HelperPort,
                                                     Property.UserMode,
                                                     Property.Password);
                    break;

                case Property.ConnectionType.CM_ARCHIVE_SERVER:
                    // BOMマシン直リンクモード
                    _ArchiveDb = new ArchiveDbArchiveServer(Property.SourceComputer,
                                                            Property.BomInstanceId,
                                                            Property.Server,
                                                            "bom6_archive",
                                                            Property.User,
                                                            Property.PasswordPlain,
                                                            5,
                                                            Property.SqlCommandTimeout);
                    break;
            }

            // The new ArchiveDb, or null if no mode matched, is also handed to _Events. The
            // handlers here keep using their own reference in _ArchiveDb.
            _Events.SetArchiveDb(_ArchiveDb, "DoEvent_Initialize");
        }

        /// <summary>
        /// ターゲットの選択が変化した
        /// </summary>
        /// <param name="target">選択されたターゲット（ホストorゲスト）</param>
        protected void DoEvent_ChangeTarget(ViewTarget target)
        {
            // Before a database exists and the target list has been read once, the request is
            // dropped and _CurrentTarget is not updated.
            if ((_ArchiveDb == null) || (_TargetList == null))
            {
                return;
            }

            // lastTarger holds the previous selection. Clearing the guest summary, raising the
            // ShowGuest tab event and PerformanceInitialize run only when the selection actually
            // differs from it. Selecting the same target again still queues a summary redraw and
            // resets the trackbar.
            ViewTarget lastTarger = _CurrentTarget;

            _CurrentTarget = target;
            _Events.SetCurrentTarget(target, "DoEvent_ChangeTarget");

            // A host target always raises ShowHost, even when it is selected again, and its host
            // caches are not cleared here. A guest target clears every guest summary cache and
            // raises ShowGuest only when it differs from the previous target.
            if (true == target.IsHostAgent())
            {
                // ターゲットがホストになった
                _Events.DoTabManagerEvent(TabManagerArgs.Event.ShowHost, "DoEvent_ChangeTarget");
            }
            else if (lastTarger != target)
            {
                // ターゲットがゲストになった
                SummaryInitializeGuest();

                _Events.DoTabManagerEvent(TabManagerArgs.Event.ShowGuest, "DoEvent_ChangeTarget");
            }

            // サマリ情報再読込
            QueuePush(new RequestMethodData( requestid : RequestId.Redraw_Summary, args : null
                                            ,aftermethod : delegate(Exception ex)
                                            {
                                                if (null != ex)
                                                {
                                                    _Events.ShowMessageBox(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, "DoEvent_ChangeTarget");
                                                }
                                            }
                                            ),
                      prio : Priority.LOW);

            // Each PerformanceInfo records its own target, so a change of selection drops every
            // panel registration. The trackbar Reset below is sent in every case, changed or not.
            if (lastTarger != target)
            {
                PerformanceInitialize();
            }

            // パフォーマンスチャートの再描画
            _Events.DoPerformanceTrackBarEvent(PerformanceTrackBarArgs.Event.Reset, null);
        }

        /// <summary>
        /// プロパティの値が変化した
        /// </summary>
        protected void DoEvent_ChangeProperty(Boolean isChangedGeneric,
                                              Boolean isChangedSummary,
                                              Boolean isChangedPerformance,
                                              Boolean isChangedHardware)
        {
            // Each flag selects a group of views to rebuild. Generic or summary changes clear both
            // host and guest summary caches and redraw the summary synchronously. Generic or
            // performance changes clear every performance panel and reset the trackbar.
            if ((null == _ArchiveDb) || (null == _TargetList))
            {
                return;
            }

            if (true == isChangedGeneric || true == isChangedSummary)
            {
                // サマリー関連の再描画
                SummaryInitializeHost();
                SummaryInitializeGuest();

                // Clearing first means the chart registers are empty, so the chart methods fetch
                // their full window instead of appending to series built under the previous
                // settings.
                DoEvent_RedrawSummary();
            }

            if (true == isChangedGeneric || true == isChangedPerformance)
            {
                // パフォーマンス関連の再描画
                PerformanceInitialize();

                // パフォーマンスチャートの再描画
                _Events.DoPerformanceTrackBarEvent(PerformanceTrackBarArgs.Event.Reset, null);
            }
        }

        /// <summary>
        /// ターゲットリストの再描画
        /// </summary>
        protected void DoEvent_RedrawTargetTree()
        {
            if (_ArchiveDb == null)
            {
                return;
            }

            // The old list is copied because CheckTargetChange removes entries from its first
            // argument. The old list object may already have been handed to _Events by
            // RenewSummaryPerformanceTableHost.
            List<ViewTarget> lastTargetList = null;

            if (_TargetList != null)
            {
                lastTargetList = new List<ViewTarget>(_TargetList);
            }

            // A fresh list replaces _TargetList before the fetch. If GetTargets fails and the
            // method throws, _TargetList is left empty rather than holding the previous entries.
            _TargetList = new List<ViewTarget>();

            // 最新のターゲット一覧取得
            _Events.SetTaskLogText("ターゲットリスト取得中");

            // A null result means the query failed. The text of LastErrorMessage is appended to
            // the thrown message.
            List<ArchiveDb.Target> targetList = _ArchiveDb.GetTargets();

            if (null == targetList)
            {
                throw new Exception("ターゲットリスト情報の取得に失敗しました。\n" +  _ArchiveDb.LastErrorMessage);
            }

            foreach (ArchiveDb.Target targeInfo in targetList)
            {
                _TargetList.Add(new ViewTarget(targeInfo));
            }

            // The tree is reset only when the target list changed and the current target is a host
            // that is missing from the new list. With a guest selection, or when the host is still
            // listed, the tree keeps its selection, and _CurrentTarget is never changed here.
            if (true == CheckTargetChange(lastTargetList, _TargetList))
            {
                /* アーカイブ状態が変化していた */
                if (true == _CurrentTarget.IsHostAgent())
                {
                    Boolean targetMatch = false;

                    // The loop keeps scanning after a match; it only records whether any entry
                    // equals _CurrentTarget.
                    foreach (ViewTarget listTarget in _TargetList)
                    {
                        // 前回と選択値が同じだった
                        if (listTarget == _CurrentTarget)
                        {
                            targetMatch = true;
                        }
                    }

                    if (false == targetMatch)
                    {
                        // 前回情報が消えていた
                        _Events.DoTreeNode(TreeNodeArgs.Event.Reset, null, "DoEvent_RenewData");
                    }
                }
            }

            // ターゲット一覧を再描画
            RenewTargetTree(_ArchiveDb, _TargetList);

            // With no targets in the archive, the host and guest summaries, the performance panels
            // and the hardware panels are all cleared, and the update time text is blanked.
            // _TargetList stays an empty, non-null list, so later handlers still pass their null
            // checks.
            if (0 == _TargetList.Count)
            {
                // インベントリ情報なし
                SummaryInitializeHost();
                SummaryInitializeGuest();
                PerformanceInitialize();
                HardwareInitialize();

                _Events.SetUpdateTimeText("", "DoEvent_RedrawTargetTree");
            }

            _Events.SetTaskLogText("");
        }

        /// <summary>
        /// サマリの再描画
        /// </summary>
        protected void DoEvent_RedrawSummary()
        {
            if ((null == _ArchiveDb) || (null == _TargetList))
            {
                return;
            }

            _Events.SetTaskLogText("最終更新日時取得中");
            // The window ends at the inventory's last update time, or at the current time when
            // that is unavailable, and starts SummaryOutPutScale earlier. For example, a last
            // update of 12:00 with a 24-hour scale gives a window starting at 12:00 the day
            // before. Only the start is passed on, so the summary charts are left with an open
            // end.
            DateTime? lastUpdate = _ArchiveDb.GetInventoryUpdatedDateTime();
            if ( null == lastUpdate )
            {
                // 更新時間取得できず、現在時刻を更新時刻として動作する
                lastUpdate = DateTime.Now;
            }

            // 取得時間
            DateTime beginDateTime = lastUpdate.Value - Property.SummaryOutPutScale;

            // The kind of the current target decides the path. The host path covers every listed
            // target in its tables and charts; the guest path covers only the selected guest.
            if (true == _CurrentTarget.IsHostAgent())
            {
                // ターゲットがホスト
                RenewSummaryHost(_CurrentTarget, beginDateTime);
            }
            else
            {
                // ターゲットがゲスト
                RenewSummaryGuest(_CurrentTarget, beginDateTime);
            }

            // When the database gave no update time, lastUpdate holds the fallback current time,
            // so the label then shows the moment of this redraw.
            _Events.SetUpdateTimeText("更新日時：" + lastUpdate.ToString(), "DoEvent_RenewData");
            _Events.SetTaskLogText("");
        }

        /// <summary>
        /// サマリの再描画
        /// </summary>
        protected void DoEvent_RedrawSummaryHistoryLog()
        {
            if ((null == _ArchiveDb) || (null == _TargetList))
            {
                return;
            }

            // Uses the same window as DoEvent_RedrawSummary. It runs for the current target
            // whatever its kind, and RenewSummaryHistoryLog reports its own progress for each time
            // slice.
            DateTime? lastUpdate = _ArchiveDb.GetInventoryUpdatedDateTime();
            if ( null == lastUpdate )
            {
                // 更新時間取得できず、現在時刻を更新時刻として動作する
                lastUpdate = DateTime.Now;
            }

            // 取得時間
            DateTime beginDateTime = lastUpdate.Value - Property.SummaryOutPutScale;

            RenewSummaryHistoryLog(_ArchiveDb, _CurrentTarget, beginDateTime);

            _Events.SetTaskLogText("");
        }

        /// <summary>
        /// パフォーマンスチャートの再描画
        /// </summary>
        protected void DoEvent_RedrawPerformance(DateTime performanceBeginTime, DateTime performanceEndTime)
        {
            if ((null == _ArchiveDb) || (null == _TargetList))
            {
                return;
            }

            // A performanceEndTime of DateTime.MaxValue marks an open end and is passed on as
            // null. Each panel index below PERFORMANCE_CHART_MAX is redrawn; a panel without a
            // registration returns at once inside RenewPerformanceChart.
            for (int i = 0; i < Property.PERFORMANCE_CHART_MAX; i++)
            {
                DateTime? end = performanceEndTime;
                if (DateTime.MaxValue == performanceEndTime)
                {
                    // 開始時刻取得できず、現在時刻を開始時刻として動作する
                    end = null;
                }

                RenewPerformanceChart(_ArchiveDb, i, performanceBeginTime, end);
            }

            _Events.SetTaskLogText("");
        }

        /// <summary>
        /// パフォーマンスチャートの再読込
        /// </summary>
        protected void DoEvent_ReloadPerformance(DateTime performanceBeginTime, DateTime performanceEndTime)
        {
            if ((null == _ArchiveDb) || (null == _TargetList))
            {
                return;
            }

            // Unlike a redraw, each panel first reloads the counter set stored in Property for the
            // current target. PerformanceDataLoad either registers the panel again with an empty
            // series cache or removes it, so the following RenewPerformanceChart fetches the whole
            // window or skips the panel.
            for (int i = 0; i < Property.PERFORMANCE_CHART_MAX; i++)
            {
                DateTime? end = performanceEndTime;
                if (DateTime.MaxValue == performanceEndTime)
                {
                    // 開始時刻取得できず、現在時刻を開始時刻として動作する
                    end = null;
                }

                PerformanceDataLoad(i,
                                    _CurrentTarget,
                                    performanceBeginTime,
                                    end);

                RenewPerformanceChart(_ArchiveDb, i, performanceBeginTime, end);
            }
        }

        /// <summary>
        /// パフォーマンスチャートの登録
        /// </summary>
        protected void DoEvent_RegistPerformance(Int32 index,
                                                 Dictionary<UInt64, List<String>> regists,
                                                 DateTime performanceBeginTime,
                                                 DateTime performanceEndTime)
        {
            if ((null == _ArchiveDb) || (null == _TargetList))
            {
                return;
            }

            DateTime? end = performanceEndTime;
            if (DateTime.MaxValue == performanceEndTime)
            {
                // 開始時刻取得できず、現在時刻を開始時刻として動作する
                end = null;
            }

            // Registering replaces the panel's counter set, empties its series cache and saves the
            // set to Property. The RenewPerformanceChart call that follows therefore builds the
            // chart from the full window.
            RegistPerformanceChart(index,
                                   _CurrentTarget,
                                   regists,
                                   performanceBeginTime,
                                   end);

            RenewPerformanceChart(_ArchiveDb,
                                  index,
                                  performanceBeginTime,
                                  end);
        }

        /// <summary>
        /// ハードウェアチャートの再描画
        /// </summary>
        protected void DoEvent_RedrawHardwareChart(String groupName, String sensorName, DateTime hardwareBeginTime, DateTime hardwareEndTime)
        {
            // Only the database is required. Unlike the other redraw handlers, this one runs even
            // before the target list has been loaded.
            if (null == _ArchiveDb)
            {
                return;
            }

            DateTime? end = hardwareEndTime;
            if (DateTime.MaxValue == hardwareEndTime)
            {
                // 開始時刻取得できず、現在時刻を開始時刻として動作する
                end = null;
            }

            RenewHardwareChart(_ArchiveDb,
                               groupName,
                               sensorName,
                               hardwareBeginTime,
                               end);
        }

        /// <summary>
        /// ハードウェア情報再描画要求のリクエスト
        /// </summary>
        protected void DoEvent_RedrawHardware()
        {
            // The status table is refreshed first, then the history log is scanned over
            // HWHistoryScale before the last inventory update, or before the current time. Once a
            // previous scan has set _HardWareLogLastTime, RenewHardwareLog replaces this start
            // with that value, so only the first call uses this window.
            if ((null == _ArchiveDb) || (null == _TargetList))
            {
                return;
            }

            RenewHardwareStatus(_ArchiveDb);

            DateTime? lastUpdate = _ArchiveDb.GetInventoryUpdatedDateTime();
            if ( null == lastUpdate )
            {
                // 更新時間取得できず、現在時刻を更新時刻として動作する
                lastUpdate = DateTime.Now;
            }

            // 取得時間
            DateTime beginDateTime = lastUpdate.Value - Property.HWHistoryScale;

            RenewHardwareLog(_ArchiveDb, beginDateTime);

            _Events.SetTaskLogText("");
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// ターゲット一覧の再描画
        /// </summary>
        /// <param name="archiveDb">アーカイブDBオブジェクト</param>
        /// <param name="targetList">選択されたターゲット（ホストorゲスト）</param>
        private Boolean RenewTargetTree(ArchiveDb archiveDb, List<ViewTarget> targetList)
        {
            // GetInventoryLastTime is called with null instead of a list of names, and its result
            // is looked up by each target's name. A target found in it gets a TargetStatus with
            // runtime.powerState parsed as an integer, or 0 when the property is absent. Targets
            // missing from the map get no status entry, and a non-numeric power state makes
            // Int32.Parse throw.
            _Events.SetTaskLogText("ターゲットリスト表示中");

            // ターゲットの最新のインベントリ情報を取得する
            var inventoryMap = archiveDb.GetInventoryLastTime(null);

            if (null == inventoryMap)
            {
                throw new Exception("ターゲットリスト情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            var statusList = new List<TargetStatus>();

            foreach (ViewTarget target in targetList)
            {
                if (true == inventoryMap.ContainsKey(target.Name))
                {
                    Dictionary<String, ArchiveDb.Inventory> powerStateList = inventoryMap[target.Name];

                    if (true == powerStateList.ContainsKey("runtime.powerState"))
                    {
                        // 電源状態
                        Int32 powerState = Int32.Parse(powerStateList["runtime.powerState"].Value);

                        statusList.Add(new TargetStatus(target, powerState));
                    }
                    else
                    {
                        // 不明
                        statusList.Add(new TargetStatus(target, 0));
                    }
                }
            }

            // Only the targets collected in statusList reach the tree. The method returns true or
            // throws; there is no false path.
            _Events.DoTreeNode(TreeNodeArgs.Event.Redrow, statusList);

            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// ターゲット一覧リストの変化比較
        /// </summary>
        /// <param name="oldTargetList">変更前</param>
        /// <param name="newTargetList">変更後</param>
        private Boolean CheckTargetChange(List<ViewTarget> oldTargetList, List<ViewTarget> newTargetList)
        {
            // Treats the two lists as collections of equal ViewTarget values. Each new entry must
            // be found in the old list and is then removed from it; a new entry that is not found,
            // or any old entry left over, counts as a change. For example, old [A, B] and new [A,
            // C] stops at C, while old [A, B] and new [A] leaves B and reports a change. A null
            // old list, as on the first load, reports no change.
            Boolean checkTargetChanged = false;
            if (null != oldTargetList)
            {
                foreach (ViewTarget viewTarget in newTargetList)
                {
                    if (true == oldTargetList.Contains(viewTarget))
                    {
                        oldTargetList.Remove(viewTarget);
                    }
                    else
                    {
                        checkTargetChanged = true;
                        break;
                    }
                }

                if (0 < oldTargetList.Count)
                {
                    // 旧情報が残っている
                    checkTargetChanged = true;
                }
            }

            return checkTargetChanged;
        }


        ////////////////////////////////////////////////////////////////////////////////////////
        private void SummaryInitializeHost()
        {
            // Emptying the host registers makes the next host chart redraw fetch its full window.
            // The events then clear the host inventory, the five host charts and the five host
            // tables, storage included.
            _ChartRegistCPU.Clear();
            _ChartRegistMemory.Clear();
            _ChartRegistNetwork.Clear();
            _ChartRegistDisk.Clear();
            _ChartRegistStrage.Clear();

            _Events.DoSummaryInventoryEvent(SummaryInventoryArgs.Event.ClearHost, null, "SummaryInitializeHost");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearCpuHost, null, "SummaryInitializeHost");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearMemoryHost, null, "SummaryInitializeHost");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearNetworkHost, null, "SummaryInitializeHost");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearDiskHost, null, "SummaryInitializeHost");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearStorageHost, null, "SummaryInitializeHost");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearCpuHost, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeHost");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearMemoryHost, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeHost");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearNetworkHost, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeHost");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearDiskHost, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeHost");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearStorageHost, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeHost");
        }

        private void SummaryInitializeGuest()
        {
            // Clears the cached series of every guest, not only the selected one, and then the
            // guest inventory, the five guest charts and the five guest tables.
            _ChartRegistCPU_Guest.Clear();
            _ChartRegistMemory_Guest.Clear();
            _ChartRegistNetwork_Guest.Clear();
            _ChartRegistDisk_Guest.Clear();
            _ChartRegistStrage_Guest.Clear();

            _Events.DoSummaryInventoryEvent(SummaryInventoryArgs.Event.ClearGuest, null, "SummaryInitializeGuest");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearCpuGuest, null, "SummaryInitializeGuest");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearMemoryGuest, null, "SummaryInitializeGuest");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearNetworkGuest, null, "SummaryInitializeGuest");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearDiskGuest, null, "SummaryInitializeGuest");
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearStorageGuest, null, "SummaryInitializeGuest");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearCpuGuest, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeGuest");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearMemoryGuest, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeGuest");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearNetworkGuest, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeGuest");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearDiskGuest, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeGuest");
            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.ClearStorageGuest, (List<SummaryPerformance>)null, (List<ViewTarget>)null, "SummaryInitializeGuest");
        }

        /// <summary>
        /// サマリ情報ホスト用の最新を表示
        /// </summary>
        private void RenewSummaryHost(ViewTarget target, DateTime beginDateTime, DateTime? endDateTime = null)
        {
            // The inventory is read first because the CPU and memory chart steps take their Y
            // maxima from its rows. On its first success it also passes the host product version
            // to Property.SetPerformanceCounter before any counter ID property is read in this
            // pass. The tables come next, then the four counter charts and the storage chart, all
            // with the same window.
            List<SummaryInventory> argumentInventorys;
            DateTime lastDateTime;

            // 全般情報
            RenewSummaryInventoryHost(_ArchiveDb, out argumentInventorys);

            // テーブル
            RenewSummaryPerformanceTableHost(_ArchiveDb, target, argumentInventorys, SummaryType.CPU);
            RenewSummaryPerformanceTableHost(_ArchiveDb, target, argumentInventorys, SummaryType.MEMORY);
            RenewSummaryPerformanceTableHost(_ArchiveDb, target, argumentInventorys, SummaryType.NETWORK);
            RenewSummaryPerformanceTableHost(_ArchiveDb, target, argumentInventorys, SummaryType.DISK_ACCESS);
            RenewSummaryStorageTableHost(_ArchiveDb, argumentInventorys);

            // チャート
            RenewSummaryPerformanceChartHost(_ArchiveDb, target, argumentInventorys, SummaryType.CPU, beginDateTime, endDateTime, out lastDateTime);
            RenewSummaryPerformanceChartHost(_ArchiveDb, target, argumentInventorys, SummaryType.MEMORY, beginDateTime, endDateTime, out lastDateTime);
            RenewSummaryPerformanceChartHost(_ArchiveDb, target, argumentInventorys, SummaryType.NETWORK, beginDateTime, endDateTime, out lastDateTime);
            RenewSummaryPerformanceChartHost(_ArchiveDb, target, argumentInventorys, SummaryType.DISK_ACCESS, beginDateTime, endDateTime, out lastDateTime);
            RenewSummaryStorageChartHost(_ArchiveDb, argumentInventorys, beginDateTime, endDateTime, out lastDateTime);

            _Events.SetTaskLogText("");
        }

        /// <summary>
        /// サマリ情報ゲスト用の最新を表示
        /// </summary>
        private void RenewSummaryGuest(ViewTarget target, DateTime beginDateTime, DateTime? endDateTime = null)
        {
            // result is combined with |=, so the charts are drawn when any table step returns
            // true; otherwise the five guest charts are cleared. The guest inventory is read first
            // so the memory chart can use the configured memory size as its maximum.
            Boolean result = false;
            List<SummaryInventory> argumentInventorys;

            // 全般情報
            RenewSummaryInventoryGuest(_ArchiveDb, target, out argumentInventorys);

            // テーブル
            result |= RenewSummaryPerformanceTableGuest(_ArchiveDb, target, argumentInventorys, SummaryType.CPU);
            result |= RenewSummaryPerformanceTableGuest(_ArchiveDb, target, argumentInventorys, SummaryType.MEMORY);
            result |= RenewSummaryPerformanceTableGuest(_ArchiveDb, target, argumentInventorys, SummaryType.NETWORK);
            result |= RenewSummaryPerformanceTableGuest(_ArchiveDb, target, argumentInventorys, SummaryType.DISK_ACCESS);
            result |= RenewSummaryStorageTableGuest(_ArchiveDb, target, argumentInventorys);

            if (true == result)
            {
                // チャート
                DateTime lastDateTime;
                RenewSummaryPerformanceChartGuest(_ArchiveDb, target, argumentInventorys, SummaryType.CPU, beginDateTime, endDateTime, out lastDateTime);
                RenewSummaryPerformanceChartGuest(_ArchiveDb, target, argumentInventorys, SummaryType.MEMORY, beginDateTime, endDateTime, out lastDateTime);
                RenewSummaryPerformanceChartGuest(_ArchiveDb, target, argumentInventorys, SummaryType.NETWORK, beginDateTime, endDateTime, out lastDateTime);
                RenewSummaryPerformanceChartGuest(_ArchiveDb, target, argumentInventorys, SummaryType.DISK_ACCESS, beginDateTime, endDateTime, out lastDateTime);
                RenewSummaryStorageChartGuest(_ArchiveDb, target, argumentInventorys, beginDateTime, endDateTime, out lastDateTime);
            }
            else
            {
                _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearCpuGuest, null, "RenewSummaryGuest");
                _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearMemoryGuest, null, "RenewSummaryGuest");
                _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearNetworkGuest, null, "RenewSummaryGuest");
                _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearDiskGuest, null, "RenewSummaryGuest");
                _Events.DoSummaryChartEvent(SummaryChartArgs.Event.ClearStorageGuest, null, "RenewSummaryGuest");
            }

            _Events.SetTaskLogText("");
        }

        /// <summary>
        /// サマリ情報ホスト用の全般情報を表示
        /// </summary>
        private Boolean RenewSummaryInventoryHost(ArchiveDb archiveDb, out List<SummaryInventory> argumentInventorys)
        {
            // 全般情報 - 名称 , テキスト , 変換メソッド
            var inventoryTable = new List<SummaryInventoryTable>
                                        {new SummaryInventoryTable("ホスト種別",        @"config.product.name",           null,                                                "")
                                        ,new SummaryInventoryTable("ホストバージョン",  @"config.product.version",        null,                                                "")
                                        ,new SummaryInventoryTable("ホスト名称",        @"config.name",                   null,                                                "")
                                        ,new SummaryInventoryTable("ベンダー名称",      @"hardware.vendor",               null,                                                "")
                                        ,new SummaryInventoryTable("モデル",            @"hardware.model",                null,                                                "")
                                        ,new SummaryInventoryTable("CPUモデル名",       @"hardware.cpuModel",             null,                                                "")
                                        ,new SummaryInventoryTable("CPU周波数",         @"hardware.cpuMhz",               new Converter<String, String>(this.Converter_SiPrefixString_Mhz),     "")
                                        ,new SummaryInventoryTable("CPUソケット数",     @"hardware.numCpuPkgs",           null,                                                "")
                                        ,new SummaryInventoryTable("CPUコア数",         @"hardware.numCpuCores",          null,                                                "")
                                        ,new SummaryInventoryTable("論理プロセッサ数",  @"hardware.numCpuThreads",        null,                                                "")
                                        ,new SummaryInventoryTable("NIC数",             @"hardware.numNics",              null,                                                "")
                                        ,new SummaryInventoryTable("メンテナンスモード",@"runtime.isMaintenanceMode",     new Converter<String, String>(this.Converter_MaintenanceMode),       "")
                                        ,new SummaryInventoryTable("搭載メモリ量",      @"hardware.memorySize",           new Converter<String, String>(this.Converter_SiPrefixString_B),      ""),
                                        };

            // Each table row gives a display label, the inventory property to read, an optional
            // converter and a fallback key. Rows whose property is absent are skipped rather than
            // shown empty. The raw value, and the converted text when a converter exists, both go
            // into SummaryInventory, so the chart methods can later parse the unconverted number.
            argumentInventorys = new List<SummaryInventory>();

            // 全般情報
            _Events.SetTaskLogText("全般情報（ホスト） 取得中");
            // The host's own inventory is requested and read under the key "". A null map is a
            // failed query and throws. A map without that key returns false without sending
            // RenewHost, which leaves argumentInventorys empty for the caller.
            var inventoryMap = archiveDb.GetInventoryLastTime(new List<String>{""});

            if (null == inventoryMap)
            {
                throw new Exception("全般情報の取得に失敗しました。\n" +  _ArchiveDb.LastErrorMessage);
            }
            else if (false == inventoryMap.ContainsKey(""))
            {
                _Events.SetTaskLogText("");
                return false;
            }

            var target = inventoryMap[""];

            _Events.SetTaskLogText("全般情報（ホスト） 表示中");

            foreach (var inventory in inventoryTable)
            {
                var key = inventory.Key;
                var text = inventory.Text;
                var found = false;

                // The primary key wins. SecondlyKey is tried only when it is non-empty, and key
                // then names whichever property was found, so the value lookups below read the
                // same entry.
                if (true == target.ContainsKey(inventory.Key))
                {
                    found = true;
                }
                else if (("" != inventory.SecondlyKey) && (true == target.ContainsKey(inventory.SecondlyKey)))
                {
                    key = inventory.SecondlyKey;
                    found = true;
                }

                if (true == found)
                {
                    // The flag is cleared before SetPerformanceCounter is called, so if that call
                    // throws, later passes do not retry it.
                    if ((true == _EsxVersionCheck) && (@"config.product.version" == key))
                    {
                        _EsxVersionCheck = false;
                        Property.SetPerformanceCounter(target[key].Value);
                    }

                    if (null == inventory.ConvertMethod)
                    {
                        argumentInventorys.Add(new SummaryInventory(text, target[key].Value, null));
                    }
                    else
                    {
                        // The converter runs on the raw string. Converter_SiPrefixString uses
                        // Double.Parse, so a non-numeric size or frequency throws out of the whole
                        // summary redraw.
                        argumentInventorys.Add(new SummaryInventory(text, target[key].Value, inventory.ConvertMethod(target[key].Value)));
                    }
                }
            }

            // ネットワークコンソール
            Int32 idx = 1;
            // Console NIC addresses are read for consoleVnic.0, .1 and so on up to the first
            // missing index, with labels numbered from 1. idx is shared with the vnic loop below.
            // For example, one console address and a vnic 0 with one IPv4 and two IPv6 addresses
            // give labels 1 to 4, and only the first has （コンソール用） appended to its display text.
            for (Int32 i=0; ; i++)
            {
                var key = String.Format(@"network.consoleVnic.{0}.spec.ip.ipAddress", i);

                if (false == target.ContainsKey(key))
                {
                    break;
                }

                argumentInventorys.Add(new SummaryInventory(String.Format("IPアドレス {0}", idx++), target[key].Value, target[key].Value + "（コンソール用）"));
            }

            // ネットワーク
            Boolean loop_finish = false;
            // Each vnic index i is checked for an IPv4 address, then for IPv6 addresses
            // ipV6Address.0, .1 and so on up to a gap. The found_ flags start true and turn false
            // when an address is added. The outer loop therefore stops at the first vnic index
            // that has neither kind, and a vnic with only IPv6 addresses still continues the scan.
            for (Int32 i=0; false == loop_finish; i++)
            {
                Boolean found_ipv4 = true;
                var key_ipv4 = String.Format(@"network.vnic.{0}.spec.ip.ipAddress", i);
                if (true == target.ContainsKey(key_ipv4))
                {
                    argumentInventorys.Add(new SummaryInventory(String.Format("IPアドレス {0}", idx++), target[key_ipv4].Value, null));
                    found_ipv4 = false;
                }

                Boolean found_ipv6 = true;
                for (Int32 j=0; ; j++)
                {
                    var key_ipv6 = String.Format(@"network.vnic.{0}.spec.ip.ipV6Config.ipV6Address.{1}.ipAddress", i, j);

                    if (false == target.ContainsKey(key_ipv6))
                    {
                        break;
                    }

                    argumentInventorys.Add(new SummaryInventory(String.Format("IPアドレス {0}", idx++), target[key_ipv6].Value, null));
                    found_ipv6 = false;
                }

                if ((true == found_ipv4) && (true == found_ipv6))
                {
                    loop_finish = true;
                }
            }

            // All rows go out in one RenewHost event; an inventory that matched no row still sends
            // an empty list.
            _Events.DoSummaryInventoryEvent(SummaryInventoryArgs.Event.RenewHost, argumentInventorys, "RenewSummaryInventoryHost");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ホスト履歴ログ用の表示
        /// </summary>
        private Boolean RenewSummaryHistoryLog(ArchiveDb archiveDb, ViewTarget target, DateTime beginDateTime, DateTime? endDateTime = null)
        {
            Dictionary<String, String> lastInventoryList = null;
            DateTime? lastCheckTime = null;

            var argumentInventorys = new List<SummaryInventoryChangeInfo>();

            // Without an end time the scan ends at the current time. The slice labels and the
            // final caption use this same lastScanTime.
            DateTime lastScanTime = (true == endDateTime.HasValue) ? endDateTime.Value : DateTime.Now;

            // The window is walked backwards in four-hour slices, and the last slice is clipped to
            // beginDateTime. From 12:00 back to 02:00 the slices are 08:00-12:00, 04:00-08:00 and
            // 02:00-04:00; scanTime then becomes 00:00 and fails the loop test. Each
            // GetInventoryTimelines call therefore spans at most four hours.
            for (DateTime scanTime = lastScanTime ; scanTime > beginDateTime ; scanTime = scanTime.AddHours(-4))
            {
                DateTime fromScanTime = scanTime.AddHours(-4);

                if (fromScanTime < beginDateTime)
                {
                    fromScanTime = beginDateTime;
                }

                // 履歴情報を取得
                _Events.SetTaskLogText(String.Format("全般情報（履歴） 情報取得中[{0} - {1}]", fromScanTime.ToString(), scanTime.ToString()));
                var archiveTimelineList = archiveDb.GetInventoryTimelines(new List<String>{target.Name}, fromScanTime, scanTime);

                if (null == archiveTimelineList)
                {
                    throw new Exception("全般情報の取得に失敗しました。\n" +  _ArchiveDb.LastErrorMessage);
                }

                _Events.SetTaskLogText(String.Format("全般情報（履歴） 変化チェック中[{0} - {1}]", fromScanTime.ToString(), scanTime.ToString()));
                var scanTimeList = new List<DateTime>();

                // Only snapshots that contain the target are kept. Their times are sorted newest
                // first, so each snapshot is compared with the next newer one already processed.
                foreach (KeyValuePair<DateTime, Dictionary<String, Dictionary<String, ArchiveDb.Inventory>>> snapShot in archiveTimelineList)
                {
                    if (true == snapShot.Value.ContainsKey(target.Name))
                    {
                        scanTimeList.Add(snapShot.Key);
                    }
                }

                scanTimeList.Sort((DateTime obj1, DateTime obj2) => { return obj2.CompareTo(obj1);});

                foreach (DateTime listScanTime in scanTimeList)
                {
                    // The newest snapshot overall seeds lastInventoryList and lastCheckTime. Both
                    // survive across slices, so the first snapshot of an older slice is compared
                    // with the last one of the newer slice instead of seeding again. Duplicate
                    // property names in one snapshot keep their first value.
                    if (null == lastInventoryList)
                    {
                        lastInventoryList = new Dictionary<String, String>();
                        foreach (ArchiveDb.Inventory inventory in archiveTimelineList[listScanTime][target.Name].Values)
                        {
                            if (false == lastInventoryList.ContainsKey(inventory.PropertyName))
                            {
                                lastInventoryList.Add(inventory.PropertyName, inventory.Value);
                            }
                        }

                        lastCheckTime = listScanTime;
                        continue;
                    }

                    // Each older snapshot is compared with lastInventoryList, which holds the
                    // state of the previous, newer snapshot, and every change is stamped with that
                    // newer time. The copy in tempLastInventoryList is consumed as properties
                    // match, while lastInventoryList is rewritten to the older state.
                    Dictionary<String, String> tempLastInventoryList = new Dictionary<String, String>(lastInventoryList);

                    foreach (ArchiveDb.Inventory inventory in archiveTimelineList[listScanTime][target.Name].Values)
                    {
                        // A property present only in the older snapshot disappeared later, so it
                        // is logged as 削除されました.
                        if (false == tempLastInventoryList.ContainsKey(inventory.PropertyName))
                        {
                            // 以降の情報から消えていた
                            argumentInventorys.Add(new SummaryInventoryChangeInfo(lastCheckTime.Value, inventory.PropertyName, @"削除されました。"));

                            // The property is added to the state with its older value, so the
                            // next, still older snapshot is compared against it.
                            if (false == lastInventoryList.ContainsKey(inventory.PropertyName))
                            {
                                lastInventoryList.Add(inventory.PropertyName, inventory.Value);
                            }
                        }
                        else
                        {
                            // The message puts the older value first and the newer value second,
                            // reading as a change from older to newer.
                            if (inventory.Value != tempLastInventoryList[inventory.PropertyName])
                            {
                                // 値が変化した
                                argumentInventorys.Add(new SummaryInventoryChangeInfo(lastCheckTime.Value, inventory.PropertyName, String.Format(@"[{0}]が[{1}]に変化しました。", inventory.Value, tempLastInventoryList[inventory.PropertyName])));
                                // The state takes the older value, so the next comparison is
                                // against this snapshot.
                                lastInventoryList[inventory.PropertyName] = inventory.Value;
                            }

                            tempLastInventoryList.Remove(inventory.PropertyName);
                        }
                    }

                    // Entries left in the copy had no match in the older snapshot, so they
                    // appeared after it. They are logged as 追加されました and removed, which leaves the
                    // state equal to the older snapshot.
                    foreach (KeyValuePair<String, String> keyValue in tempLastInventoryList)
                    {
                        argumentInventorys.Add(new SummaryInventoryChangeInfo(lastCheckTime.Value, keyValue.Key, @"追加されました。"));
                        lastInventoryList.Remove(keyValue.Key);
                    }

                    lastCheckTime = listScanTime;
                }
            }

            _Events.SetTaskLogText("全般情報（履歴） 表示中");
            // 対象期間のログを表示
            var addtext = String.Format("全般情報 [{0} - {1}]", beginDateTime.ToString(), lastScanTime.ToString());
            // The caption covers the whole scanned range. The change list is sent once, after all
            // slices, with newest slices and newest changes first.
            _Events.DoSummaryHistoryLogEvent(SummaryHistoryLogArgs.Event.Renew, addtext, argumentInventorys, "RenewSummaryHistoryLog");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ゲスト用の全般情報を表示
        /// </summary>
        private Boolean RenewSummaryInventoryGuest(ArchiveDb archiveDb, ViewTarget target, out List<SummaryInventory> argumentInventorys)
        {
            // 全般情報
            _Events.SetTaskLogText("全般情報（ゲスト） 情報取得中");

            // 全般情報 - 名称 , テキスト , 変換メソッド
            var inventoryTable = new List<SummaryInventoryTable>
                                        {new SummaryInventoryTable("仮想マシン名",                      @"config.name",                        null,                                         "")
                                        ,new SummaryInventoryTable("ゲストOS",                          @"guest.guestFullName",                null,                                         "config.guestFullName")
                                        ,new SummaryInventoryTable("仮想マシンのバージョン",            @"config.version",                     null,                                         "")
                                        ,new SummaryInventoryTable("CPU数",                             @"config.numCpu",                      null,                                         "")
                                        ,new SummaryInventoryTable("メモリ",                            @"config.memorySizeMB",                new Converter<String, String>(this.Converter_SiPrefixString_MB),        "")
                                        ,new SummaryInventoryTable("メモリオーバーヘッド",              @"runtime.memoryOverhead",             new Converter<String, String>(this.Converter_SiPrefixString_B),         "")
                                        ,new SummaryInventoryTable("VMware Toolsインストール状況",      @"guest.toolsStatus",                  new Converter<String, String>(this.Converter_ToolsStatus),              "")
                                        ,new SummaryInventoryTable("DNS名",                             @"guest.hostName",                     null,                                         "")
                                        ,new SummaryInventoryTable("状態",                              @"runtime.powerState",                 new Converter<String, String>(this.Converter_PowerState),               "")
                                        ,new SummaryInventoryTable("使用済みストレージ",                @"storage.committed",                  new Converter<String, String>(this.Converter_SiPrefixString_B),         "")
                                        ,new SummaryInventoryTable("共有されないストレージ",            @"storage.unshared",                   new Converter<String, String>(this.Converter_SiPrefixString_B),         "")
                                        ,new SummaryInventoryTable("未使用ストレージ",                  @"storage.uncommitted",                new Converter<String, String>(this.Converter_SiPrefixString_B),         ""),
                                        };

            // The ゲストOS row falls back from guest.guestFullName to config.guestFullName when the
            // first is missing; the other rows have no fallback.
            argumentInventorys = new List<SummaryInventory>();

            // The guest's latest inventory is read by name. A null map throws, while a map without
            // this guest returns false before any event is sent.
            var invList = archiveDb.GetInventoryLastTime(new List<String>{target.Name});

            if (null == invList)
            {
                throw new Exception("全般情報の取得に失敗しました。\n" +  _ArchiveDb.LastErrorMessage);
            }
            else if (false == invList.ContainsKey(target.Name))
            {
                _Events.SetTaskLogText("");
                return false;
            }

            var guestInv = invList[target.Name];

            _Events.SetTaskLogText("全般情報（ゲスト） 表示中");

            foreach (var inventory in inventoryTable)
            {
                var key = inventory.Key;
                var text = inventory.Text;
                var found = false;

                if (true == guestInv.ContainsKey(inventory.Key))
                {
                    found = true;
                }
                else if (("" != inventory.SecondlyKey) && (true == guestInv.ContainsKey(inventory.SecondlyKey)))
                {
                    key = inventory.SecondlyKey;
                    found = true;
                }

                if (true == found)
                {
                    if (null == inventory.ConvertMethod)
                    {
                        argumentInventorys.Add(new SummaryInventory(text, guestInv[key].Value, null));
                    }
                    else
                    {
                        argumentInventorys.Add(new SummaryInventory(text, guestInv[key].Value, inventory.ConvertMethod(guestInv[key].Value)));
                    }
                }
            }

            // ネットワーク
            Int32 idx = 1;
            // IP addresses come from guest.net.i.ipAddress.j for each network index i that has a
            // guest.net.i.network entry. The outer scan stops at the first index without one, the
            // inner scan stops at the first missing address, and labels are numbered from 1 across
            // all networks.
            for (Int32 i=0; ; i++)
            {
                var nw = String.Format(@"guest.net.{0}.network", i);
                if (false == guestInv.ContainsKey(nw))
                {
                    break;
                }

                for (Int32 j=0; ; j++)
                {
                    var key = String.Format(@"guest.net.{0}.ipAddress.{1}", i, j);

                    if (false == guestInv.ContainsKey(key))
                    {
                        break;
                    }

                    argumentInventorys.Add(new SummaryInventory(String.Format("IPアドレス {0}", idx++), guestInv[key].Value, null));
                }
            }
            _Events.DoSummaryInventoryEvent(SummaryInventoryArgs.Event.RenewGuest, argumentInventorys, "RenewSummaryInventoryGuest");

            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// Maps the stored maintenance flag to OFF or ON. Any other text, including null, falls to
        /// default and yields an empty string.
        /// </summary>
        private String Converter_MaintenanceMode(String value)
        {
            switch (value)
            {
                case @"0":   return @"OFF";
                case @"1":   return @"ON";
                default:     return "";
            }
        }
        /// <summary>
        /// Power state codes 0 to 2 map to powered-off, powered-on and suspended labels. Other
        /// values show as empty text.
        /// </summary>
        private String Converter_PowerState(String value)
        {
            switch (value)
            {
                case @"0":   return @"パワーオフ";
                case @"1":   return @"パワーオン";
                case @"2":   return @"サスペンド";
                default:     return "";
            }
        }
        /// <summary>
        /// Tools status codes 0 to 3 become display labels; unknown codes show as empty text.
        /// </summary>
        private String Converter_ToolsStatus(String value)
        {
            switch (value)
            {
                case @"0":   return @"未インストール";
                case @"1":   return @"実行していません";
                case @"2":   return @"旧バージョン";
                case @"3":   return @"OK";
                default:     return "";
            }
        }
        /// <summary>
        /// These unit wrappers let the table rows hold plain Converter&lt;String, String&gt;
        /// delegates for byte, megabyte and MHz values.
        /// </summary>
        private String Converter_SiPrefixString_B(String value)
        {
            return this.Converter_SiPrefixString(value, "B");
        }
        private String Converter_SiPrefixString_MB(String value)
        {
            return this.Converter_SiPrefixString(value, "MB");
        }
        private String Converter_SiPrefixString_Mhz(String value)
        {
            return this.Converter_SiPrefixString(value, "Mhz");
        }
        /// <summary>
        /// Parses the raw text as a double and lets Utils.PerfDataToSiPrefixString choose the
        /// prefix through SP_AUTO. Double.Parse uses the current culture and throws on empty or
        /// non-numeric text.
        /// </summary>
        private String Converter_SiPrefixString(String value, String unit)
        {
            return Utils.PerfDataToSiPrefixString(Double.Parse(value), unit, Utils.SiPrefix.SP_AUTO, "0");
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// サマリ情報ホスト用カウンター テーブル表示内容更新
        /// </summary>
        private Boolean RenewSummaryPerformanceTableHost(ArchiveDb archiveDb, ViewTarget target, List<SummaryInventory> argumentInventorys, SummaryType summaryType)
        {
            // CPU使用率
            String taskText = null;
            List<ulong> counterIdList = null;
            SummaryTableArgs.Event tableEventId;
            // The summary type selects the counters, the task text and the table event. DATASTORE
            // and any other value throw, since storage tables have their own methods.
            switch (summaryType)
            {
                case SummaryType.CPU:
                    taskText = "サマリーテーブル（ホスト：CPU）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_CpuUsage);
                    counterIdList.Add(Property.PerformanceID_CpuUsagemhz);
                    tableEventId    = SummaryTableArgs.Event.RenewCpuHost;
                    break;

                case SummaryType.MEMORY:
                    taskText = "サマリーテーブル（ホスト：Memory）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_MemUsage);
                    counterIdList.Add(Property.PerformanceID_MemGranted);
                    counterIdList.Add(Property.PerformanceID_MemConsumed);
                    counterIdList.Add(Property.PerformanceID_MemShared);
                    counterIdList.Add(Property.PerformanceID_MemVmmemctl);
                    counterIdList.Add(Property.PerformanceID_MemCompressed);
                    counterIdList.Add(Property.PerformanceID_MemSwapped);
                    counterIdList.Add(Property.PerformanceID_MemActive);
                    tableEventId    = SummaryTableArgs.Event.RenewMemoryHost;
                    break;

                case SummaryType.NETWORK:
                    taskText = "サマリーテーブル（ホスト：Network I/O）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_NetReceived);
                    counterIdList.Add(Property.PerformanceID_NetTransmitted);
                    counterIdList.Add(Property.PerformanceID_NetUsage);
                    tableEventId    = SummaryTableArgs.Event.RenewNetworkHost;
                    break;

                case SummaryType.DISK_ACCESS:
                    taskText = "サマリーテーブル（ホスト：Disk Access）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_DiskRead);
                    counterIdList.Add(Property.PerformanceID_DiskWrite);
                    counterIdList.Add(Property.PerformanceID_DiskUsage);
                    tableEventId    = SummaryTableArgs.Event.RenewDiskHost;
                    break;

                case SummaryType.DATASTORE:
                default:
                    throw new Exception("unknown type "+ summaryType.ToString());
            }

            _Events.SetTaskLogText(taskText + " 情報取得中");
            // No target names are passed, and the result rows are later matched to _TargetList by
            // their target name.
            var dataMap = archiveDb.GetPerformanceLastTime(null, counterIdList);

            if (null == dataMap)
            {
                throw new Exception("最新パフォーマンス情報の取得に失敗しました。\n" + archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText(taskText + " 表示中");

            var summaryRenew = new List<SummaryPerformance>();

            // Only rows with a zero-length instance name are kept, and only when their target is
            // still in _TargetList. A kept row carries the ViewTarget object from _TargetList
            // rather than a new one.
            foreach(KeyValuePair<ArchiveDb.CounterData, ArchiveDb.CounterValue> counterDataPair in dataMap)
            {
                // インスタンス名がZEROのデータのみ
                if (0 == counterDataPair.Key.Instance.Length)
                {
                    var targetIndex = _TargetList.FindIndex(obj => obj.Name == counterDataPair.Key.Target);
                    if (0 <= targetIndex)
                    {
                        summaryRenew.Add(new SummaryPerformance(_TargetList[targetIndex], counterDataPair.Key, counterDataPair.Value));
                    }
                }
            }

            // _TargetList itself is passed to the event, which is why DoEvent_RedrawTargetTree
            // works on a copy of the old list.
            _Events.DoSummaryTableEvent(tableEventId, summaryRenew, _TargetList, "RenewSummaryPerformanceTableHost");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ゲスト用カウンター テーブル表示内容更新
        /// </summary>
        private Boolean RenewSummaryPerformanceTableGuest(ArchiveDb archiveDb, ViewTarget target, List<SummaryInventory> argumentInventorys, SummaryType summaryType)
        {
            // CPU使用率
            String taskText = null;
            List<ulong> counterIdList = null;
            List<String> instanceList = null;
            SummaryTableArgs.Event tableEventId;
            // Compared with the host table, guest memory uses five counters instead of eight. CPU
            // and memory restrict the query to the instance "", while network and disk pass null
            // as the instance list.
            switch (summaryType)
            {
                case SummaryType.CPU:
                    taskText = "サマリーテーブル（ゲスト：CPU）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_CpuUsage);
                    counterIdList.Add(Property.PerformanceID_CpuUsagemhz);
                    instanceList = new List<String>{""};
                    tableEventId    = SummaryTableArgs.Event.RenewCpuGuest;
                    break;

                case SummaryType.MEMORY:
                    taskText = "サマリーテーブル（ゲスト：Memory）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_MemConsumed);
                    counterIdList.Add(Property.PerformanceID_MemShared);
                    counterIdList.Add(Property.PerformanceID_MemVmmemctl);
                    counterIdList.Add(Property.PerformanceID_MemCompressed);
                    counterIdList.Add(Property.PerformanceID_MemSwapped);
                    instanceList = new List<String>{""};
                    tableEventId    = SummaryTableArgs.Event.RenewMemoryGuest;
                    break;

                case SummaryType.NETWORK:
                    taskText = "サマリーテーブル（ゲスト：Network I/O）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_NetReceived);
                    counterIdList.Add(Property.PerformanceID_NetTransmitted);
                    counterIdList.Add(Property.PerformanceID_NetUsage);
                    instanceList = null;
                    tableEventId    = SummaryTableArgs.Event.RenewNetworkGuest;
                    break;

                case SummaryType.DISK_ACCESS:
                    taskText = "サマリーテーブル（ゲスト：Disk Access）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_DiskRead);
                    counterIdList.Add(Property.PerformanceID_DiskWrite);
                    counterIdList.Add(Property.PerformanceID_DiskUsage);
                    instanceList = null;
                    tableEventId    = SummaryTableArgs.Event.RenewDiskGuest;
                    break;

                case SummaryType.DATASTORE:
                default:
                    throw new Exception("unknown type "+ summaryType.ToString());
            }

            _Events.SetTaskLogText(taskText + " 情報取得中");
            // Only the selected guest is queried, and every returned row is shown without the
            // instance filter used by the host table.
            var dataMap = archiveDb.GetPerformanceLastTime(new List<String>{target.Name}, counterIdList, instanceList);

            if (null == dataMap)
            {
                throw new Exception("最新パフォーマンス情報の取得に失敗しました。\n" + archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText(taskText + " 表示中");

            var summaryRenew = new List<SummaryPerformance>();
            foreach(KeyValuePair<ArchiveDb.CounterData, ArchiveDb.CounterValue> counterDataPair in dataMap)
            {
                summaryRenew.Add(new SummaryPerformance(target, counterDataPair.Key, counterDataPair.Value));
            }

            // The event receives a one-element list holding this guest, not _TargetList.
            _Events.DoSummaryTableEvent(tableEventId, summaryRenew, new List<ViewTarget>(){target}, "RenewSummaryPerformanceTableGuest");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ホスト用カウンター グラフ表示内容更新
        /// </summary>
        private Boolean RenewSummaryPerformanceChartHost(ArchiveDb archiveDb, ViewTarget target, List<SummaryInventory> argumentInventorys, SummaryType summaryType, DateTime beginDateTime, DateTime? endDateTime, out DateTime lastDateTime)
        {
            // CPU使用率
            Dictionary<ChartKey, ChartData> chartRegist = null;
            String taskText = null;
            List<ulong> counterIdList = null;
            SummaryChartArgs.Event chartEventId;
            Double absolutMaxLevel = Double.NaN;
            // lastDateTime starts at beginDateTime. With no points at all, an open-ended chart
            // therefore ends at its window start.
            lastDateTime = beginDateTime;

            // Each type sets its single counter, its register and absolutMaxLevel, the fixed Y
            // maximum used when SummaryFixedAxisY is on. NaN remains when the inventory value
            // cannot be parsed.
            switch (summaryType)
            {
                case SummaryType.CPU:
                    chartRegist = _ChartRegistCPU;
                    taskText = "サマリーチャート（ホスト：CPU）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_CpuUsagemhz);
                    chartEventId    = SummaryChartArgs.Event.RedrawCpuHost;
                    SummaryInventory cpufHostPerfInventry = argumentInventorys.Find((SummaryInventory obj)=> {return "CPU周波数" == obj.Label; } );
                    SummaryInventory cpuCoresHostPerfInventry = argumentInventorys.Find((SummaryInventory obj)=> {return "CPUコア数" == obj.Label; } );
                    Double cpufHost;
                    Double cpuCoresHost;
                    if ((true == Double.TryParse(cpufHostPerfInventry.Value, out cpufHost))
                    &&  (true == Double.TryParse(cpuCoresHostPerfInventry.Value, out cpuCoresHost)))
                    {
                        // The CPU ceiling is the total MHz: for example, 8 cores at 2400 MHz give
                        // 19200, which is on the same scale as the CpuUsagemhz counter charted
                        // here. The raw inventory strings are parsed, not the converted display
                        // text.
                        absolutMaxLevel = cpuCoresHost * cpufHost;
                    }
                    break;

                case SummaryType.MEMORY:
                    chartRegist = _ChartRegistMemory;
                    taskText = "サマリーチャート（ホスト：Memory）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_MemConsumed);
                    chartEventId    = SummaryChartArgs.Event.RedrawMemoryHost;
                    Double hostMemorySize;
                    if (true == Double.TryParse(argumentInventorys.Find((SummaryInventory obj)=> {return "搭載メモリ量" == obj.Label; } ).Value, out hostMemorySize))
                    {
                        // The raw memory size is divided by 1024; for example, 68719476736 becomes
                        // 67108864.
                        absolutMaxLevel = hostMemorySize / 1024;
                    }
                    break;

                case SummaryType.NETWORK:
                    chartRegist = _ChartRegistNetwork;
                    taskText = "サマリーチャート（ホスト：Network I/O）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_NetUsage);
                    chartEventId    = SummaryChartArgs.Event.RedrawNetworkHost;
                    absolutMaxLevel = Property.SummaryNetworkMaxYScale;
                    break;

                case SummaryType.DISK_ACCESS:
                    chartRegist = _ChartRegistDisk;
                    taskText = "サマリーチャート（ホスト：Disk Access）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_DiskUsage);
                    chartEventId    = SummaryChartArgs.Event.RedrawDiskHost;
                    absolutMaxLevel = Property.SummaryDiskAccessMaxYScale;
                    break;

                case SummaryType.DATASTORE:
                default:
                    throw new Exception("unknown type "+ summaryType.ToString());
            }

            var targetNameList = new List<String>();
            // The names of all listed targets are used both for the query and for pruning the
            // register.
            foreach(ViewTarget target2 in _TargetList)
            {
                targetNameList.Add(target2.Name);
            }

            // If any listed target has no cached series under any of the counters (key of target,
            // counter and instance ""), the whole register is dropped. A newly listed target
            // therefore causes a full refetch of the window for every target, while a steady list
            // keeps its cache.
            if (0 <= targetNameList.FindIndex(delegate(String targetName)
                                              {
                                                foreach (var counterId in counterIdList)
                                                {
                                                    if (true == chartRegist.ContainsKey(new ChartKey(targetName, counterId, "")))
                                                    {
                                                        return false;
                                                    }
                                                }

                                                return true;
                                              }
                                              )
               )
            {
                 chartRegist.Clear();
            }

            // 消えたターゲットを削除
            var removeTargetKeys = new List<ChartKey>();
            // Series of targets that left the list are removed. Their keys are collected first
            // because a Dictionary cannot be modified while it is enumerated.
            foreach(KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                if (0 > targetNameList.FindIndex(targetName => targetName == chartDataPair.Key.TargetName))
                {
                    removeTargetKeys.Add(chartDataPair.Key);
                }
            }
            removeTargetKeys.ForEach((ChartKey chartKey) => { chartRegist.Remove(chartKey); });

            _Events.SetTaskLogText(taskText + " 情報取得中");

            DateTime? lastRegistTime = null;
            // Points are scanned from newest to oldest. The first point older than beginDateTime
            // is kept as the left edge, and every point before it is removed. For a window
            // starting at 10:00 with points at 09:00, 09:30, 09:50 and 10:10, only 09:50 and 10:10
            // remain. lastRegistTime ends as the newest point of the last enumerated series that
            // still has points.
            foreach(KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                Boolean findEnd = false;
                // 有効データの末端までpointを削除
                for (int index = chartDataPair.Value.ChartSeries.Points.Count - 1; index >= 0; index--)
                {
                    if (false == findEnd)
                    {
                        if (beginDateTime.ToOADate() > chartDataPair.Value.ChartSeries.Points[index].XValue)
                        {
                            findEnd = true;
                        }
                    }
                    else
                    {
                        // 未取得データ
                        chartDataPair.Value.ChartSeries.Points.RemoveAt(index);
                    }
                }

                if (0 < chartDataPair.Value.ChartSeries.Points.Count)
                {
                    // チャート表示の始点
                    lastRegistTime = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                }
            }

            DateTime startTime = beginDateTime;

            // 最後に登録していた以降のデータを取得する
            if ((true == lastRegistTime.HasValue) && (beginDateTime < lastRegistTime.Value))
            {
                startTime = lastRegistTime.Value;
            }

            // パフォーマンス情報を取得
            ChartDataCreator chartCreator         = new ChartDataCreator(archiveDb);
            // All targets are fetched in one call with the single instance "" and
            // SummarySamplingSec sampling. A null result is a database failure.
            var chartDataMap = chartCreator.CreatePerformaceSeries(targetNameList,
                                                                    counterIdList,
                                                                    new List<String>{""},
                                                                    startTime,
                                                                    endDateTime,
                                                                    Property.SummarySamplingSec);
            if (null == chartDataMap)
            {
                throw new Exception("パフォーマンスチャート情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText(taskText + " 表示中");
            foreach (KeyValuePair<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData> chartDataPair in chartDataMap)
            {
                var chartKey = new ChartKey(chartDataPair.Key);
                // For a cached series, fetched points are appended only when they are newer than
                // the series' last point before this merge, because lastIndex is fixed before the
                // loop; a point at exactly that time is not added again. A cached series with no
                // points gets nothing appended. A key that is not cached yet takes the fetched
                // series as it is.
                if (true == chartRegist.ContainsKey(chartKey))
                {
                    // 既存情報に追加
                    if (0 != chartRegist[chartKey].ChartSeries.Points.Count)
                    {
                        var lastIndex = chartRegist[chartKey].ChartSeries.Points.Count - 1;
                        for (Int32 i = 0; i < chartDataPair.Value.ChartSeries.Points.Count; i++)
                        {
                            if (chartRegist[chartKey].ChartSeries.Points[lastIndex].XValue < chartDataPair.Value.ChartSeries.Points[i].XValue)
                            {
                                chartRegist[chartKey].ChartSeries.Points.Add(chartDataPair.Value.ChartSeries.Points[i]);
                            }
                        }
                    }
                }
                else
                {
                    // 新規情報
                    ChartData newChartData = new ChartData(chartDataPair.Value.ChartSeries, chartDataPair.Value.BeginTime, chartDataPair.Value.EndTime, Double.NaN);
                    chartRegist.Add(chartKey, newChartData);
                }
            }

            // 最新の時刻を取得
            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                if (0 >= chartDataPair.Value.ChartSeries.Points.Count)
                {
                    continue;
                }

                DateTime last = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                lastDateTime = (lastDateTime < last) ? last : lastDateTime;
            }

            // Every series gets the same window, ending at the given end or, when the end is open,
            // at lastDateTime. The fixed maximum applies only when SummaryFixedAxisY is set.
            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                chartDataPair.Value.BeginTime  = beginDateTime;
                chartDataPair.Value.EndTime    = endDateTime.HasValue ? endDateTime.GetValueOrDefault() : lastDateTime;
                chartDataPair.Value.MaxYScale  = Property.SummaryFixedAxisY ? absolutMaxLevel : Double.NaN;
            }

            // Chartスレッドに通知を行う（利用クラスインスタンスをスレッド間で共有しない）
            var cloneChartRegist = new Dictionary<ChartKey, ChartData>();
            foreach (var chartRegistPair in chartRegist)
            {
                cloneChartRegist.Add(chartRegistPair.Key, chartRegistPair.Value.Clone());
            }
            _Events.DoSummaryChartEvent(chartEventId, cloneChartRegist, "RenewSummaryPerformanceChartHost");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ゲスト用カウンター グラフ表示内容更新
        /// </summary>
        private Boolean RenewSummaryPerformanceChartGuest(ArchiveDb archiveDb, ViewTarget target, List<SummaryInventory> argumentInventorys, SummaryType summaryType, DateTime beginDateTime, DateTime? endDateTime, out DateTime lastDateTime)
        {
            // CPU使用率
            Dictionary<ViewTarget, Dictionary<ChartKey, ChartData>> chartRegistMap = null;
            Dictionary<ChartKey, ChartData> chartRegist = null;
            String taskText = null;
            List<ulong> counterIdList = null;
            List<String> instanceList = null;
            SummaryChartArgs.Event chartEventId;
            Double absolutMaxLevel = Double.NaN;
            lastDateTime = beginDateTime;

            switch (summaryType)
            {
                case SummaryType.CPU:
                    chartRegistMap = _ChartRegistCPU_Guest;
                    taskText = "サマリーチャート（ゲスト：CPU）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_CpuUsage);
                    instanceList = new List<String>{""};
                    chartEventId    = SummaryChartArgs.Event.RedrawCpuGuest;
                    // Guest CPU charts the usage counter with a fixed ceiling of 100, where the
                    // host chart uses MHz and the computed core total.
                    absolutMaxLevel = 100;
                    break;

                case SummaryType.MEMORY:
                    chartRegistMap = _ChartRegistMemory_Guest;
                    taskText = "サマリーチャート（ゲスト：Memory）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_MemConsumed);
                    counterIdList.Add(Property.PerformanceID_MemShared);
                    counterIdList.Add(Property.PerformanceID_MemVmmemctl);
                    counterIdList.Add(Property.PerformanceID_MemCompressed);
                    counterIdList.Add(Property.PerformanceID_MemSwapped);
                    instanceList = new List<String>{""};
                    chartEventId    = SummaryChartArgs.Event.RedrawMemoryGuest;
                    Double guestMemorySize;
                    if (true == Double.TryParse(argumentInventorys.Find((SummaryInventory obj)=> {return "メモリ" == obj.Label; } ).Value, out guestMemorySize))
                    {
                        // The guest memory value is the configured size in MB times 1024; for
                        // example, 4096 becomes 4194304.
                        absolutMaxLevel = guestMemorySize * 1024;
                    }
                    break;

                case SummaryType.NETWORK:
                    chartRegistMap = _ChartRegistNetwork_Guest;
                    taskText = "サマリーチャート（ゲスト：Network I/O）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_NetReceived);
                    counterIdList.Add(Property.PerformanceID_NetTransmitted);
                    counterIdList.Add(Property.PerformanceID_NetUsage);
                    instanceList = null;
                    chartEventId    = SummaryChartArgs.Event.RedrawNetworkGuest;
                    absolutMaxLevel = Property.SummaryNetworkMaxYScale;
                    break;

                case SummaryType.DISK_ACCESS:
                    chartRegistMap = _ChartRegistDisk_Guest;
                    taskText = "サマリーチャート（ゲスト：Disk Access）";
                    counterIdList = new List<ulong>();
                    counterIdList.Add(Property.PerformanceID_DiskRead);
                    counterIdList.Add(Property.PerformanceID_DiskWrite);
                    counterIdList.Add(Property.PerformanceID_DiskUsage);
                    instanceList = null;
                    chartEventId    = SummaryChartArgs.Event.RedrawDiskGuest;
                    absolutMaxLevel = Property.SummaryDiskAccessMaxYScale;
                    break;

                case SummaryType.DATASTORE:
                default:
                    throw new Exception("unknown type "+ summaryType.ToString());
            }

            // This guest's register is created on first use. Unlike the host chart, there is no
            // clearing or pruning by target list, because the register holds only this guest's
            // series.
            if (false == chartRegistMap.ContainsKey(target))
            {
                chartRegistMap.Add(target, new Dictionary<ChartKey, ChartData>());
            }

            chartRegist = chartRegistMap[target];

            _Events.SetTaskLogText(taskText + " 情報取得中");

            DateTime? lastRegistTime = null;
            foreach(KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                Boolean findEnd = false;
                // 有効データの末端までpointを削除
                for (int index = chartDataPair.Value.ChartSeries.Points.Count - 1; index >= 0; index--)
                {
                    if (false == findEnd)
                    {
                        if (beginDateTime.ToOADate() > chartDataPair.Value.ChartSeries.Points[index].XValue)
                        {
                            findEnd = true;
                        }
                    }
                    else
                    {
                        // 未取得データ
                        chartDataPair.Value.ChartSeries.Points.RemoveAt(index);
                    }
                }

                if (0 < chartDataPair.Value.ChartSeries.Points.Count)
                {
                    // チャート表示の始点
                    lastRegistTime = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                }
            }

            DateTime startTime = beginDateTime;

            // 最後に登録していた以降のデータを取得する
            if ((true == lastRegistTime.HasValue) && (beginDateTime < lastRegistTime.Value))
            {
                startTime = lastRegistTime.Value;
            }

            // パフォーマンス情報を取得
            ChartDataCreator chartCreator         = new ChartDataCreator(archiveDb);
            // Only this guest is fetched, with the same instance list as the guest table for this
            // type.
            var chartDataMap = chartCreator.CreatePerformaceSeries(new List<String>{target.Name},
                                                                    counterIdList,
                                                                    instanceList,
                                                                    startTime,
                                                                    endDateTime,
                                                                    Property.SummarySamplingSec);
            if (null == chartDataMap)
            {
                throw new Exception("パフォーマンスチャート情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText(taskText + " 表示中");
            foreach (KeyValuePair<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData> chartDataPair in chartDataMap)
            {
                var chartKey = new ChartKey(chartDataPair.Key);
                if (true == chartRegist.ContainsKey(chartKey))
                {
                    // 既存情報に追加
                    if (0 != chartRegist[chartKey].ChartSeries.Points.Count)
                    {
                        var lastIndex = chartRegist[chartKey].ChartSeries.Points.Count - 1;
                        for (Int32 i = 0; i < chartDataPair.Value.ChartSeries.Points.Count; i++)
                        {
                            if (chartRegist[chartKey].ChartSeries.Points[lastIndex].XValue < chartDataPair.Value.ChartSeries.Points[i].XValue)
                            {
                                chartRegist[chartKey].ChartSeries.Points.Add(chartDataPair.Value.ChartSeries.Points[i]);
                            }
                        }
                    }
                }
                else
                {
                    // 新規情報
                    ChartData newChartData = new ChartData(chartDataPair.Value.ChartSeries, chartDataPair.Value.BeginTime, chartDataPair.Value.EndTime, Double.NaN);
                    chartRegist.Add(chartKey, newChartData);
                }
            }

            // 最新の時刻を取得
            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                if (0 >= chartDataPair.Value.ChartSeries.Points.Count)
                {
                    continue;
                }

                DateTime last = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                lastDateTime = (lastDateTime < last) ? last : lastDateTime;
            }

            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                chartDataPair.Value.BeginTime  = beginDateTime;
                chartDataPair.Value.EndTime    = endDateTime.HasValue ? endDateTime.GetValueOrDefault() : lastDateTime;
                chartDataPair.Value.MaxYScale  = Property.SummaryFixedAxisY ? absolutMaxLevel : Double.NaN;
            }

            // Chartスレッドに通知を行う（利用クラスインスタンスをスレッド間で共有しない）
            var cloneChartRegist = new Dictionary<ChartKey, ChartData>();
            foreach (var chartRegistPair in chartRegist)
            {
                cloneChartRegist.Add(chartRegistPair.Key, chartRegistPair.Value.Clone());
            }
            _Events.DoSummaryChartEvent(chartEventId, cloneChartRegist, "RenewSummaryPerformanceChartGuest");
            _Events.SetTaskLogText("");

            return true;
        }


        ////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// サマリ情報ホスト用ストレージ表示内容更新
        /// </summary>
        private Boolean RenewSummaryStorageTableHost(ArchiveDb archiveDb, List<SummaryInventory> argumentInventorys)
        {
            _Events.SetTaskLogText("サマリーテーブル（ホスト：DataStore） 情報取得中");
            // Each storage row from the database becomes one SummaryStorage; an empty result still
            // sends an empty list.
            var storageList = archiveDb.GetHostStorageLastTime();

            if (null == storageList)
            {
                throw new Exception("最新ストレージ情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText("サマリーテーブル（ホスト：DataStore） 表示中");

            var summaryRenew = new List<SummaryStorage>();

            foreach(ArchiveDb.Storage storage in storageList)
            {
                summaryRenew.Add(new SummaryStorage(storage));
            }

            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.RenewStorageHost, summaryRenew, "RenewSummaryStorageTableHost");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ゲスト用ストレージ表示内容更新
        /// </summary>
        private Boolean RenewSummaryStorageTableGuest(ArchiveDb archiveDb, ViewTarget target, List<SummaryInventory> argumentInventorys)
        {
            _Events.SetTaskLogText("サマリーテーブル（ゲスト：Drive） 情報取得中");
            // Same as the host table, but only for the selected guest's drives, read by target
            // name.
            var storageList = archiveDb.GetGuestStorageLastTime(new List<String>{target.Name});

            if (null == storageList)
            {
                throw new Exception("最新ストレージ情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText("サマリーテーブル（ゲスト：Drive） 表示中");

            var summaryRenew = new List<SummaryStorage>();

            foreach(ArchiveDb.Storage storage in storageList)
            {
                summaryRenew.Add(new SummaryStorage(storage));
            }

            _Events.DoSummaryTableEvent(SummaryTableArgs.Event.RenewStorageGuest, summaryRenew, "RenewSummaryStorageTableGuest");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ストレージ用 グラフ表示内容更新
        /// </summary>
        private Boolean RenewSummaryStorageChartHost(ArchiveDb archiveDb, List<SummaryInventory> argumentInventorys, DateTime beginDateTime, DateTime? endDateTime, out DateTime lastDateTime)
        {
            // Follows the same trim, resume and merge steps as the counter charts, with no counter
            // list and no pruning. Every storage series returned by CreateHostStorageSeries with
            // null as its first argument is cached, and the fixed ceiling is 100.
            Dictionary<ChartKey, ChartData> chartRegist = _ChartRegistStrage;

            lastDateTime = beginDateTime;

            _Events.SetTaskLogText("サマリーチャート（ホスト：DataStore） 情報取得中");

            DateTime? lastRegistTime = null;
            foreach(KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                Boolean findEnd = false;
                // 有効データの末端までpointを削除
                for (int index = chartDataPair.Value.ChartSeries.Points.Count - 1; index >= 0; index--)
                {
                    if (false == findEnd)
                    {
                        if (beginDateTime.ToOADate() > chartDataPair.Value.ChartSeries.Points[index].XValue)
                        {
                            findEnd = true;
                        }
                    }
                    else
                    {
                        // 未取得データ
                        chartDataPair.Value.ChartSeries.Points.RemoveAt(index);
                    }
                }

                if (0 < chartDataPair.Value.ChartSeries.Points.Count)
                {
                    // チャート表示の始点
                    lastRegistTime = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                }
            }

            DateTime startTime = beginDateTime;

            // 最後に登録していた以降のデータを取得する
            if ((true == lastRegistTime.HasValue) && (beginDateTime < lastRegistTime.Value))
            {
                startTime = lastRegistTime.Value;
            }

            // パフォーマンス情報を取得
            ChartDataCreator chartCreator         = new ChartDataCreator(archiveDb);
            var chartDataMap = chartCreator.CreateHostStorageSeries(null,
                                                                    startTime,
                                                                    endDateTime,
                                                                    Property.SummarySamplingSec);
            if (null == chartDataMap)
            {
                throw new Exception("ストレージチャート情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText("サマリーチャート（ホスト：DataStore） 表示中");
            foreach (KeyValuePair<ChartDataCreator.StorageChartKey, ChartDataCreator.ChartData> chartDataPair in chartDataMap)
            {
                var chartKey = new ChartKey(chartDataPair.Key);
                if (true == chartRegist.ContainsKey(chartKey))
                {
                    // 既存情報に追加
                    if (0 != chartRegist[chartKey].ChartSeries.Points.Count)
                    {
                        var lastIndex = chartRegist[chartKey].ChartSeries.Points.Count - 1;
                        for (Int32 i = 0; i < chartDataPair.Value.ChartSeries.Points.Count; i++)
                        {
                            if (chartRegist[chartKey].ChartSeries.Points[lastIndex].XValue < chartDataPair.Value.ChartSeries.Points[i].XValue)
                            {
                                chartRegist[chartKey].ChartSeries.Points.Add(chartDataPair.Value.ChartSeries.Points[i]);
                            }
                        }
                    }
                }
                else
                {
                    // 新規情報
                    ChartData newChartData = new ChartData(chartDataPair.Value.ChartSeries, chartDataPair.Value.BeginTime, chartDataPair.Value.EndTime, Double.NaN);
                    chartRegist.Add(chartKey, newChartData);
                }
            }

            // 最新の時刻を取得
            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                if (0 >= chartDataPair.Value.ChartSeries.Points.Count)
                {
                    continue;
                }

                DateTime last = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                lastDateTime = (lastDateTime < last) ? last : lastDateTime;
            }

            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                chartDataPair.Value.BeginTime = beginDateTime;
                chartDataPair.Value.EndTime   = endDateTime.HasValue ? endDateTime.GetValueOrDefault() : lastDateTime;
                chartDataPair.Value.MaxYScale  = Property.SummaryFixedAxisY ? 100 : Double.NaN;
            }

            // Chartスレッドに通知を行う（利用クラスインスタンスをスレッド間で共有しない）
            var cloneChartRegist = new Dictionary<ChartKey, ChartData>();
            foreach (var chartRegistPair in chartRegist)
            {
                cloneChartRegist.Add(chartRegistPair.Key, chartRegistPair.Value.Clone());
            }
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.RedrawStorageHost, cloneChartRegist, "RenewSummaryStorageChartHost");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// サマリ情報ストレージゲスト用 グラフ表示内容更新
        /// </summary>
        private Boolean RenewSummaryStorageChartGuest(ArchiveDb archiveDb, ViewTarget target, List<SummaryInventory> argumentInventorys, DateTime beginDateTime, DateTime? endDateTime, out DateTime lastDateTime)
        {
            Dictionary<ChartKey, ChartData> chartRegist = null;

            lastDateTime = beginDateTime;

            // The guest's storage register is created on first use, and its series come from
            // CreateGuestStrageSeries for this guest only. The fixed ceiling is 100, as for host
            // storage.
            if (false == _ChartRegistStrage_Guest.ContainsKey(target))
            {
                _ChartRegistStrage_Guest.Add(target, new Dictionary<ChartKey, ChartData>());
            }

            chartRegist = _ChartRegistStrage_Guest[target];

            _Events.SetTaskLogText("サマリーチャート（ゲスト：Drive） 情報取得中");

            DateTime? lastRegistTime = null;
            foreach(KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                Boolean findEnd = false;
                // 有効データの末端までpointを削除
                for (int index = chartDataPair.Value.ChartSeries.Points.Count - 1; index >= 0; index--)
                {
                    if (false == findEnd)
                    {
                        if (beginDateTime.ToOADate() > chartDataPair.Value.ChartSeries.Points[index].XValue)
                        {
                            findEnd = true;
                        }
                    }
                    else
                    {
                        // 未取得データ
                        chartDataPair.Value.ChartSeries.Points.RemoveAt(index);
                    }
                }

                if (0 < chartDataPair.Value.ChartSeries.Points.Count)
                {
                    // チャート表示の始点
                    lastRegistTime = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                }
            }

            DateTime startTime = beginDateTime;

            // 最後に登録していた以降のデータを取得する
            if ((true == lastRegistTime.HasValue) && (beginDateTime < lastRegistTime.Value))
            {
                startTime = lastRegistTime.Value;
            }

            // パフォーマンス情報を取得
            ChartDataCreator chartCreator         = new ChartDataCreator(archiveDb);
            var chartDataMap = chartCreator.CreateGuestStrageSeries(new List<String>{target.Name},
                                                                    null,
                                                                    startTime,
                                                                    endDateTime,
                                                                    Property.SummarySamplingSec);
            if (null == chartDataMap)
            {
                throw new Exception("ストレージチャート情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText("サマリーチャート（ゲスト：Drive） 表示中");
            foreach (KeyValuePair<ChartDataCreator.StorageChartKey, ChartDataCreator.ChartData> chartDataPair in chartDataMap)
            {
                var chartKey = new ChartKey(chartDataPair.Key);
                if (true == chartRegist.ContainsKey(chartKey))
                {
                    // 既存情報に追加
                    if (0 != chartRegist[chartKey].ChartSeries.Points.Count)
                    {
                        var lastIndex = chartRegist[chartKey].ChartSeries.Points.Count - 1;
                        for (Int32 i = 0; i < chartDataPair.Value.ChartSeries.Points.Count; i++)
                        {
                            if (chartRegist[chartKey].ChartSeries.Points[lastIndex].XValue < chartDataPair.Value.ChartSeries.Points[i].XValue)
                            {
                                chartRegist[chartKey].ChartSeries.Points.Add(chartDataPair.Value.ChartSeries.Points[i]);
                            }
                        }
                    }
                }
                else
                {
                    // 新規情報
                    ChartData newChartData = new ChartData(chartDataPair.Value.ChartSeries, chartDataPair.Value.BeginTime, chartDataPair.Value.EndTime, Double.NaN);
                    chartRegist.Add(chartKey, newChartData);
                }
            }

            // 最新の時刻を取得
            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                if (0 >= chartDataPair.Value.ChartSeries.Points.Count)
                {
                    continue;
                }

                DateTime last = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                lastDateTime = (lastDateTime < last) ? last : lastDateTime;
            }

            foreach (KeyValuePair<ChartKey, ChartData> chartDataPair in chartRegist)
            {
                chartDataPair.Value.BeginTime = beginDateTime;
                chartDataPair.Value.EndTime   = endDateTime.HasValue ? endDateTime.GetValueOrDefault() : lastDateTime;
                chartDataPair.Value.MaxYScale = Property.SummaryFixedAxisY ? 100 : Double.NaN;
            }

            // Chartスレッドに通知を行う（利用クラスインスタンスをスレッド間で共有しない）
            var cloneChartRegist = new Dictionary<ChartKey, ChartData>();
            foreach (var chartRegistPair in chartRegist)
            {
                cloneChartRegist.Add(chartRegistPair.Key, chartRegistPair.Value.Clone());
            }
            _Events.DoSummaryChartEvent(SummaryChartArgs.Event.RedrawStorageGuest, cloneChartRegist, "RenewSummaryStorageChartGuest");
            _Events.SetTaskLogText("");

            return true;
        }

        private void HardwareInitialize()
        {
            // Clears only the status and history panels; _HardWareLogLastTime keeps its value.
            _Events.DoHardwareStatusEvent(HardwareStatusArgs.Event.Clear, null, "HardwareInitialize");
            _Events.DoHardwareHistoryLogEvent(HardwareHistoryLogArgs.Event.Clear, null, "HardwareInitialize");
        }

        /// <summary>
        /// ハードウェア情報用の最新を表示
        /// </summary>
        private Boolean RenewHardwareStatus(ArchiveDb archiveDb)
        {
            _Events.SetTaskLogText("ハードウェア健全性 情報取得中");
            // Each row from GetHardwareLastTime is wrapped in HardwareStatus and sent in one Renew
            // event. A null result throws with the database error.
            var enumstatusList = archiveDb.GetHardwareLastTime();

            if (null == enumstatusList)
            {
                throw new Exception("ハードウェア健全性情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText("ハードウェア健全性 表示中");

            var statusList = new List<HardwareStatus>();
            foreach (var status in enumstatusList)
            {
                statusList.Add(new HardwareStatus(status));
            }

            _Events.DoHardwareStatusEvent(HardwareStatusArgs.Event.Renew, statusList, "RenewHardWareStatus");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// ハードウェアチャート用の表示
        /// </summary>
        private Boolean RenewHardwareChart(ArchiveDb archiveDb, String groupName, String sensorName, DateTime beginDateTime, DateTime? endDateTime = null)
        {
            _Events.SetTaskLogText("ハードウェア健全性（チャート） 情報取得中");

            ChartDataCreator chartCreator         = new ChartDataCreator(archiveDb);

            // Series for all sensors are built with PerfSamplingSec sampling and then filtered
            // down to the requested group and sensor, both matched exactly.
            var raw = chartCreator.CreateHardwareStatusSeries(beginDateTime, endDateTime, Property.PerfSamplingSec);

            if (null == raw)
            {
                throw new Exception(archiveDb.LastErrorMessage);
            }

            _Events.SetTaskLogText("ハードウェア健全性（チャート） 表示中");

            var chartList = new Dictionary<ChartKey, ChartData>();
            foreach (KeyValuePair<ChartDataCreator.SensorChartKey, ChartDataCreator.ChartData> chartDataPair in raw)
            {
                if (chartDataPair.Key.GroupName != groupName)
                {
                    continue;
                }

                if (chartDataPair.Key.SensorName != sensorName)
                {
                    continue;
                }

                var key = new ChartKey(chartDataPair.Key);
                var value = new ChartData(chartDataPair.Value.ChartSeries, chartDataPair.Value.BeginTime, chartDataPair.Value.EndTime, Double.NaN);
                chartList.Add(key, value);
            }

            // With no matching series, the method returns false without sending an event.
            if (0 == chartList.Count)
            {
                _Events.SetTaskLogText("");
                return false;
            }

            // Unlike the summary charts, the end fallback starts from DateTime.MinValue. A
            // matching series with no points and an open end therefore gets MinValue as its
            // EndTime.
            DateTime lastDateTime = DateTime.MinValue;
            foreach (var chartData in chartList.Values)
            {
                if (0 >= chartData.ChartSeries.Points.Count)
                {
                    continue;
                }

                DateTime last = DateTime.FromOADate(chartData.ChartSeries.Points[chartData.ChartSeries.Points.Count - 1].XValue);
                lastDateTime = (lastDateTime < last) ? last : lastDateTime;
            }

            foreach (ChartData chartData in chartList.Values)
            {
                chartData.BeginTime  = beginDateTime;
                chartData.EndTime    = endDateTime.HasValue ? endDateTime.GetValueOrDefault() : lastDateTime;
                // The Y maximum follows the summary fixed-axis setting, with a ceiling of 100.
                chartData.MaxYScale  = Property.SummaryFixedAxisY ? 100 : Double.NaN;
            }

            // Chartスレッドに通知を行う（利用クラスインスタンスをスレッド間で共有しない）
            var cloneChartList = new Dictionary<ChartKey, ChartData>();
            foreach (var chartListPair in chartList)
            {
                cloneChartList.Add(chartListPair.Key, chartListPair.Value.Clone());
            }
            _Events.DoHardwareChartEvent(HardwareChartArgs.Event.Redraw, cloneChartList, "RenewHardwareChart");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// ハードウェア情報用のログ表示
        /// </summary>
        private void RenewHardwareLog(ArchiveDb archiveDb, DateTime beginDateTime, DateTime? endDateTime = null)
        {
            Dictionary<String, String> lastStatusList = null;
            DateTime? lastCheckTime = null;

            var argumentInventorys = new List<HardwareChangeInfo>();

            // After the first call the scan starts at _HardWareLogLastTime instead of
            // beginDateTime. Because the result is appended to the log, each later call adds only
            // changes found from the newest snapshot seen so far onward.
            beginDateTime = (true == _HardWareLogLastTime.HasValue) ? _HardWareLogLastTime.Value : beginDateTime;
            _HardWareLogLastTime = beginDateTime;

            DateTime lastScanTime = (true == endDateTime.HasValue) ? endDateTime.Value : DateTime.Now;

            // The scan walks backwards in HWHistoryCheckScale slices, clipped at the start as in
            // the inventory history. With a one-hour scale and a range of 02:30 to 05:00, the
            // slices are 04:00-05:00, 03:00-04:00 and 02:30-03:00.
            for (DateTime scanTime = lastScanTime ; scanTime > beginDateTime ; scanTime = scanTime.Add(-Property.HWHistoryCheckScale))
            {
                DateTime fromScanTime = scanTime.Add(-Property.HWHistoryCheckScale);

                if (fromScanTime < beginDateTime)
                {
                    fromScanTime = beginDateTime;
                }

                // 履歴情報を取得
                _Events.SetTaskLogText(String.Format("ハードウェア健全性（履歴） 情報取得中[{0} - {1}]", fromScanTime.ToString(), scanTime.ToString()));
                var archiveTimelineList = archiveDb.GetHardwareTimelines(fromScanTime, scanTime);

                if (null == archiveTimelineList)
                {
                    throw new Exception("ハードウェア健全性（履歴）情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
                }

                // Empty slices are skipped. Otherwise snapshot times are sorted newest first, and
                // the newest one raises _HardWareLogLastTime when it is later.
                if (0 < archiveTimelineList.Count)
                {
                    _Events.SetTaskLogText(String.Format("ハードウェア健全性（履歴） 変化チェック中[{0} - {1}]", fromScanTime.ToString(), scanTime.ToString()));
                    var scanTimeList = new List<DateTime>();

                    foreach (KeyValuePair<DateTime, List<ArchiveDb.Hardware>> snapShot in archiveTimelineList)
                    {
                        scanTimeList.Add(snapShot.Key);
                    }
                    scanTimeList.Sort((DateTime obj1, DateTime obj2) => { return obj2.CompareTo(obj1); });

                    if (_HardWareLogLastTime < scanTimeList[0])
                    {
                        _HardWareLogLastTime = scanTimeList[0];
                    }

                    foreach (DateTime listScanTime in scanTimeList)
                    {
                        if (null == lastStatusList)
                        {
                            lastStatusList = new Dictionary<String, String>();

                            foreach (ArchiveDb.Hardware snapShot in archiveTimelineList[listScanTime])
                            {
                                // A sensor is identified by "group.name". The first snapshot seen
                                // seeds the state, and a duplicate path in one snapshot keeps its
                                // first state.
                                String sensorPath = String.Format("{0}.{1}", snapShot.GroupName, snapShot.Name);

                                if (false == lastStatusList.ContainsKey(sensorPath))
                                {
                                    lastStatusList.Add(sensorPath, snapShot.State);
                                }
                            }

                            lastCheckTime = listScanTime;
                            continue;
                        }

                        // The comparison follows the inventory history. Each change is stamped
                        // with the newer snapshot's time: older-only sensors are logged as
                        // 削除されました, differing states as a change from older to newer, and
                        // newer-only sensors as 追加されました. The state then becomes the older
                        // snapshot's.
                        Dictionary<String, String> tempLastStatusList = new Dictionary<String, String>(lastStatusList);
                        // スナップショット
                        foreach (ArchiveDb.Hardware snapShot in archiveTimelineList[listScanTime])
                        {
                            String sensorPath = String.Format("{0}.{1}", snapShot.GroupName, snapShot.Name);

                            if (false == tempLastStatusList.ContainsKey(sensorPath))
                            {
                                // 以降の情報から消えていた
                                argumentInventorys.Add(new HardwareChangeInfo(lastCheckTime.Value, snapShot.GroupName, snapShot.Name, @"削除されました。"));

                                if (false == lastStatusList.ContainsKey(sensorPath))
                                {
                                    lastStatusList.Add(sensorPath, snapShot.State);
                                }
                            }
                            else
                            {
                                if (snapShot.State != tempLastStatusList[sensorPath])
                                {
                                    // 値が変化した
                                    argumentInventorys.Add(new HardwareChangeInfo(lastCheckTime.Value, snapShot.GroupName, snapShot.Name, String.Format(@"[{0}]が[{1}]に変化しました。", snapShot.State, tempLastStatusList[sensorPath])));

                                    lastStatusList[sensorPath] = snapShot.State;
                                }

                                tempLastStatusList.Remove(sensorPath);
                            }
                        }

                        foreach (KeyValuePair<String, String> keyValue in tempLastStatusList)
                        {
                            // The path is split at '.', and the first two pieces become the group
                            // and sensor name of the added-sensor entry.
                            var split = keyValue.Key.Split('.');

                            argumentInventorys.Add(new HardwareChangeInfo(lastCheckTime.Value, split[0], split[1], @"追加されました。"));
                            lastStatusList.Remove(keyValue.Key);
                        }

                        lastCheckTime = listScanTime;
                    }
                }
            }

            _Events.SetTaskLogText("ハードウェア健全性（履歴） 表示中");
            // Changes are sent with Append after all slices, in the order they were found: newest
            // slice first, and newest change first within a slice.
            _Events.DoHardwareHistoryLogEvent(HardwareHistoryLogArgs.Event.Append, argumentInventorys, "RenewHardWareLog");
            _Events.SetTaskLogText("");
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// パフォーマンス情報描画パネルの初期化
        /// </summary>
        private void PerformanceInitialize()
        {
            // For each panel index below PERFORMANCE_CHART_MAX, the registration is dropped and
            // the type selector, chart and table are reset. The counter sets stored in
            // Property.PerfData0 to PerfData3 are not touched, so a later reload can restore them.
            for (Int32 index = 0 ; index < Property.PERFORMANCE_CHART_MAX ; index++)
            {
                if (true == _ChartPerformanceInfo.ContainsKey(index))
                {
                    _ChartPerformanceInfo.Remove(index);
                }

                _Events.DoPerformanceChartTypeEvent(index, PerformanceChartTypeArgs.Event.Reset, new List<String>(), "PerformanceInitialize");
                _Events.DoPerformanceChartEvent(index, PerformanceChartArgs.Event.Clear, "PerformanceInitialize");
                _Events.DoPerformanceTableEvent(index, PerformanceTableArgs.Event.Clear, "PerformanceInitialize");
            }
        }

        /// <summary>
        /// パフォーマンス情報用の表示
        /// </summary>
        public Boolean RegistPerformanceChart(Int32 index, ViewTarget target, Dictionary<UInt64, List<String>> registCounterList, DateTime startTime, DateTime? endTime)
        {
            _Events.SetTaskLogText("パフォーマンスデータ 登録中");
            Int32 samplingIntervalsec = Property.PerfSamplingSec;

            // 登録済みのカウンター一覧を使用する
            if (null == registCounterList)
            {
                // A null counter map means the panel's current counters are registered again. The
                // copy keeps the new PerformanceInfo from sharing the old map, and the lookup
                // throws KeyNotFoundException if the panel has no registration.
                registCounterList  = new Dictionary<ulong, List<string>>(_ChartPerformanceInfo[index].CounterIdMap);
            }

            // カウンター一覧を取得する
            _Events.SetTaskLogText("カウンター一覧取得中");

            var counterDataMap = new Dictionary<UInt64, ArchiveDb.CounterData>();

            // Counter definitions are indexed by ID, with the first occurrence winning, so each
            // registered counter's unit can be looked up.
            var counterInfo = _ArchiveDb.GetPerformanceCounterInfo();
            if (null == counterInfo)
            {
                throw new Exception("パフォーマンスカウンター情報の取得に失敗しました。\n" + _ArchiveDb.LastErrorMessage);
            }

            foreach (ArchiveDb.CounterData counterData in counterInfo)
            {
                if (false == counterDataMap.ContainsKey(counterData.CounterId))
                {
                    counterDataMap.Add(counterData.CounterId, counterData);
                }
            }

            // 新情報を登録
            if (true == _ChartPerformanceInfo.ContainsKey(index))
            {
                _ChartPerformanceInfo.Remove(index);
            }

            // カウンターごとの単位を判定
            var unitsStringList = new List<String>();
            // Distinct unit strings, in registration order, feed the chart type reset. A panel
            // mixing counters of two units therefore sends two entries.
            foreach(KeyValuePair<ulong, List<string>> perPair in registCounterList)
            {
                if (true == counterDataMap.ContainsKey(perPair.Key))
                {
                    if (false == unitsStringList.Contains(counterDataMap[perPair.Key].UnitsString))
                    {
                        unitsStringList.Add(counterDataMap[perPair.Key].UnitsString);
                    }
                }
                else
                {
                    throw new Exception(String.Format("{0} [CounterID.{1}]", "カウンター情報の読込に失敗しました。", perPair.Key));
                }
            }

            _Events.DoPerformanceChartTypeEvent(index, PerformanceChartTypeArgs.Event.Reset, unitsStringList, "RegistPerformanceChart");
            // The new PerformanceInfo starts with an empty series map, so the next
            // RenewPerformanceChart for this panel fetches its whole window.
            _ChartPerformanceInfo.Add(index, new PerformanceInfo(target, registCounterList, new Dictionary<ChartKey, ChartData>(), samplingIntervalsec, counterDataMap));

            // 情報を保存
            PerformanceDataSave(index);
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// パフォーマンス情報用の表示（再取得）
        /// </summary>
        private Boolean RenewPerformanceChart(ArchiveDb archiveDb, Int32 index, DateTime beginDateTime, DateTime? endDateTime)
        {
            // A panel without a registration is left as it is and still reports success.
            if (false == _ChartPerformanceInfo.ContainsKey(index))
            {
                _Events.SetTaskLogText("");
                return true;
            }

            PerformanceInfo perInfo       = _ChartPerformanceInfo[index];
            var             chartDataMap  = perInfo.ChartDataMap;
            DateTime?       lastRegistTime  = null;

            // Trimming works as in the summary charts: points before the newest point older than
            // beginDateTime are removed. The last point of the last non-empty series sets where
            // fetching resumes.
            foreach(KeyValuePair<ChartKey, ChartData> chartDataPair in perInfo.ChartDataMap)
            {
                Boolean findEnd = false;
                // 有効データの末端までpointを削除
                for (int i = chartDataPair.Value.ChartSeries.Points.Count - 1; i >= 0; i--)
                {
                    if (false == findEnd)
                    {
                        if (beginDateTime.ToOADate() > chartDataPair.Value.ChartSeries.Points[i].XValue)
                        {
                            findEnd = true;
                        }
                    }
                    else
                    {
                        // 未取得データ
                        chartDataPair.Value.ChartSeries.Points.RemoveAt(i);
                    }
                }

                if (0 < chartDataPair.Value.ChartSeries.Points.Count)
                {
                    // チャート表示の始点
                    lastRegistTime = DateTime.FromOADate(chartDataPair.Value.ChartSeries.Points[chartDataPair.Value.ChartSeries.Points.Count - 1].XValue);
                }
            }

            DateTime startTime = beginDateTime;

            // 最後に登録していた以降のデータを取得する
            if ((true == lastRegistTime.HasValue) && (beginDateTime < lastRegistTime.Value))
            {
                startTime = lastRegistTime.Value;
            }

            var counterIdList = new List<UInt64>();
            var instanceList  = new List<String>();
            // The query takes the union of all registered counters and of all their instances,
            // without duplicates.
            foreach (var counterIdPair in perInfo.CounterIdMap)
            {
                if (false == counterIdList.Contains(counterIdPair.Key))
                {
                    counterIdList.Add(counterIdPair.Key);
                }

                foreach (var instance in counterIdPair.Value)
                {
                    if (false == instanceList.Contains(instance))
                    {
                        instanceList.Add(instance);
                    }
                }
            }

            // パフォーマンス情報を取得
            _Events.SetTaskLogText(String.Format("パフォーマンス({0}) 情報取得中", index));
            ChartDataCreator chartCreator = new ChartDataCreator(archiveDb);
            var chartDataMapResult = chartCreator.CreatePerformaceSeries(new List<String>{perInfo.Target.Name},
                                                                   counterIdList,
                                                                   instanceList,
                                                                   startTime,
                                                                   endDateTime,
                                                                   Property.PerfSamplingSec);

            if (null == chartDataMapResult)
            {
                throw new Exception("パフォーマンスチャート情報の取得に失敗しました。\n" +  archiveDb.LastErrorMessage);
            }

            foreach (KeyValuePair<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData> chartDataPair in chartDataMapResult)
            {
                // The union query can return combinations that were never registered, so each
                // result must match a registered counter and one of that counter's instances. For
                // example, with {A: ["x"], B: ["y"]} the query covers A and B with x and y, and a
                // returned A/y series is skipped.
                if (false == perInfo.CounterIdMap.ContainsKey(chartDataPair.Key.CounterId))
                {
                    continue;
                }

                if (false == perInfo.CounterIdMap[chartDataPair.Key.CounterId].Contains(chartDataPair.Key.Instance))
                {
                    continue;
                }

                var chartKey = new ChartKey(chartDataPair.Key);
                if (true == chartDataMap.ContainsKey(chartKey))
                {
                    // 既存情報に追加
                    if (0 != chartDataMap[chartKey].ChartSeries.Points.Count)
                    {
                        var lastIndex = chartDataMap[chartKey].ChartSeries.Points.Count - 1;
                        for (Int32 i = 0; i < chartDataPair.Value.ChartSeries.Points.Count; i++)
                        {
                            if (chartDataMap[chartKey].ChartSeries.Points[lastIndex].XValue < chartDataPair.Value.ChartSeries.Points[i].XValue)
                            {
                                chartDataMap[chartKey].ChartSeries.Points.Add(chartDataPair.Value.ChartSeries.Points[i]);
                            }
                        }
                    }
                }
                else
                {
                    // 新規情報
                    ChartData newChartData = new ChartData(chartDataPair.Value.ChartSeries, chartDataPair.Value.BeginTime, chartDataPair.Value.EndTime, Double.NaN);
                    chartDataMap.Add(chartKey, newChartData);
                }
            }

            _Events.SetTaskLogText(String.Format("パフォーマンス({0}) 表示中", index));
            // Each event gets its own Clone() of the registration, taken after the merge.
            _Events.DoPerformanceTableEvent(index, PerformanceTableArgs.Event.Redrow, perInfo.Clone(), "RenewPerformanceChart");
            _Events.DoPerformanceChartEvent(index, PerformanceChartArgs.Event.Redrow, perInfo.Clone(), "RenewPerformanceChart");
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// パフォーマンス情報（再）取得
        /// </summary>
        private Boolean PerformanceDataLoad(Int32 index, ViewTarget target, DateTime startTime, DateTime? endTime)
        {
            _Events.SetTaskLogText("パフォーマンスデータ読込み中");
            Boolean clear = true;
            // The four stored strings are indexed by panel, so an index above 3 throws
            // IndexOutOfRangeException. A zero-length string skips deserialization, and the panel
            // is then cleared.
            var binaryTextList = new String[]{Property.PerfData0, Property.PerfData1, Property.PerfData2, Property.PerfData3};

            if (0 < binaryTextList[index].Length)
            {
                var perfSeri = new PerformanceSerialize(binaryTextList[index]);

                // Stored sets are looked up by BOM instance ID and target name. When a set exists
                // it is registered again through RegistPerformanceChart, which also saves it back.
                var perCounterInfo = perfSeri.GetCounterInfo(Property.BomInstanceId, target.Name);

                if (null != perCounterInfo)
                {
                    var registerCounterList = new Dictionary<UInt64, List<String>>(perCounterInfo.CounterList);

                    RegistPerformanceChart(index, target, registerCounterList, startTime, endTime);
                    clear = false;
                }
            }

            // Without a stored set the panel's registration is removed, so RenewPerformanceChart
            // leaves it untouched.
            if ((true == clear) && (true == _ChartPerformanceInfo.ContainsKey(index)))
            {
                _ChartPerformanceInfo.Remove(index);
            }
            _Events.SetTaskLogText("");

            return true;
        }

        /// <summary>
        /// パフォーマンス情報の保存
        /// </summary>
        private Boolean PerformanceDataSave(Int32 index)
        {
            _Events.SetTaskLogText("パフォーマンスデータ 保存中");

            // PerformanceInfo? only compiles because PerformanceInfo is a struct, so perInfo holds
            // a copy of the entry while its dictionaries stay shared. The lock covers only the
            // lookup.
            PerformanceInfo? perInfo = null;

            lock (_ChartPerformanceInfo)
            {
                if (true == _ChartPerformanceInfo.ContainsKey(index))
                {
                    perInfo = _ChartPerformanceInfo[index];
                }
            }

            if (false == perInfo.HasValue)
            {
                _Events.SetTaskLogText("");
                return false;
            }

            // シリアライズ化して保存する
            var binaryTextList = new String[]{Property.PerfData0, Property.PerfData1, Property.PerfData2, Property.PerfData3};
            // The new PerformanceSerialize starts from the panel's existing stored text, and
            // AddPerformanceSerialize then adds this target's set under the instance ID and target
            // name.
            var perfSeri = new PerformanceSerialize(binaryTextList[index]);

            lock (perInfo.Value.CounterIdMap)
            {
                perfSeri.AddPerformanceSerialize(Property.BomInstanceId, perInfo.Value.Target.Name, perInfo.Value.CounterIdMap);
            }

            //記録しておく
            var serializeText = perfSeri.GetString();
            // Only indexes 0 to 3 are written back, and SaveConfig then persists the settings.
            switch(index)
            {
                case 0:     Property.PerfData0 = serializeText; break;
                case 1:     Property.PerfData1 = serializeText; break;
                case 2:     Property.PerfData2 = serializeText; break;
                case 3:     Property.PerfData3 = serializeText; break;
            }
            Property.SaveConfig();

            _Events.SetTaskLogText("");

            return true;
        }


        /// <summary>
        /// Describes one inventory row. Text is the label shown, which the chart methods also
        /// search for. Key is the inventory property, ConvertMethod an optional formatter for
        /// display, and SecondlyKey a fallback property tried when Key is missing and SecondlyKey
        /// is non-empty.
        /// </summary>
        private class SummaryInventoryTable
        {
            public String       Text;
            public String       Key;
            public Converter<String, String>    ConvertMethod;
            public String       SecondlyKey;

            public SummaryInventoryTable(String text, String key, Converter<String, String> method = null, String secondlyKey = "")
            {
                this.Text = text;
                this.Key  = key;
                this.ConvertMethod = method;
                this.SecondlyKey   = secondlyKey;
            }
        }
        /// <summary>
        /// Selects the counter set in the summary table and chart methods. DATASTORE is rejected by
        /// all four of them, which throw for it; storage uses its own methods.
        /// </summary>
        private enum SummaryType
        {
            CPU,
            MEMORY,
            NETWORK,
            DISK_ACCESS,
            DATASTORE,
        }
    }
}
