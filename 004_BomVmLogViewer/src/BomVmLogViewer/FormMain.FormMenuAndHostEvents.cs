/*
 * Hosts the main window's setup, menu commands, periodic refresh, tree selection and host-summary
 * grid handlers, most of which turn user actions into RequestMethodData items pushed onto
 * _RequestManage's LOW or HIGH priority queue. The constructor builds the shared Events object and
 * the request manager around it, then routes each private event through DoNecessaryInvoke into a
 * matching DoPrivateEvents handler. FormMain_Load loads properties, starts the request manager and
 * only then queues the first requests and starts timerRenew. The settings import and settings
 * dialog share one per-user named mutex and release it in finally only when WaitOne(0) took it.
 * Setting or target changes clear the LOW queue so stale refresh requests are dropped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Windows.Forms.DataVisualization.Charting;

namespace BomVmLogViewer
{
    public partial class FormMain : Form
    {
        // チャートチェックボタン切り替え
        private readonly String[] CHART_TYPE_SINGLE_NAME = new String[] { "折れ線グラフ", "積み上げ縦棒グラフ", "積み上げ面グラフ" };
        /// <summary>
        /// Chart-type labels for a checkable chart-type control: the single-target list offers
        /// three entries, while the multi-target list holds only the first two, so the stacked-area
        /// choice never appears there.
        /// </summary>
        private readonly String[] CHART_TYPE_MULTI_NAME = new String[] { "折れ線グラフ", "積み上げ縦棒グラフ" };

        /// <summary>
        /// Five on/off flags for host performance items, all starting as true; the guest array
        /// below has the same length and default.
        /// </summary>
        private bool[] _HostPerfEnabled = new Boolean[] { true, true, true, true, true };
        private bool[] _GuestPerfEnabled = new Boolean[] { true, true, true, true, true };

        // パフォーマンスログのチャート種別
        private Dictionary<ViewTarget, PerformanceKind> _ChartPerformanceKind = new Dictionary<ViewTarget, PerformanceKind>();

        /*************************/
        /*                       */
        /*  コンストラクタ       */
        /*                       */
        /*************************/
        public FormMain()
        {
            // Designer controls must exist before the chart axes below are styled and the handlers
            // are attached.
            InitializeComponent();

            // 設定変更の排他制御を行う名称
            String name = string.Format(@"Global\{1}BomVmLogViewer_Setting[{0}]", Environment.UserName, "MUTEX_TORVATRA_BOM8_");

            // 変数追加
            // (リクエストマネージャよりも先に初期化を行うこと）
            _PrivateEvents = new Events();
            // The Events instance passed to RequestManage here is the one whose events are
            // subscribed at the end of the constructor.
            _RequestManage = new RequestManage(_PrivateEvents);
            // Creating the mutex with initiallyOwned false leaves it free; the menu handlers claim
            // it only for the length of an import or settings dialog.
            _MutexSetting = new System.Threading.Mutex(false, name);
            // The tab manager wraps tabControl; FormMain_Load later uses it to hide the
            // DISABLE_OPERATION page, and target changes use it to jump to the TIME tab.
            _TabManager = new TabPageManager(tabControl);
            _CurrentTarget = null;
            _ArchiveDb = null;
            _Closing = false;

            // ラベルのフォント
            Font fontItalic = new Font("Microsoft Sans Serif", 10, FontStyle.Italic, GraphicsUnit.Pixel);
            // Both fonts are 10 pixels high because GraphicsUnit.Pixel is given, so axis titles
            // keep the same pixel size whatever the display DPI.
            Font fontRegular = new Font("Microsoft Sans Serif", 10, FontStyle.Regular, GraphicsUnit.Pixel);

            // ホストチャートラベルフォント
            chartCpuHost.ChartAreas[0].AxisY.TitleFont = fontItalic;
            // Each host summary chart uses the italic font for its first chart area's Y-axis
            // title; the guest charts below get the same treatment.
            chartMemoryHost.ChartAreas[0].AxisY.TitleFont = fontItalic;
            chartNetworkHost.ChartAreas[0].AxisY.TitleFont = fontItalic;
            chartDiskHost.ChartAreas[0].AxisY.TitleFont = fontItalic;
            chartStrageHost.ChartAreas[0].AxisY.TitleFont = fontItalic;

            // ゲストチャートラベルフォント
            chartCpuGuest.ChartAreas[0].AxisY.TitleFont = fontItalic;
            chartMemoryGuest.ChartAreas[0].AxisY.TitleFont = fontItalic;
            chartNetworkGuest.ChartAreas[0].AxisY.TitleFont = fontItalic;
            chartDiskGuest.ChartAreas[0].AxisY.TitleFont = fontItalic;
            chartStrageGuest.ChartAreas[0].AxisY.TitleFont = fontItalic;

            // パフォーマンスチャートラベルフォント
            chartPerformance0.ChartAreas[0].AxisY.TitleFont = fontRegular;
            chartPerformance1.ChartAreas[0].AxisY.TitleFont = fontRegular;
            chartPerformance2.ChartAreas[0].AxisY.TitleFont = fontRegular;
            chartPerformance3.ChartAreas[0].AxisY.TitleFont = fontRegular;
            chartPerformance0.ChartAreas[0].AxisY2.TitleFont = fontRegular;
            chartPerformance1.ChartAreas[0].AxisY2.TitleFont = fontRegular;
            chartPerformance2.ChartAreas[0].AxisY2.TitleFont = fontRegular;
            chartPerformance3.ChartAreas[0].AxisY2.TitleFont = fontRegular;

            // プライベートイベントハンドラ設定
            _PrivateEvents.CurrentTarget += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsCurrentTarget(sender, arg); })); };
            _PrivateEvents.ArchiveDb += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsArchiveDb(sender, arg); })); };
            _PrivateEvents.UpdateTimeText += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsUpdateTimeText(sender, arg); })); };
            _PrivateEvents.TaskLogText += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsTaskLogText(sender, arg); })); };
            _PrivateEvents.TreeNode += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsTreeNode(sender, arg); })); };
            _PrivateEvents.MessageBox += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsMessageBox(sender, arg); })); };
            _PrivateEvents.TabManager += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsTabManager(sender, arg); })); };
            _PrivateEvents.SummaryInventory += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsSummaryInventory(sender, arg); })); };
            _PrivateEvents.SummaryChart += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsSummaryChart(sender, arg); })); };
            _PrivateEvents.SummaryTable += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsSummaryTable(sender, arg); })); };
            _PrivateEvents.SummaryHistoryLog += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsSummaryHistoryLog(sender, arg); })); };
            _PrivateEvents.HardwareChart += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsHardwareChart(sender, arg); })); };
            _PrivateEvents.HardwareStatus += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsHardwareStatus(sender, arg); })); };
            _PrivateEvents.HardwareHistoryLog += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsHardwareHistoryLog(sender, arg); })); };
            _PrivateEvents.PerformanceTrackBar += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsPerformanceTrackBar(sender, arg); })); };
            _PrivateEvents.PerformanceChartType += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsPerformanceChartType(sender, arg); })); };
            _PrivateEvents.PerformanceChart += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsPerformanceChart(sender, arg); })); };
            _PrivateEvents.PerformanceTable += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsPerformanceTable(sender, arg); })); };
            _PrivateEvents.CustomEvent += delegate (Object sender, EventArgs arg) { DoNecessaryInvoke(new MethodInvoker(delegate () { DoPrivateEventsCustomEvent(sender, arg); })); };
        }

        /// <summary>ウィンドウプロシージャ</summary>
        /// <param name="m">メッセージ</param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Any exception raised while the base class processes a window message is caught and
            // discarded here, so it does not propagate out of message handling.
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception)
            {
            }
        }

        // ==============================================
        // イベント : フォームロード
        // ==============================================
        private void FormMain_Load(object sender, EventArgs e)
        {
            // The window title gets the instance id in brackets; with a source computer set it
            // becomes, for example, "[PC1$3]" for computer PC1 and instance 3, otherwise just
            // "[3]".
            if (Property.SourceComputer == null)
            {
                this.Text = this.Text + "[" + Property.BomInstanceId + "]";
            }
            else
            {
                this.Text = this.Text + "[" + Property.SourceComputer + "$" + Property.BomInstanceId + "]";
            }
            // Keeps the lower panel of both summary split containers at least 170 pixels tall when
            // the splitters are dragged.
            splitContainerSummary.Panel2MinSize = 170;
            splitContainerSummary_Guest.Panel2MinSize = 170;

            // The DISABLE_OPERATION tab page is hidden at start-up.
            _TabManager.ChangeTabPageVisible((int)TabPageState.DISABLE_OPERATION, false);

            // TrackBarマウス状態初期化
            _TrackClickPoint = null;

            // INIファイルの情報を読む
            LoadProperties();

            // ImageList設定
            imageList.Images.Add(Properties.Resources.Image_Host);
            // The order of Add calls fixes each image's index in the list: host 0, guest start 1,
            // suspend 2, stop 3, normal 4, warning 5, error 6, unknown 7.
            imageList.Images.Add(Properties.Resources.Image_GuestStart);
            imageList.Images.Add(Properties.Resources.Image_GuestSuspend);
            imageList.Images.Add(Properties.Resources.Image_GusetStop);
            imageList.Images.Add(Properties.Resources.Image_Normal);
            imageList.Images.Add(Properties.Resources.Image_Warning);
            imageList.Images.Add(Properties.Resources.Image_Error);
            imageList.Images.Add(Properties.Resources.Image_Unknown);
            // Assigning the image list to the tree after filling it lets tree nodes pick icons by
            // those indexes.
            treeviewTarget.ImageList = imageList;

            // パフォーマンスタブ初期化
            InitPerformanceTab();

            // リクエスト処理タスク開始
            _RequestManage.Start();

            // CPU情報取得タスク開始
            _RequestManage.QueuePush(new RequestMethodData(RequestID.EventInitialize, null, null, GeneralAfterDelegate), RequestQueue.Priority.LOW);
            // ログ更新要求発行
            _RequestManage.QueuePush(new RequestMethodData(RequestID.EventRedrawTargetTree, null, null, GeneralAfterDelegate), RequestQueue.Priority.LOW);

            // ログ更新タイマ開始
            timerRenew.Start();
        }

        // ==============================================
        // イベント : フォームクローズ
        // ==============================================
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The closing flag is raised before the window is hidden and before the request
            // manager is told to finish.
            _Closing = true;
            this.Hide();

            // シーケンスの終了
            _RequestManage.Finish();
        }

        // ==============================================
        // イベント : 一定周期で閲覧対象のログを更新
        // ==============================================
        private void timerRenew_Tick(object sender, EventArgs e)
        {
            // ログ更新要求発行
            _RequestManage.QueuePush(new RequestMethodData(RequestID.EventRedrawTargetTree, null, null, GeneralAfterDelegate), RequestQueue.Priority.LOW);
        }


        // ==============================================
        // イベント : アプリケーションを終了
        // ==============================================
        private void menuQuit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so quitting from the menu goes through the same shutdown
            // as closing the window.
            Close();
        }

        // ==============================================
        // イベント : 設定情報をファイルに保存
        // ==============================================
        private void menuPropertyExport_Click(object sender, EventArgs e)
        {
            // The dialog opens in the user's Documents folder with a default name of VMSetting_
            // followed by a 14-digit local timestamp and .xml.
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.FileName = "VMSetting_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml";

            // Export only runs when the user confirms the dialog; a cancel leaves everything
            // unchanged and shows no message.
            if (DialogResult.OK == saveFileDialog.ShowDialog())
            {
                Property.ExportConfig(saveFileDialog.FileName);
                ShowMessageBox("設定情報のエクスポートが完了しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        // ==============================================
        // イベント : ファイルから設定情報を取得
        // ==============================================
        private void menuPropertyImport_Click(object sender, EventArgs e)
        {
            // Tracks whether this call actually owns the mutex, so finally releases it only in
            // that case.
            bool mutexResult = false;

            try
            {
                // MutexがWindow単位では排他できないためプロセス単位に変更 
                mutexResult = _MutexSetting.WaitOne(0);

                // WaitOne(0) does not block: if another holder of the per-user mutex is busy with
                // settings, the import is refused at once with an error message.
                if (mutexResult)
                {
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    if (DialogResult.OK == openFileDialog.ShowDialog())
                    {
                        // On a successful import the properties are reloaded, pending LOW requests
                        // are dropped, and EventChangeProperty is queued with all four change
                        // flags set to true, so every settings area is treated as changed.
                        if (Property.ImportConfig(openFileDialog.FileName))
                        {
                            // 設定情報の取得
                            LoadProperties();

                            // とりあえず全キューをクリア
                            _RequestManage.QueueClear(RequestQueue.Priority.LOW);

                            // 要求再構築
                            _RequestManage.QueuePush(new RequestMethodData(RequestID.EventChangeProperty, new object[] { true, true, true, true }, null, GeneralAfterDelegate), RequestQueue.Priority.LOW);
                        }
                        else
                        {
                            // On failure the message shows Property.LastErrorMessage after a line
                            // break, and no queue is touched.
                            ShowMessageBox("設定情報のインポートに失敗しました。\n" + Property.LastErrorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    ShowMessageBox("設定情報が変更されています。設定情報の変更が終了してから再度実行してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Releasing inside finally frees the mutex even if a dialog, import or queue call
                // throws.
                if (mutexResult) _MutexSetting.ReleaseMutex();
            }
        }

        // ==============================================
        // イベント : レポートを出力
        // ==============================================
        private void menuReportOut_Click(object sender, EventArgs e)
        {
            // The report dialog needs an open archive database; when none is connected an error
            // message is shown instead.
            if (_ArchiveDb != null)
            {
                FormReport f = new FormReport(_ArchiveDb);
                f.ShowDialog();
            }
            else
            {
                if (_ArchiveDb == null)
                {
                    ShowMessageBox("データベースに接続されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /*************************/
        /*                       */
        /*  設定メニュー         */
        /*                       */
        /*************************/
        // ==============================================
        // イベント : 設定メニュー選択時
        // ==============================================
        private void menuSetting_Click(object sender, EventArgs e)
        {
            // Same non-blocking mutex claim as the import command, released in finally only when
            // taken.
            bool mutexResult = false;

            try
            {
                // MutexがWindow単位では排他できないためプロセス単位に変更
                mutexResult = _MutexSetting.WaitOne(0);

                // The dialog opens whether or not the mutex was acquired; its constructor receives
                // true when the mutex could not be taken.
                FormSetting SettingForm = new FormSetting(mutexResult == false);

                // ダイアログを開く
                if (SettingForm.ShowDialog() == DialogResult.OK)
                {
                    // 設定情報変更ファイルを書き込む
                    Property.SaveConfig();

                    // 設定情報の取得
                    LoadProperties();

                    // 全キューをクリア
                    _RequestManage.QueueClear(RequestQueue.Priority.LOW);

                    // 要求再構築
                    _RequestManage.QueuePush(new RequestMethodData(RequestID.EventChangeProperty, new object[] { SettingForm.IsChangedGeneric, SettingForm.IsChangedSummary, SettingForm.IsChangedPerformance, SettingForm.IsChangedHardware },
                                             delegate ()
                                             {
                                                 // リセットをかける場合は全キューをクリアしておく。
                                                 if (SettingForm.IsChangedGeneric) _RequestManage.QueueClear(RequestQueue.Priority.LOW);

                                                 // The four flags pushed with EventChangeProperty
                                                 // come from the dialog in the order generic,
                                                 // summary, performance, hardware; this delegate also
                                                 // clears the LOW queue when the generic settings
                                                 // changed, and returns true. The request itself goes
                                                 // on the HIGH queue after the LOW queue has already
                                                 // been cleared once.
                                                 return true;
                                             },
                                             GeneralAfterDelegate), RequestQueue.Priority.HIGH);
                }
            }
            finally
            {
                // Runs after the dialog closes, whether it was confirmed or cancelled, so the
                // mutex is never held beyond this handler.
                if (mutexResult) _MutexSetting.ReleaseMutex();
            }
        }

        // ==============================================
        // イベント : 画面のリサイズ
        // ==============================================
        private void splitContainer2_SizeChanged(object sender, EventArgs e)
        {
            // On every size change of splitContainer2 the five nested split containers are
            // re-docked to Fill so they follow the new panel size.
            splitContainer4.Dock = DockStyle.Fill;
            splitContainer5.Dock = DockStyle.Fill;
            splitContainer6.Dock = DockStyle.Fill;
            splitContainer7.Dock = DockStyle.Fill;
            splitContainer8.Dock = DockStyle.Fill;
        }
        private void splitContainer14_SizeChanged(object sender, EventArgs e)
        {
            // Same re-docking for the five containers nested in splitContainer14.
            splitContainer15.Dock = DockStyle.Fill;
            splitContainer16.Dock = DockStyle.Fill;
            splitContainer17.Dock = DockStyle.Fill;
            splitContainer18.Dock = DockStyle.Fill;
            splitContainer19.Dock = DockStyle.Fill;
        }

        // ==============================================
        // イベント : 画面のリサイズ(ドラッグ操作)
        // ==============================================
        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Moving the splitter by drag re-docks the same five containers as a size change does.
            splitContainer4.Dock = DockStyle.Fill;
            splitContainer5.Dock = DockStyle.Fill;
            splitContainer6.Dock = DockStyle.Fill;
            splitContainer7.Dock = DockStyle.Fill;
            splitContainer8.Dock = DockStyle.Fill;
        }
        private void splitContainer14_SplitterMoved(object sender, SplitterEventArgs e)
        {
            splitContainer15.Dock = DockStyle.Fill;
            splitContainer16.Dock = DockStyle.Fill;
            splitContainer17.Dock = DockStyle.Fill;
            splitContainer18.Dock = DockStyle.Fill;
            splitContainer19.Dock = DockStyle.Fill;
        }

        /*************************/
        /*                       */
        /*  一般イベント         */
        /*                       */
        /*************************/
        // ==============================================
        // イベント : 一般的な再表示メニュー選択時
        // ==============================================
        private void menuRenew_Click(object sender, EventArgs e)
        {
            // タスク再起動のためログ更新を一旦止める
            timerRenew.Stop();

            // ログ更新要求発行
            _RequestManage.QueuePush(new RequestMethodData(RequestID.EventRedrawTargetTree, null, null, GeneralAfterDelegate), RequestQueue.Priority.LOW);

            // ログ更新を再開
            timerRenew.Start();
        }

        // ==============================================
        // イベント : 閲覧対象のリソースが選択される前に。
        // ==============================================
        private void treeviewTarget_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Stays null when nothing was selected yet or the selected node has no Tag, which the
            // later comparisons treat as "no previous target".
            ViewTarget? oldTargetNode = null;

            if (treeviewTarget.SelectedNode != null && treeviewTarget.SelectedNode.Tag != null)
            {
                oldTargetNode = (ViewTarget)treeviewTarget.SelectedNode.Tag;
            }

            // Every node reaching this handler is expected to carry a ViewTarget in its Tag; a
            // node with a null Tag would make this cast throw.
            ViewTarget newTargetName = (ViewTarget)e.Node.Tag;

            // EventChangeTarget goes on the HIGH queue with two delegates: a parameterless one
            // that clears the LOW queue only when a previous target existed and differs, and an
            // Exception callback for the result.
            _RequestManage.QueuePush(new RequestMethodData(RequestID.EventChangeTarget, new object[] { newTargetName },
                                 delegate ()
                                 {
                                     // 前のノードと対象が異なる場合は、保持しているリクエストをすべて破棄する。
                                     if (oldTargetNode.HasValue && oldTargetNode.Value != newTargetName) _RequestManage.QueueClear(RequestQueue.Priority.LOW);

                                     return true;
                                 },
                                 delegate (Exception ex)
                                 {
                                     // A non-null exception is shown as an error message;
                                     // otherwise the follow-up work runs through
                                     // DoNecessaryInvoke.
                                     if (ex != null)
                                     {
                                         ShowMessageBox(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                     }
                                     else
                                     {
                                         DoNecessaryInvoke(new MethodInvoker(
                                                      delegate ()
                                                      {
                                                          // Switching to a different target resets the view to
                                                          // the TIME tab; reselecting the same target or the
                                                          // first selection keeps the current tab.
                                                          if (oldTargetNode.HasValue && oldTargetNode.Value != newTargetName)
                                                          {
                                                              _TabManager.SetCurrentTabIndex((int)TabPageState.TIME);
                                                          }

                                                          // For a host-agent target a hardware redraw request
                                                          // is queued on the LOW queue as well.
                                                          if (newTargetName.IsHostAgent() == true)
                                                          {
                                                              // 仮想マシンパーフォーマンスログ更新要求発行
                                                              _RequestManage.QueuePush(new RequestMethodData(RequestID.EventRedrawHardware, null, null, GeneralAfterDelegate), RequestQueue.Priority.LOW);
                                                          }
                                                      }));
                                     }
                                 }), RequestQueue.Priority.HIGH);


            // Runs right away, not inside the delegates: on the first selection (_CurrentTarget
            // null) or a real change of target, focus moves to the tab control and host grids are
            // reset.
            if ((_CurrentTarget == null) ||
                (oldTargetNode.HasValue && oldTargetNode.Value != newTargetName))
            {
                // フォーカスを移動
                tabControl.Focus();

                // ホストの選択用チェックボックスを「すべて選択」にする
                if (newTargetName.IsHostAgent())
                {
                    // For a host target every row in the five host resource grids gets its
                    // checkbox set to LISTCHECK_TRUE, so all series start checked for the new
                    // host.
                    foreach (DataGridViewRow row in datagridviewCpuHost.Rows)
                    {
                        row.Cells[LISTIDX_CHECKBOX].Value = LISTCHECK_TRUE;
                    }
                    foreach (DataGridViewRow row in datagridviewMemoryHost.Rows)
                    {
                        row.Cells[LISTIDX_CHECKBOX].Value = LISTCHECK_TRUE;
                    }
                    foreach (DataGridViewRow row in datagridviewNetworkHost.Rows)
                    {
                        row.Cells[LISTIDX_CHECKBOX].Value = LISTCHECK_TRUE;
                    }
                    foreach (DataGridViewRow row in datagridviewDiskHost.Rows)
                    {
                        row.Cells[LISTIDX_CHECKBOX].Value = LISTCHECK_TRUE;
                    }
                    foreach (DataGridViewRow row in datagridviewStrageHost.Rows)
                    {
                        row.Cells[LISTIDX_CHECKBOX].Value = LISTCHECK_TRUE;
                    }
                }
            }
        }

        // ==============================================
        // イベント : サマリーホスト側のデータグリッドをダブルクリックされた
        // ==============================================
        private void datagridviewSummaryHost_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            // Only a left-button double click with Alt as the sole modifier queues the summary
            // history log redraw; Alt combined with Shift or Ctrl does not match.
            if (e.Button == MouseButtons.Left && System.Windows.Forms.Control.ModifierKeys == Keys.Alt)
            {
                // タイトル更新要求発行
                _RequestManage.QueuePush(new RequestMethodData(RequestID.EventRedrawSummaryHistoryLog, null, null, GeneralAfterDelegate), RequestQueue.Priority.LOW);
            }
        }

        // ==============================================
        // イベント : ホストサマリーCPUリソースのチェックボックスが切り替えられた。
        // ==============================================
        private void datagridviewCpuHost_Leave(object sender, EventArgs e)
        {
            // Leaving a grid clears its row selection and reapplies chart colours; CPU, memory,
            // network and disk pass StackedArea then Line to SetChartColorSummary.
            datagridviewCpuHost.ClearSelection();
            SetChartColorSummary(datagridviewCpuHost, chartCpuHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewMemoryHost_Leave(object sender, EventArgs e)
        {
            datagridviewMemoryHost.ClearSelection();
            SetChartColorSummary(datagridviewMemoryHost, chartMemoryHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewNetworkHost_Leave(object sender, EventArgs e)
        {
            datagridviewNetworkHost.ClearSelection();
            SetChartColorSummary(datagridviewNetworkHost, chartNetworkHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewDiskHost_Leave(object sender, EventArgs e)
        {
            datagridviewDiskHost.ClearSelection();
            SetChartColorSummary(datagridviewDiskHost, chartDiskHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewStrageHost_Leave(object sender, EventArgs e)
        {
            datagridviewStrageHost.ClearSelection();
            // The storage grid passes Line for both chart-type arguments, unlike the other four
            // resources.
            SetChartColorSummary(datagridviewStrageHost, chartStrageHost, SeriesChartType.Line, SeriesChartType.Line);
        }

        /// <summary>
        /// Each selection change re-runs SetChartColorSummary with the same chart types that
        /// resource uses when its grid loses focus.
        /// </summary>
        private void datagridviewCpuHost_SelectionChanged(object sender, EventArgs e)
        {
            SetChartColorSummary(datagridviewCpuHost, chartCpuHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewMemoryHost_SelectionChanged(object sender, EventArgs e)
        {
            SetChartColorSummary(datagridviewMemoryHost, chartMemoryHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewNetworkHost_SelectionChanged(object sender, EventArgs e)
        {
            SetChartColorSummary(datagridviewNetworkHost, chartNetworkHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewDiskHost_SelectionChanged(object sender, EventArgs e)
        {
            SetChartColorSummary(datagridviewDiskHost, chartDiskHost, SeriesChartType.StackedArea, SeriesChartType.Line);
        }
        private void datagridviewStrageHost_SelectionChanged(object sender, EventArgs e)
        {
            SetChartColorSummary(datagridviewStrageHost, chartStrageHost, SeriesChartType.Line, SeriesChartType.Line);
        }

        /// <summary>
        /// Only edits in the checkbox column update the chart; the row index is forwarded to
        /// SetTableEnabledSummary.
        /// </summary>
        private void datagridviewCpuHost_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == LISTIDX_CHECKBOX)
            {
                SetTableEnabledSummary(datagridviewCpuHost, chartCpuHost, e.RowIndex);
            }
        }
        private void datagridviewMemoryHost_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == LISTIDX_CHECKBOX)
            {
                SetTableEnabledSummary(datagridviewMemoryHost, chartMemoryHost, e.RowIndex);
            }
        }
        private void datagridviewNetworkHost_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == LISTIDX_CHECKBOX)
            {
                SetTableEnabledSummary(datagridviewNetworkHost, chartNetworkHost, e.RowIndex);
            }
        }
        private void datagridviewDiskHost_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == LISTIDX_CHECKBOX)
            {
                SetTableEnabledSummary(datagridviewDiskHost, chartDiskHost, e.RowIndex);
            }
        }
        private void datagridviewStrageHost_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row, so only real rows are handled; this handler reacts
            // to any column, not just the checkbox column.
            if (0 <= e.RowIndex)
            {
                // Both early returns stop the toggle when the chart has no series yet or the row
                // is not linked to a ChartKey.
                if (this.chartStrageHost.Series.Count == 0)
                    return;

                if (datagridviewStrageHost.Rows[e.RowIndex].Tag == null)
                    return;

                ChartKey _tag = (ChartKey)datagridviewStrageHost.Rows[e.RowIndex].Tag;
                bool _enable = false;

                // The checkbox cell holds a string, so the series is enabled only when it equals
                // LISTCHECK_TRUE; any other value, including null, disables it.
                if (LISTCHECK_TRUE == (string)datagridviewStrageHost[LISTIDX_CHECKBOX, e.RowIndex].Value)
                {
                    _enable = true;
                }

                // 対象となる系列を変更する
                foreach (var series in this.chartStrageHost.Series)
                {
                    // Series without a Tag are skipped, and the loop stops at the first series
                    // whose ChartKey matches the row's, so at most one series is toggled.
                    if (series.Tag != null && (ChartKey)series.Tag == _tag)
                    {
                        series.Enabled = _enable;
                        break;
                    }
                }

                // Recalculating the axis scale lets the Y range follow the series that remain
                // enabled.
                this.chartStrageHost.ChartAreas[0].RecalculateAxesScale();
            }
        }
        private void datagridviewCpuHost_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox click only marks the cell dirty; committing it here makes
            // CellValueChanged fire at once instead of when the cell loses focus.
            if (datagridviewCpuHost.CurrentCellAddress.X == LISTIDX_CHECKBOX &&
                datagridviewCpuHost.IsCurrentCellDirty)
            {
                // Only the checkbox column is committed early; edits in other columns keep normal
                // commit timing.
                datagridviewCpuHost.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void datagridviewMemoryHost_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (datagridviewMemoryHost.CurrentCellAddress.X == LISTIDX_CHECKBOX &&
                datagridviewMemoryHost.IsCurrentCellDirty)
            {
                datagridviewMemoryHost.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void datagridviewNetworkHost_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (datagridviewNetworkHost.CurrentCellAddress.X == LISTIDX_CHECKBOX &&
                datagridviewNetworkHost.IsCurrentCellDirty)
            {
                datagridviewNetworkHost.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void datagridviewDiskHost_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (datagridviewDiskHost.CurrentCellAddress.X == LISTIDX_CHECKBOX &&
                datagridviewDiskHost.IsCurrentCellDirty)
            {
                datagridviewDiskHost.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void datagridviewStrageHost_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (datagridviewStrageHost.CurrentCellAddress.X == LISTIDX_CHECKBOX &&
                datagridviewStrageHost.IsCurrentCellDirty)
            {
                datagridviewStrageHost.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        // ==============================================
        // イベント : ホストサマリーの折りたたみを操作
        // ==============================================
        private void labelCpuHostFold_Click(object sender, EventArgs e)
        {
            // Each fold marker forwards to its resource label's click handler with the same sender
            // and arguments, so both controls fold or unfold the same section.
            labelCpuHost_Click(sender, e);
        }
        private void labelMemoryHostFold_Click(object sender, EventArgs e)
        {
            labelMemoryHost_Click(sender, e);
        }
        private void labelNetworkHostFold_Click(object sender, EventArgs e)
        {
            labelNetworkHost_Click(sender, e);
        }
        private void labelDiskHostFold_Click(object sender, EventArgs e)
        {
            labelDiskHost_Click(sender, e);
        }
        private void labelStrageHostFold_Click(object sender, EventArgs e)
        {
            labelStrageHost_Click(sender, e);
        }

    }
}
