/*
 * Runs a three-page wizard that collects a report period and a sheet selection, then starts an
 * external report-creator executable with arguments built from those choices and shows its
 * progress. Each page is a ReportPanelData node linked to its neighbours by Back and Next.
 * ResetCurrentReportPanel swaps the visible panel and enables the buttons from those links.
 * FormReport_Load attaches the validation predicates and the background task, and buttonNext_Click
 * runs them in order: CheckNext first, then the page change, then BackgroundTask on a pool thread.
 * The background task stores the started process in _ProgressProcess, and buttonAbort_Click reads
 * that field to find the process's windows and close them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using BomVmCommon;

namespace BomVmLogViewer
{
    public partial class FormReport : Form
    {
        //WMクローズ用定数
        public const int WM_CLOSE = 0x10;

        //DLLImport
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd,
            int msg, IntPtr wp, IntPtr lp);
        /// <summary>
        /// Writes the id of the process that owns the window into procId; the abort callback
        /// compares that id with the report process.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref uint procId);
        /// <summary>
        /// Calls the callback once for each top-level window and stops early only if the callback
        /// returns zero.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int EnumWindows(EnumerateWindowsCallback lpEnumFunc, int lParam);

        /// <summary>
        /// A nonzero return tells EnumWindows to continue to the next window.
        /// </summary>
        public delegate int EnumerateWindowsCallback(IntPtr hWnd, int lParam);


        //ArchiveDb
        private ArchiveDb _ArchiveDb;
        //現在指定しているワークフロー

        private ReportPanelData _CurrentReportPanelData;
        /// <summary>
        /// The three page descriptors are fixed and chained as Period, then Sheet, then Progress;
        /// only the constructor sets their Back and Next links.
        /// </summary>
        private ReportPanelData _ReportPanelPeriodData;
        private ReportPanelData _ReportPanelSheetData;
        private ReportPanelData _ReportPanelProgressData;

        //ReportPanelインスタンス
        private ReportPanelPeriod _ReportPanelPeriod;
        private ReportPanelProgress _ReportPanelProgress;
        private ReportPanelSheet _ReportPanelSheet;

        //レポート処理プロセス
        private Process _ProgressProcess;


        /// <summary>
        /// Builds the panels and page descriptors and links them, then shows the period page; the
        /// validation and background delegates stay null until FormReport_Load assigns them.
        /// </summary>
        public FormReport(ArchiveDb archiveDb)
        {
            //コンポーネントの初期化
            InitializeComponent();

            //ArchiveDbの初期化
            this._ArchiveDb = archiveDb;

            //ReportPanelインスタンスの生成
            this._ReportPanelPeriod = new ReportPanelPeriod();
            // The sheet panel is the only panel that receives the ArchiveDb.
            this._ReportPanelSheet = new ReportPanelSheet(this._ArchiveDb);
            this._ReportPanelProgress = new ReportPanelProgress();

            //ReportPanelDataインスタンスの生成及びプロパティの初期化
            this._ReportPanelPeriodData = new ReportPanelData()
            {
                Panel = this._ReportPanelPeriod,
                Title = "レポート出力ウィザード",
                Explanation = "レポート出力期間を設定してください。",
                Back = null,
                Next = null,
                CheckBack = null,
                CheckNext = null,
                BackgroundTask = null
            };
            this._ReportPanelSheetData = new ReportPanelData()
            {
                Panel = this._ReportPanelSheet,
                Title = "レポート出力ウィザード",
                Explanation = "出力するシートを選択してください。",
                Back = null,
                Next = null,
                CheckBack = null,
                CheckNext = null,
                BackgroundTask = null
            };
            this._ReportPanelProgressData = new ReportPanelData()
            {
                Panel = this._ReportPanelProgress,
                Title = "レポート出力ウィザード",
                Explanation = "レポートを出力しています。",
                Back = null,
                Next = null,
                CheckBack = null,
                CheckNext = null,
                BackgroundTask = null
            };

            //ページ間の遷移先を設定する
            this._ReportPanelPeriodData.Next = this._ReportPanelSheetData;
            // The period page has no Back, so Back is disabled on the first page; the progress
            // page has neither link, so both buttons are disabled there.
            this._ReportPanelSheetData.Back = this._ReportPanelPeriodData;
            this._ReportPanelSheetData.Next = this._ReportPanelProgressData;

            //パネルの表示位置と大きさを調整
            foreach (ReportPanelData i in new ReportPanelData[]{
                this._ReportPanelPeriodData,
                this._ReportPanelSheetData,
                this._ReportPanelProgressData})
            {
                //グレー枠のパネルに子を追加
                panelBody.Controls.Add(i.Panel);
                //子の大きさを親のサイズと同じにし、見えないようにする
                i.Panel.Dock = DockStyle.Fill;
                // Every page starts hidden, so only ResetCurrentReportPanel decides which single
                // page is visible.
                i.Panel.Visible = false;
            }
            //1画面目のパネルを表示させる
            ResetCurrentReportPanel(this._ReportPanelPeriodData);
        }
        /// <summary>
        /// Any exception thrown while a window message is handled is caught and discarded, so it
        /// does not propagate out of the message loop.
        /// </summary>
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
        /// reportPanelDataを指定して新しい_currentReportPanelDataを設定し、ラベル、ボタン等を書き換えて表示する。
        /// </summary>
        /// <param name="newReportPanel"></param>
        private void ResetCurrentReportPanel(ReportPanelData newReportPanel)
        {
            //元の_currentReportPanelDataが表示するUserControlを見えないようにする
            if (this._CurrentReportPanelData != null)
            {
                // On the first call from the constructor there is no current page, so nothing is
                // hidden.
                this._CurrentReportPanelData.Panel.Visible = false;
            }

            //_currentReportPanelDataを、引数のReportPanelに変える
            this._CurrentReportPanelData = newReportPanel;

            //このユーザーコントロールは強制的に表示させる
            this._CurrentReportPanelData.Panel.Visible = true;

            //引数のReportPanelに沿ってボタンやテキストを調整し、
            //それに応じたユーザーコントロールを表示する
            labelTitle.Text = this._CurrentReportPanelData.Title;
            // The title is the same on every page; only the explanation changes.
            labelExplanation.Text = this._CurrentReportPanelData.Explanation;

            //戻るはBackがnullだったらBackボタンのボタンをunable、そうじゃないとき有効にする
            buttonBack.Enabled = (this._CurrentReportPanelData.Back != null);
            //次へはNextがnullだったら無効にする
            buttonNext.Enabled = (this._CurrentReportPanelData.Next != null);
        }

        /// <summary>
        /// Builds the argument string for the report executable from the connection settings, the
        /// period page and the sheet page, with flag names such as c, h, u and w as keys.
        /// </summary>
        private String CreateCommandLineText()
        {
            //入力パス
            CommandLine commandLine = new CommandLine();
            // Only the three listed connection modes add a c parameter; any other mode adds no
            // connection parameters at all.
            switch (Property.ConnectionMode)
            {
                case Property.ConnectionType.CM_LOCAL_HELPER:
                    commandLine.AddParam("c", "Local");
                    break;

                case Property.ConnectionType.CM_REMOTE_HELPER:
                    commandLine.AddParam("c", "Remote");
                    commandLine.AddParam("h", Property.Server);
                    commandLine.AddParam("p", Property.HelperPort);
                    commandLine.AddParam("u", Property.User);
                    commandLine.AddParam("w", Property.Password);
                    break;

                case Property.ConnectionType.CM_ARCHIVE_SERVER:
                    commandLine.AddParam("c", "Archive");
                    commandLine.AddParam("h", Property.Server);
                    commandLine.AddParam("s", Property.SourceComputer);
                    commandLine.AddParam("u", Property.User);
                    commandLine.AddParam("w", Property.Password);
                    break;
            }
            commandLine.AddParam("i", Property.BomInstanceId);

            // Dates are passed as eight digits, year then month then day, with no time part.
            commandLine.AddParam("begin", this._ReportPanelPeriod.PeriodBegin.ToString("yyyyMMdd"));

            commandLine.AddParam("end", this._ReportPanelPeriod.PeriodEnd.ToString("yyyyMMdd"));

            commandLine.AddParam("outdir", this._ReportPanelPeriod.OutputFolder);
            // The period panel holds minutes and the executable gets seconds; for example, 5
            // minutes is passed as 300.
            commandLine.AddParam("sampling", this._ReportPanelPeriod.SamplingInterval * 60);

            foreach (string element in this._ReportPanelSheet.SelectedSheetList)
            {
                // Takes everything after the first occurrence of Node to the end of the entry,
                // e.g. NodeCpu gives Cpu; entries without Node are skipped silently.
                Match match = Regex.Match(element, "Node(.*)");
                if (match.Success)
                {
                    commandLine.AddParam("sheet", match.Groups[1].Value);
                }
            }
            foreach (string element2 in this._ReportPanelSheet.SelectedVmList)
            {
                // The greedy match captures from the first double underscore to the last one, e.g.
                // __vm1__ gives vm1; entries without both markers are skipped.
                Match match2 = Regex.Match(element2, "__(.*)__");
                if (match2.Success)
                {
                    commandLine.AddParam("vm", match2.Groups[1].Value);
                }
            }
            foreach (string element3 in this._ReportPanelSheet.SelectedCounterGroupList)
            {
                // Counter groups are passed as they are, with no pattern extraction.
                commandLine.AddParam("group", element3);
            }

            commandLine.AddParam("cpuid", Property.PerformanceID_CpuUsagemhz.ToString());
            commandLine.AddParam("memoryid", Property.PerformanceID_MemConsumed.ToString());
            commandLine.AddParam("diskid", Property.PerformanceID_DiskUsage.ToString());
            commandLine.AddParam("networkid", Property.PerformanceID_NetUsage.ToString());
            return commandLine.CreateCommandLine();
        }


        /// <summary>
        /// Invoke is synchronous, so a background caller is blocked until the UI thread has
        /// finished running the delegate.
        /// </summary>
        private void DoNecessaryInvoke(MethodInvoker progressCallback)
        {
            // InvokeRequiredがfalseだった場合は、必要ない
            // trueだった場合はInvokeにより、内部で処理を呼び出す
            // 例：buttonBack_Clickから呼び出された場合は、InvokeRequiredがfalseだが、
            //     process.Exitedイベントから呼び出された場合は、InvokeRequiredがtrueとなる
            //     これはprocess.Exitedイベントは、buttonBack_Clickとは別のスレッドから呼び出されるため
            if (this.InvokeRequired)
            {
                this.Invoke(progressCallback);
                return;
            }
            progressCallback();
        }

        //初めて表示されるときに呼ばれる
        private void FormReport_Load(object sender, EventArgs e)
        {
            //panelPeriodのチェック処理
            this._ReportPanelPeriodData.CheckNext = (userControl) =>
            {
                // The predicate receives the page's Panel, which for this page is always a
                // ReportPanelPeriod.
                ReportPanelPeriod reportPanelPeriod = (ReportPanelPeriod)userControl;

                TimeSpan timeSpan = reportPanelPeriod.PeriodEnd - reportPanelPeriod.PeriodBegin;
                // Days counts whole days only; a span of 366 days still passes, and 367 days is
                // rejected.
                if (timeSpan.Days > 366)
                {
                    MessageBox.Show(this, "出力期間は１年間以内を設定してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //サンプリング間隔のチェック
                if (reportPanelPeriod.SamplingIntervalString != "(自動)")
                {
                    int n_SamplingInterval = 0;
                    if (Int32.TryParse(reportPanelPeriod.SamplingIntervalString, out n_SamplingInterval) == false || n_SamplingInterval <= 0)
                    {
                        MessageBox.Show(this, "サンプリング間隔には (自動) または正の数値を設定してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    //サンプリング間隔のチェック
                    timeSpan = reportPanelPeriod.PeriodEnd - reportPanelPeriod.PeriodBegin;
                    timeSpan = timeSpan.Add(new TimeSpan(1, 0, 0, 0)); // 開始と終了を含むため(パネルに日数を渡すときと操作がそろない)、１日を最後に足す
                    // For example, when begin and end fall on the same day, the span becomes one
                    // day, which is 86400 seconds.
                    int scaleSec = (int)timeSpan.TotalSeconds;
                    int n_SamplingIntervalFit = 0;
                    // This reads the panel's SamplingInterval property in minutes, not the parsed
                    // text, and converts it to seconds for the check.
                    int n_SamplingIntervalNew = reportPanelPeriod.SamplingInterval * 60;
                    // Utils.CheckSamplingInterval reports the smallest fitting interval through
                    // n_SamplingIntervalFit, and the error message is built from that value.
                    if (Utils.CheckSamplingInterval(scaleSec, n_SamplingIntervalNew, Property.ReportChartPointCountMax, out n_SamplingIntervalFit) == false || n_SamplingInterval > 20000000)
                    {
                        // For example, a fitting interval of 90 seconds gives 1 minute with a
                        // remainder of 30, so the message shows 2 minutes.
                        int n_Min = n_SamplingIntervalFit / 60;
                        n_Min = (((n_SamplingIntervalFit % 60) == 0) ? n_Min : n_Min + 1); // 秒で計算し、秒で戻ってくるため60余りがあったら１分繰り上げる
                        string e_Msg = string.Format("サンプリング間隔には {0}分以上 20000000分以下を設定してください。", n_Min);
                        MessageBox.Show(this, e_Msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }
                }

                //入力値が有効かを確認する
                if (Directory.Exists(reportPanelPeriod.OutputFolder) == false)
                {
                    // The folder check runs only after the period and sampling checks pass, so at
                    // most one error box appears per click.
                    MessageBox.Show(this, "指定したフォルダー(" + reportPanelPeriod.OutputFolder + ")は存在しません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                
                // This runs from the Next click on the UI thread, so the delegate executes
                // directly; the caption changes because the next Next click starts the report.
                DoNecessaryInvoke(() =>
                {
                    buttonNext.Text = "開始(&S)"; // 日付ページから進んだときのみ変更
                });

                return true;
            };

            //panelSheetのチェック処理
            this._ReportPanelSheetData.CheckBack = (userControl) =>
            {
                // Leaving the sheet page backwards always lands on the period page, so the caption
                // can be restored without any check.
                DoNecessaryInvoke(() =>
                {
                    buttonNext.Text = "次へ(&N) ＞"; // シート選択か戻るボタンから戻る場合は日付ページしか前に戻れないので無条件で変更
                });
                return true;
            };

            this._ReportPanelSheetData.CheckNext = (userControl) =>
            {
                // Only the sheet list must be non-empty; the VM and counter-group lists may be
                // empty and then add no parameters.
                ReportPanelSheet reportPanelSheet = (ReportPanelSheet)userControl;

                //１つも選択されていなかったらエラー
                if(reportPanelSheet.SelectedSheetList.Count == 0)
                {
                    MessageBox.Show(this, "１つ以上のシートを選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            };

            //panelProgressのバックグラウンド処理
            this._ReportPanelProgressData.BackgroundTask = (userControl) =>
            {
                //完了ボタンは無効にしておき、処理が終わったら有効にする
                DoNecessaryInvoke(() =>
                {
                    // This runs on a pool thread, so the button changes are marshalled to the UI
                    // thread. Because Back, Next and Cancel are hidden and the form has no control
                    // box, the dialog can only be left through Finished once the process ends.
                    buttonBack.Visible = false;
                    buttonNext.Visible = false;
                    buttonCancel.Visible = false;

                    buttonFinished.Visible = true;
                    buttonFinished.Enabled = false;
                    buttonAbort.Visible = true;
                    buttonAbort.Enabled = true;
                });

                //前回レポート出力先の保存
                Property.ReportOutPath = this._ReportPanelPeriod.OutputFolder;
                //前回サンプリング間隔の保存
                Property.ReportSamplingMin = this._ReportPanelPeriod.SamplingInterval;
                // The output folder and sampling minutes are persisted before the process starts,
                // so they are saved even if the run later fails.
                Property.SaveConfig();

                //プロセスを起動する
                ReportPanelProgress reportPanelProgress = (ReportPanelProgress)userControl;

                // The report executable must sit in the same directory as this assembly, and that
                // directory is also its working directory.
                string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(exePath, "BomVmReportCreater.exe"));
                startInfo.WorkingDirectory = exePath;
                startInfo.Arguments = CreateCommandLineText();
                startInfo.WindowStyle = ProcessWindowStyle.Normal;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                // UseShellExecute must be false for RedirectStandardOutput to take effect.
                startInfo.UseShellExecute = false;

                // Reads standard output until ReadLine returns null at end of stream. Progress
                // lines update the counters, and every other line becomes the label and is
                // appended to the log.
                Action<Process> outputHandler = (Process process) =>
                {
                    String line = "";
                    while (line != null)
                    {
                        line = process.StandardOutput.ReadLine();
                        if (line != null)
                        {
                            // The count must end the line; for example, "Writing (3/10)" sets
                            // current to 3 and max to 10, but "(3/10) done" goes to the log
                            // instead.
                            Match match = Regex.Match(line, @"\(([0-9]+)/([0-9]+)\)$");
                            if (match.Success)
                            {
                                int n_Progress = 0;
                                if (Int32.TryParse(match.Groups[1].Value, out n_Progress) == true)
                                {
                                    reportPanelProgress.ProgressCurrent = n_Progress;
                                }

                                int n_ProgressMax = 0;
                                if (Int32.TryParse(match.Groups[2].Value, out n_ProgressMax) == true)
                                {
                                    reportPanelProgress.ProgressMax = n_ProgressMax;
                                }
                            }
                            else
                            {
                                reportPanelProgress.Label = line;
                                reportPanelProgress.Log = reportPanelProgress.Log + line + "\n";
                            }
                        }
                    }
                };

                try
                {
                    // If starting throws, _ProgressProcess keeps its previous value, which is null
                    // on the first run, and the catch only appends the message to the log.
                    this._ProgressProcess = Process.Start(startInfo);
                    // プロセス起動直後はstandardOutputにログが出力されていないようなので、
                    // 一旦バックグラウンドで処理し、時間をあける
                    // これのおかげでprocess.WaitForExit()が固まることなく、正常に戻る
                    outputHandler.BeginInvoke(this._ProgressProcess, null, null);
                    this._ProgressProcess.WaitForExit();
                }
                catch (Exception ex)
                {
                    // Start and wait errors are only logged; the final status shown is decided
                    // below from the exit code.
                    reportPanelProgress.Log = reportPanelProgress.Log + ex.Message + "\n";
                }

                //MessageBoxによってBackGroundTask中にTextが更新できないようになったため、
                //完了を行うまで以下が呼び出されないように、もう一つスレッドを消費している関数内で呼び出す
                DoNecessaryInvoke(() =>
                {
                    // A missing process counts as -1. Exit code 0 shows the folder checkbox
                    // checked, a positive code such as 1 reports an interruption, and a negative
                    // code reports an abnormal end.
                    int exitCode = (this._ProgressProcess != null) ? this._ProgressProcess.ExitCode : -1;
                    if (exitCode == 0)
                    {
                        checkBoxOpenOutputFolder.Visible = true;
                        checkBoxOpenOutputFolder.Checked = true;
                        reportPanelProgress.Label = "終了しました。";
                    }
                    else
                    {
                        checkBoxOpenOutputFolder.Visible = false;
                        checkBoxOpenOutputFolder.Checked = false;
                        if (exitCode > 0)
                        {
                            reportPanelProgress.Label = "中断しました。";
                        }
                        else
                        {
                            reportPanelProgress.Label = "異常終了しました。";
                        }
                    }

                    //完了ボタンを有効にして、フォーカスを持たせる
                    buttonAbort.Enabled = false;
                    // Enabling Finished here is what lets the user close the dialog after the run,
                    // because Cancel stays hidden.
                    buttonFinished.Enabled = true;
                    buttonFinished.Focus();
                });
            };
        }

        //戻るボタンを押されたときの処理
        private void buttonBack_Click(object sender, EventArgs e)
        {
            //戻り先が無いときは何もしない
            if (this._CurrentReportPanelData.Back == null)
            {
                // Returning here leaves the current page and the buttons unchanged.
                return;
            }
            //現在のReportWizardのCheckBackがnullじゃないときは、これの返り値がtrueのときだけ進む
            //nullのときは、そのまま進める
            if (this._CurrentReportPanelData.CheckBack != null
                && this._CurrentReportPanelData.CheckBack(this._CurrentReportPanelData.Panel) == false)
            {
                // A false result from CheckBack keeps the user on the current page.
                return;
            }

            //２つの条件に引っかからなかったら、前の画面へ遷移する
            //引数は_reportStepData.Backの値で次の_currentReportPanelDataを参照する
            this.ResetCurrentReportPanel(this._CurrentReportPanelData.Back);
        }

        //進むボタンを押されたときの処理
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // The progress page has no Next, so a click there does nothing even if the button were
            // still reachable.
            if (this._CurrentReportPanelData.Next == null)
            {
                return;
            }

            if (this._CurrentReportPanelData.CheckNext != null
                && this._CurrentReportPanelData.CheckNext(this._CurrentReportPanelData.Panel) == false)
            {
                return;
            }

            //２つの条件に引っかからなかったら、次の画面へ遷移する
            this.ResetCurrentReportPanel(this._CurrentReportPanelData.Next);

            // Only the progress page has a background task. BeginInvoke runs it on a pool thread,
            // so the click returns at once and the UI keeps processing messages while the report
            // runs.
            if (this._CurrentReportPanelData.BackgroundTask != null)
            {
                this._CurrentReportPanelData.BackgroundTask.BeginInvoke(this._CurrentReportPanelData.Panel, null, null);
            }
        }

        //キャンセルボタンを押されたときの処理
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // buttonCancel is also the form's CancelButton, so pressing Escape closes the wizard
            // while the button is shown.
            Close();
        }

        //完了ボタンを押したときの処理
        private void buttonFinished_Click(object sender, EventArgs e)
        {
            if (this.checkBoxOpenOutputFolder.Checked)
            {
                // Starting a folder path opens it through the shell; the checkbox is checked only
                // after an exit code of 0.
                Process.Start(this._ReportPanelPeriod.OutputFolder);
            }

            Close();
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes leaves the process running.
            if (MessageBox.Show(this, "本当に中断しますか？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            // The callback returns 1 for every window, so all top-level windows are visited, and
            // each window owned by the report process is sent WM_CLOSE.
            EnumerateWindowsCallback s_CB = new EnumerateWindowsCallback((hWnd, lParam) =>
            {
                // Stays 0 unless GetWindowThreadProcessId fills in the owner; the null check makes
                // the comparison skip when no process was started.
                UInt32 pid = 0;
                FormReport.GetWindowThreadProcessId(hWnd, ref pid);
                if (this._ProgressProcess != null && pid == this._ProgressProcess.Id)
                {
                    FormReport.SendMessage(hWnd, FormReport.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
                return 1;
            });
            // EnumWindows finishes before it returns, so s_CB stays referenced for the whole
            // enumeration. The exit code that the process returns afterwards decides which label
            // the background task shows.
            FormReport.EnumWindows(s_CB, 0);
        }

        //ウィザードの各ページの情報
        private class ReportPanelData
        {
            //表示するユーザーコントロール
            public UserControl Panel { get; set; }
            //タイトル
            public string Title { get; set; }
            //説明
            public string Explanation { get; set; }
            //前のページ
            public ReportPanelData Back { get; set; }
            //次のページ
            public ReportPanelData Next { get; set; }
            //戻る前のチェック処理
            public Predicate<UserControl> CheckBack { get; set; }
            //進む前のチェック処理
            public Predicate<UserControl> CheckNext { get; set; }
            //表示後に実行するバックグラウンド処理
            public Action<UserControl> BackgroundTask { get; set; }
        }
    }
}
