/*
 * Helpers for the main viewer form that read the counter and instance pairs shown in one of four
 * performance grids, then pass them either to a registration dialog, whose result is queued as a
 * request, or to a CSV export dialog. Each grid row carries a ChartKey tag, and these tags are
 * grouped into a dictionary from counter ID to a list of instance names. The same form also
 * applies saved display properties to the performance layout and the summary charts, and records
 * per-target 3D flags. Message boxes and property loading go through DoNecessaryInvoke, which
 * moves the work onto the form's thread and drops it once _Closing is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BomVmCommon;

namespace BomVmLogViewer
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// カウンターIDセレクター表示
        /// </summary>
        void RegistPerformanceCounterID(int index)
        {
            // Holds the counters already shown in the grid. Rows (5,"_Total"), (5,"0") and (7,"")
            // become {5: ["_Total","0"], 7: [""]}, and a repeated row appends its instance again.
            Dictionary<ulong, List<string>> orgn = new Dictionary<ulong, List<string>>();
            DataGridView performance;
            // Only indexes 0 to 3 select a grid; any other value returns without showing anything.
            switch (index)
            {
                case 0: performance = dataGridViewPerformance0; break;
                case 1: performance = dataGridViewPerformance1; break;
                case 2: performance = dataGridViewPerformance2; break;
                case 3: performance = dataGridViewPerformance3; break;
                default: return;
            }

            foreach (DataGridViewRow row in performance.Rows)
            {
                // Rows without a Tag are skipped. Any other tag is cast to ChartKey, so a tag of
                // another type throws here.
                if (row.Tag != null)
                {
                    ChartKey ckey = (ChartKey)row.Tag;
                    if (!orgn.ContainsKey(ckey.CounterId))
                    {
                        orgn.Add(ckey.CounterId, new List<string>());
                    }
                    orgn[ckey.CounterId].Add(ckey.Instance);
                }
            }

            // Both a database and a target are required. Otherwise each missing one gets its own
            // error box, so two boxes can appear in a row.
            if (_ArchiveDb != null && _CurrentTarget != null)
            {
                // The grouped current counters go to the dialog along with the grid index.
                FormRegistCounter frc = new FormRegistCounter(_ArchiveDb, (ViewTarget)_CurrentTarget, index, orgn);
                if (frc.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's selection is regrouped the same way as orgn. This new set is
                    // what gets sent, and it is not merged with orgn.
                    Dictionary<ulong, List<string>> chart = new Dictionary<ulong, List<string>>();
                    foreach (FormRegistCounter.RegistInfo ri in frc.RegistInfoList)
                    {
                        if (!chart.ContainsKey(ri.CounterID))
                        {
                            chart.Add(ri.CounterID, new List<string>());
                        }
                        chart[ri.CounterID].Add(ri.Instance);
                    }
                    DateTime startTime, endTime;
                    GetPerformanceDateTime(out startTime, out endTime);
                    // The request carries the grid index, the grouped counters and the time range,
                    // and is queued at HIGH priority. Any exception it reports comes back through
                    // GeneralAfterDelegate as an error box.
                    _RequestManage.QueuePush(new RequestMethodData(RequestID.EventRegistPerformance, new object[] { index, chart, startTime, endTime,}, null,
                        GeneralAfterDelegate),
                        RequestQueue.Priority.HIGH);
                }
            }
            else
            {
                if (_ArchiveDb == null)
                {
                    ShowMessageBox("データベースに接続されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (_CurrentTarget == null)
                {
                    ShowMessageBox("ターゲットが未設定です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// CSV出力
        /// </summary>
        void OutCounterCsvList(int index)
        {
            Dictionary<ulong, List<string>> counterDic = new Dictionary<ulong, List<string>>();
            DataGridView performance;
            switch (index)
            {
                case 0: performance = dataGridViewPerformance0; break;
                case 1: performance = dataGridViewPerformance1; break;
                case 2: performance = dataGridViewPerformance2; break;
                case 3: performance = dataGridViewPerformance3; break;
                default: return;
            }

            // This only checks for an empty grid. If rows exist but none has a Tag, an empty
            // dictionary still reaches the export dialog.
            if (performance.Rows.Count == 0)
            {
                ShowMessageBox("カウンターIDが指定されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            foreach (DataGridViewRow row in performance.Rows)
            {
                if (row.Tag != null)
                {
                    ChartKey ckey = (ChartKey)row.Tag;
                    if (!counterDic.ContainsKey(ckey.CounterId))
                    {
                        counterDic.Add(ckey.CounterId, new List<string>());
                    }
                    counterDic[ckey.CounterId].Add(ckey.Instance);
                }
            }

            if (_ArchiveDb != null && _CurrentTarget != null)
            {
                DateTime startTime, endTime;
                // Below the track bar's maximum, the export uses the range from
                // GetPerformanceDateTime. At the maximum, the window ends now and spans
                // Property.PerfScaleHour hours; for example, 24 at 10:00 gives 10:00 the previous
                // day up to now.
                if (trackBarScale.Maximum > trackBarScale.Value)
                {
                    GetPerformanceDateTime(out startTime, out endTime);
                }
                else
                {
                    endTime = DateTime.Now;
                    startTime = endTime - new TimeSpan(Property.PerfScaleHour, 0, 0);
                }

                FormCsvOut fco = new FormCsvOut(_ArchiveDb, (ViewTarget)_CurrentTarget, counterDic, startTime, endTime);
                fco.ShowDialog();
            }
            else
            {
                if (_ArchiveDb == null)
                {
                    ShowMessageBox("データベースに接続されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (_CurrentTarget == null)
                {
                    ShowMessageBox("ターゲットが未設定です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        void LoadProperties()
        {
            // All property changes run on the form's thread and are skipped entirely once the form
            // is closing.
            DoNecessaryInvoke(delegate
            {
                // Seconds are converted to milliseconds, so 30 becomes 30000. Timer.Interval
                // rejects values below 1, so RenewTimeSec must be at least 1.
                timerRenew.Interval = Property.RenewTimeSec * 1000;

                //性能出力：レイアウト変更
                switch (Property.PerfChartKind)
                {
                    // The layout has two columns and two rows, and a size of 0 collapses that
                    // column or row. SEPARATE_ALL keeps one cell, VERTICAL keeps two side by side,
                    // HORIZONTAL keeps two stacked, and any other kind shows all four.
                    case PERFORMANCE_SEPARATE_ALL:
                        tableLayoutPerformance.ColumnStyles[0].Width = 100;
                        tableLayoutPerformance.ColumnStyles[1].Width = 0;
                        tableLayoutPerformance.RowStyles[0].Height = 100;
                        tableLayoutPerformance.RowStyles[1].Height = 0;
                        break;
                    case PERFORMANCE_SEPARATE_VERTICAL:
                        tableLayoutPerformance.ColumnStyles[0].Width = 50;
                        tableLayoutPerformance.ColumnStyles[1].Width = 50;
                        tableLayoutPerformance.RowStyles[0].Height = 100;
                        tableLayoutPerformance.RowStyles[1].Height = 0;
                        break;
                    case PERFORMANCE_SEPARATE_HORIZONTAL:
                        tableLayoutPerformance.ColumnStyles[0].Width = 100;
                        tableLayoutPerformance.ColumnStyles[1].Width = 0;
                        tableLayoutPerformance.RowStyles[0].Height = 50;
                        tableLayoutPerformance.RowStyles[1].Height = 50;
                        break;
                    default:
                        tableLayoutPerformance.ColumnStyles[0].Width = 50;
                        tableLayoutPerformance.ColumnStyles[1].Width = 50;
                        tableLayoutPerformance.RowStyles[0].Height = 50;
                        tableLayoutPerformance.RowStyles[1].Height = 50;
                        break;
                }

                //Y軸表示
                chartCpuHost.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                // Only the first chart area of each host and guest summary chart is touched, and
                // all of them share one label visibility flag.
                chartMemoryHost.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartDiskHost.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartNetworkHost.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartStrageHost.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartCpuGuest.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartMemoryGuest.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartDiskGuest.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartNetworkGuest.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
                chartStrageGuest.ChartAreas[0].AxisY.LabelStyle.Enabled = Property.SummaryAxisYVisible;
            });
        }

        /// <summary>
        /// 性能データグラフの奥行表示設定
        /// </summary>
        void SetPerformanceKind3D(ViewTarget target, int index, bool check, object chartName)
        {
            // Entries are created lazily: the target's entry is seeded with the track bar's
            // current maximum. A new display condition starts with false as its second argument,
            // and chartName is used only when the condition is first created.
            if (!_ChartPerformanceKind.ContainsKey(target))
            {
                _ChartPerformanceKind.Add(target, new PerformanceKind(trackBarScale.Maximum));
            }
            if (!_ChartPerformanceKind[target].DisplayConditionMap.ContainsKey(index))
            {
                _ChartPerformanceKind[target].DisplayConditionMap.Add(index, new PerformanceKind.DisplayCondition(chartName, false));
            }
            _ChartPerformanceKind[target].DisplayConditionMap[index].Chart3D = check;
        }

        /// <summary>
        /// スレッド上でメッセージボックスを表示
        /// </summary>
        void ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The form is the owner of the box, and any exception from MessageBox.Show is
            // swallowed, so a failed message is silently lost.
            DoNecessaryInvoke(delegate
            {
                try
                {
                    MessageBox.Show(this, text, caption, buttons, icon);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// オブジェクト破棄が未着手なら、処理する
        /// </summary>
        void DoNecessaryInvoke(MethodInvoker mainCallback)
        {
            // From another thread the call goes through Invoke, which is synchronous, so the
            // caller blocks until the callback finishes. _Closing is checked again inside because
            // it may change while the call waits in the queue. If the form is disposed or closing,
            // the callback is dropped.
            if (this.InvokeRequired)
            {
                if (!this.IsDisposed && !_Closing)
                {
                    this.Invoke((MethodInvoker)(delegate
                    {
                        if (!_Closing)
                        {
                            mainCallback();
                        }
                    }));
                }
            }
            else
            {
                if (!_Closing)
                {
                    mainCallback();
                }
            }
        }

        /// <summary>
        /// 処理終了後に呼ばれるイベント
        /// </summary>
        void GeneralAfterDelegate(Exception ex)
        {
            // A null exception means the request succeeded, and nothing is shown.
            if (ex != null)
            {
                ShowMessageBox(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The designer's components container is disposed before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
