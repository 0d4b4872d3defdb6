/*
 * Runs a two-page CSV export wizard: a settings page that validates the period, output folder and
 * sampling interval, then a progress page whose task writes the performance data. Pages are
 * CsvOutPanelData nodes linked by Back and Next, and ResetCurrentPanel shows one node at a time
 * and syncs the header and buttons to it. Next runs the current page's check, moves on, and starts
 * the new page's task off the UI thread. That task splits the period into slices, queries
 * ArchiveDb per slice, and appends sorted rows to one Shift-JIS file. It reaches UI controls
 * through DoNecessaryInvoke and stops when the Abort button sets _Abort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BomVmCommon;

namespace BomVmLogViewer
{
    public partial class FormCsvOut : Form
    {
        /// <summary>
        /// One wizard page: its control, header texts, neighbouring pages, optional checks run
        /// before leaving it, and an optional task started once it becomes current.
        /// </summary>
        private class CsvOutPanelData
        {
            public UserControl Panel { get; set; }
            public String Title { get; set; }
            public String Explanation { get; set; }
            public CsvOutPanelData Back { get; set; }
            public CsvOutPanelData Next { get; set; }
            /// <summary>
            /// A check returns false to keep the wizard on this page; a null check lets the move go
            /// ahead.
            /// </summary>
            public Predicate<UserControl> CheckBack { get; set; }
            public Predicate<UserControl> CheckNext { get; set; }
            /// <summary>
            /// Started by buttonNext_Click through the delegate's BeginInvoke, so it runs on a pool
            /// thread and must marshal control changes.
            /// </summary>
            public Action<UserControl> BackgroundTask { get; set; }
        }

        /// <summary>
        /// Null only until the constructor's ResetCurrentPanel call; every button handler
        /// dereferences it afterwards.
        /// </summary>
        private CsvOutPanelData _PanelDataCurrent;

        private CsvOutPanelData _PanelDataSetting;
        private CsvOutPanelData _PanelDataProgress;

        private CsvOutPanelSetting _PanelSetting;
        private CsvOutPanelProgress _PanelProgress;

        private ViewTarget _Target;
        /// <summary>
        /// Maps each registered counter ID to the instance names registered for it; it drives both
        /// the query and the row filter.
        /// </summary>
        private Dictionary<UInt64, List<String>> _RegistCounterList;
        private ArchiveDb _ArchiveDb;

        /// <summary>
        /// Set on the UI thread by buttonAbort_Click and polled by the export loop before and after
        /// each slice.
        /// </summary>
        private Boolean _Abort;

        public FormCsvOut(ArchiveDb archiveDb, ViewTarget target, Dictionary<ulong, List<string>> registCounterList, DateTime beginDateTime, DateTime endDateTime)
        {
            // Must run first, because panelBody and the header labels used below are created here.
            InitializeComponent();

            _ArchiveDb = archiveDb;
            _Target = target;
            _RegistCounterList = registCounterList;

            _PanelSetting = new CsvOutPanelSetting(beginDateTime, endDateTime);
            _PanelProgress = new CsvOutPanelProgress();

            _PanelDataSetting = new CsvOutPanelData { Panel = _PanelSetting, Title = "CSV出力", Explanation = "出力条件を設定してください。", };
            _PanelDataProgress = new CsvOutPanelData { Panel = _PanelProgress, Title = "CSV出力", Explanation = "パフォーマンスデータを出力しています。", };

            _PanelDataSetting.Next = _PanelDataProgress;
            _PanelDataProgress.Back = _PanelDataSetting;

            // Both page controls live in panelBody at once, filling it, and only visibility
            // decides which one is shown.
            foreach (var data in new[] { _PanelDataSetting, _PanelDataProgress })
            {
                panelBody.Controls.Add(data.Panel);
                data.Panel.Dock = DockStyle.Fill;
                data.Panel.Visible = false;
            }

            ResetCurrentPanel(_PanelDataSetting);
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Hides the previous page before showing the new one, so exactly one page is visible. Back
        /// and Next are enabled only when a link exists; on the progress page Next is disabled
        /// because it has no Next link.
        /// </summary>
        private void ResetCurrentPanel(CsvOutPanelData newReportPanel)
        {
            if (_PanelDataCurrent != null)
            {
                _PanelDataCurrent.Panel.Visible = false;
            }

            _PanelDataCurrent = newReportPanel;
            _PanelDataCurrent.Panel.Visible = true;

            labelTitle.Text = _PanelDataCurrent.Title;
            labelExplanation.Text = _PanelDataCurrent.Explanation;

            buttonBack.Enabled = (null != _PanelDataCurrent.Back);
            buttonNext.Enabled = (null != _PanelDataCurrent.Next);
        }

        /// <summary>
        /// Invoke is synchronous, so the background task waits until the button changes are applied
        /// before it goes on.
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

        /// <summary>
        /// The checks and the export task are attached here, so they are in place before the user
        /// can press Next.
        /// </summary>
        private void FormCsvOut_Load(object sender, EventArgs e)
        {
            // 出力フォルダ選択完了時の処理
            _PanelDataSetting.CheckNext = userControl =>
            {
                // This is the same object as _PanelSetting, since the settings page was built
                // around it.
                var panelSetting = (CsvOutPanelSetting)userControl;

                if (_PanelSetting.PeriodBegin >= _PanelSetting.PeriodEnd)
                {
                    MessageBox.Show(this, "出力期間が不正です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (!Directory.Exists(panelSetting.OutputFolder))
                {
                    MessageBox.Show(this, "指定したフォルダー(" + panelSetting.OutputFolder + ")は存在しません。", 
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // The page control decides validity; the message names 1 to 500000 as the accepted
                // range.
                if (!panelSetting.CheckSamplingInterval())
                {
                    MessageBox.Show(this, "サンプリング間隔には 1～500000 までの数字を設定してください。",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                return true;
            };

            _PanelDataProgress.BackgroundTask = userControl =>
            {
                // ボタンを切り替える
                DoNecessaryInvoke(new MethodInvoker(() =>
                {
                    buttonBack.Visible = false;
                    buttonNext.Visible = false;
                    buttonCancel.Visible = false;

                    buttonFinished.Visible = true;
                    buttonFinished.Enabled = false;
                    buttonAbort.Visible = true;
                    buttonAbort.Enabled = true;
                }));

                // 設定を保存しておく
                Property.CSVOutPath = _PanelSetting.OutputFolder;
                Property.CSVOutSamplingMin = _PanelSetting.SamplingInterval;
                // Saved before any output, so the chosen folder and interval persist even when the
                // export fails or is aborted.
                Property.SaveConfig();

                var panel = (CsvOutPanelProgress)userControl;

                try
                {
                    Boolean err = false;

                    // ファイル作成
                    StreamWriter sw = null;
                    String fileName = null;
                    // Picks the first free name: VmCounter_<yyyyMMdd>.csv, then
                    // VmCounter_<yyyyMMdd>(2).csv, (3) and so on. The date comes from the period
                    // start.
                    for (int fileNo = 1; ; ++fileNo)
                    {
                        fileName = Path.Combine(_PanelSetting.OutputFolder,
                            String.Format("VmCounter_{0:yyyyMMdd}{1}.csv", _PanelSetting.PeriodBegin, fileNo == 1 ? "" : "(" + fileNo + ")"));
                        if (!File.Exists(fileName))
                        {
                            break;
                        }
                    }
                    try
                    {
                        panel.Label = "出力ファイル作成中";
                        panel.Log += panel.Label + "\n";
                        sw = new StreamWriter(fileName, false, Encoding.GetEncoding("shift-jis"));
                        sw.WriteLine("日時,ターゲット,グループ,カウンター,カウンターID,インスタンス,値,単位");
                    }
                    catch
                    {
                        panel.Log += "出力ファイル作成失敗\n";
                        err = true;
                    }

                    // When the file cannot be created, the loop is skipped and no "出力完了" is
                    // logged. Only "出力ファイル作成失敗" is logged.
                    if (!err && sw != null)
                    {
                        // 登録されているカウンターIDとインスタンスを収集
                        List<UInt64> counterIdList = new List<UInt64>();
                        List<String> instanceList = new List<String>();
                        // Builds the union of IDs and of instances. The query therefore asks for
                        // every ID with every instance, including pairs that were never
                        // registered.
                        foreach (var registIds in _RegistCounterList)
                        {
                            if (!counterIdList.Contains(registIds.Key)) counterIdList.Add(registIds.Key);
                            foreach (var instance in registIds.Value)
                            {
                                if (!instanceList.Contains(instance)) instanceList.Add(instance);
                            }
                        }

                        // カウンター情報を取得する（グループ名・カウンター名・単位の取得に使用）
                        List<ArchiveDb.CounterData> counterInfo = _ArchiveDb.GetPerformanceCounterInfo();
                        // The exception is caught below and its message goes to the progress log.
                        if (null == counterInfo)
                        {
                            throw new Exception("パフォーマンスカウンター情報の取得に失敗しました。\n" + _ArchiveDb.LastErrorMessage);
                        }

                        // 出力対象期間を記録しておく
                        DateTime periodBegin = _PanelSetting.PeriodBegin;
                        DateTime periodEnd = _PanelSetting.PeriodEnd;

                        // CSV出力でのサンプリング間隔（秒）
                        Int32 outputSamplingInterval = 0;
                        TimeSpan outputSamplingIntervalTimeSpan;
                        // 0 lets Utils.CalculateSamplingInterval derive the value from the period
                        // length and 1000. A negative value asks for raw values (0), read in
                        // one-day slices.
                        if (_PanelSetting.SamplingInterval == 0)
                        {
                            outputSamplingInterval = Utils.CalculateSamplingInterval((periodEnd - periodBegin), 1000);
                            outputSamplingIntervalTimeSpan = new TimeSpan(0, 0, outputSamplingInterval * 60);
                        }
                        else if (_PanelSetting.SamplingInterval < 0)
                        {
                            outputSamplingInterval = 0;
                            outputSamplingIntervalTimeSpan = new TimeSpan(24, 0, 0);
                        }
                        else
                        {
                            // Minutes become seconds here, e.g. 5 becomes 300. That value is
                            // passed to GetPerformanceTimelines and logged as 300 / 60 = 5分.
                            outputSamplingInterval = _PanelSetting.SamplingInterval * 60;
                            outputSamplingIntervalTimeSpan = new TimeSpan(0, 0, outputSamplingInterval * 60);
                        }
                        panel.Log += String.Format("パフォーマンスデータ出力中[{0} - {1}]\n", _PanelSetting.PeriodBegin, periodEnd);
                        panel.Log += String.Format("サンプリング：{0}\n", outputSamplingInterval == 0 ? "実値" : (outputSamplingInterval / 60).ToString() + "分");

                        // プログレスバーの最大値を（区間数＋１）に設定
                        Int32 progressMax = 1;
                        // One step per whole slice plus one. For example, a 25-hour period with
                        // one-day slices gives 1 + (1500 / 1440 → 1) = 2. The loop then runs
                        // twice, starting at begin and begin + 24h.
                        progressMax += (int)((periodEnd - periodBegin).TotalMinutes / outputSamplingIntervalTimeSpan.TotalMinutes);
                        panel.ProgressMax = progressMax;

                        // periodBegin から periodEnd までの範囲を区間ごとに区切ってCSV出力
                        Boolean continueFlag = true;
                        // Includes a slice that starts exactly at periodEnd. Its end is clamped to
                        // periodEnd, so it covers a single instant.
                        for (DateTime targetBegin = periodBegin; continueFlag && targetBegin <= periodEnd; targetBegin += outputSamplingIntervalTimeSpan)
                        {
                            // Subtracting 1 ms keeps adjacent slices from overlapping. A one-day
                            // slice from 00:00 ends at 23:59:59.999, and the next one starts at
                            // 00:00.
                            DateTime targetEnd = targetBegin + outputSamplingIntervalTimeSpan - new TimeSpan(0, 0, 0, 0, 1);
                            if (targetEnd > periodEnd)
                            {
                                targetEnd = periodEnd;
                            }

                            // Checked before the query, so an abort during the previous slice's
                            // write stops before another database read.
                            if (_Abort)
                            {
                                continueFlag = false;
                                panel.Log += "中断しました。\n";
                                break;
                            }

                            panel.Log += String.Format("期間[{0} - {1}]を出力中\n", targetBegin, targetEnd);

                            // 取得
                            var outputData = _ArchiveDb.GetPerformanceTimelines(new List<String> { _Target.Name },
                                counterIdList, instanceList, targetBegin, targetEnd, outputSamplingInterval);

                            // An empty slice still advances the progress bar, so the bar keeps
                            // pace with the slices.
                            if (0 >= outputData.Count)
                            {
                                if (panel.ProgressCurrent < panel.ProgressMax)
                                {
                                    panel.ProgressCurrent += 1;
                                }
                                continue;
                            }

                            // 順番を（日時,カウンターID,インスタンス）でソートする
                            List<KeyValuePair<ArchiveDb.CounterKey, ArchiveDb.CounterValue>> outputDataSorted
                                = new List<KeyValuePair<ArchiveDb.CounterKey, ArchiveDb.CounterValue>>();
                            // Drops the unregistered ID and instance pairs that the cross-product
                            // query may return, and flattens each key's values into one row each.
                            foreach (var data in outputData)
                            {
                                // 登録されているカウンターだけソートの対象に追加する
                                if (_RegistCounterList.ContainsKey(data.Key.CounterId)
                                    && _RegistCounterList[data.Key.CounterId].Contains(data.Key.Instance))
                                {
                                    foreach (var data2 in data.Value)
                                    {
                                        outputDataSorted.Add(new KeyValuePair<ArchiveDb.CounterKey, ArchiveDb.CounterValue>(data.Key, data2));
                                    }
                                }
                            }
                            // Orders by time, then by counter ID, then by instance text, so rows
                            // with the same timestamp come out in a stable grouping.
                            outputDataSorted.Sort((data1, data2) =>
                            {
                                if (data1.Value.Time != data2.Value.Time)
                                {
                                    return data1.Value.Time.CompareTo(data2.Value.Time);
                                }
                                if (data1.Key.CounterId != data2.Key.CounterId)
                                {
                                    return data1.Key.CounterId.CompareTo(data2.Key.CounterId);
                                }
                                if (data1.Key.Instance != data2.Key.Instance)
                                {
                                    return data1.Key.Instance.CompareTo(data2.Key.Instance);
                                }
                                return 0;
                            });

                            // CSV形式に変換
                            CsvParser csv = new CsvParser(',');
                            foreach (var data in outputDataSorted)
                            {
                                // Linear search of counterInfo for the group name, counter name
                                // and units. A row whose ID is not found is skipped.
                                ArchiveDb.CounterData? counter = null;
                                foreach (var counterData in counterInfo)
                                {
                                    if (data.Key.CounterId == counterData.CounterId)
                                    {
                                        counter = counterData;
                                        break;
                                    }
                                }

                                if (counter == null)
                                {
                                    continue;
                                }

                                String target = data.Key.Target;
                                // An empty target or instance is written as the target's display
                                // name.
                                if ("" == target)
                                {
                                    target = _Target.DisplayName;
                                }

                                String instance = data.Key.Instance;
                                if ("" == instance)
                                {
                                    instance = _Target.DisplayName;
                                }

                                // Each row is appended after the last. The eight columns match the
                                // header written when the file was created.
                                int row = csv.GetRowSize();
                                int col = 0;

                                csv.SetValue(row, col++, data.Value.Time.ToString());
                                csv.SetValue(row, col++, target);
                                csv.SetValue(row, col++, counter.Value.GroupName);
                                csv.SetValue(row, col++, counter.Value.CounterName);
                                csv.SetValue(row, col++, data.Key.CounterId.ToString());
                                csv.SetValue(row, col++, instance);
                                csv.SetValue(row, col++, data.Value.Value.ToString());
                                csv.SetValue(row, col++, counter.Value.UnitsString);
                            }
                            // A new CsvParser is built per slice, so only that slice's text is
                            // appended here.
                            sw.Write(csv.GetText());

                            if (panel.ProgressCurrent < panel.ProgressMax)
                            {
                                panel.ProgressCurrent += 1;
                            }

                            if (_Abort)
                            {
                                continueFlag = false;
                                panel.Log += "中断しました。\n";
                                break;
                            }
                        }
                    }

                    if (sw != null)
                    {
                        sw.Flush();
                        sw.Close();
                    }

                    // An abort leaves the bar where it stopped. Otherwise it is forced to full,
                    // covering slices that were not counted.
                    if (!_Abort)
                    {
                        panel.ProgressCurrent = panel.ProgressMax;
                        panel.Log += "出力完了\n";
                    }
                }
                catch (Exception ex)
                {
                    panel.Log += ex.Message + "\n";
                }

                // ボタンを切り替える
                DoNecessaryInvoke(new MethodInvoker(() =>
                {
                    // An aborted run hides and unchecks the folder option, so buttonFinished_Click
                    // then just closes.
                    if (!_Abort)
                    {
                        checkBoxOpenOutputFolder.Visible = true;
                        checkBoxOpenOutputFolder.Checked = true;
                        panel.Label = "終了しました。";
                    }
                    else
                    {
                        checkBoxOpenOutputFolder.Visible = false;
                        checkBoxOpenOutputFolder.Checked = false;
                        panel.Label = "中断しました。";
                    }

                    buttonAbort.Enabled = false;
                    buttonFinished.Enabled = true;
                    buttonFinished.Focus();
                }));
            };
        }

        /// <summary>
        /// Leaves the page only when a Back link exists and its check, if any, passes.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (null == _PanelDataCurrent.Back)
            {
                return;
            }

            if (null != _PanelDataCurrent.CheckBack)
            {
                if (!_PanelDataCurrent.CheckBack(_PanelDataCurrent.Panel))
                {
                    return;
                }
            }

            ResetCurrentPanel(_PanelDataCurrent.Back);
        }

        /// <summary>
        /// A check that fails keeps the current page; otherwise the next page is shown before its
        /// task starts.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (null == _PanelDataCurrent.Next)
            {
                return;
            }

            if (null != _PanelDataCurrent.CheckNext)
            {
                if (!_PanelDataCurrent.CheckNext(_PanelDataCurrent.Panel))
                {
                    return;
                }
            }

            ResetCurrentPanel(_PanelDataCurrent.Next);

            if (null != _PanelDataCurrent.BackgroundTask)
            {
                // Fire and forget: the result is never collected, and the task reports errors
                // itself by writing to the progress log.
                _PanelDataCurrent.BackgroundTask.BeginInvoke(_PanelDataCurrent.Panel, null, null);
            }
        }

        /// <summary>
        /// The button's DialogResult is Cancel and it is the form's CancelButton, so Esc takes this
        /// path too.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonFinished_Click(object sender, EventArgs e)
        {
            if (checkBoxOpenOutputFolder.Checked)
            {
                // Passing a folder path opens it in the shell's file browser.
                System.Diagnostics.Process.Start(_PanelSetting.OutputFolder);
            }
            Close();
        }

        /// <summary>
        /// Only asks for confirmation and sets the flag. The export stops at its next check, which
        /// comes before the next slice or after the current slice is written.
        /// </summary>
        private void buttonAbort_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "本当に中断しますか？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            // Also read after the loop, where it chooses between the "終了しました。" and "中断しました。"
            // labels.
            _Abort = true;

            // ボタンを無効化しておく
            buttonAbort.Enabled = false;
        }
    }
}
