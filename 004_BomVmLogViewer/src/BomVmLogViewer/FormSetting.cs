/*
 * Settings dialog that loads values from the static Property store into its controls, lets the
 * user edit them, and on OK validates the input and writes it back. Load splits stored seconds
 * into a number plus a unit, and stored hours into days plus hours; the OK handler reverses both
 * conversions. Before each value is overwritten it is compared with the stored one, and a
 * difference raises that section's changed flag, which the caller can read after the dialog
 * closes. While an automatic-sampling box is checked, the interval shown is recomputed whenever
 * the display period or the box changes. A failed check in the OK handler sets a private flag that
 * the FormClosing handler consumes to keep the dialog open.
 */
using System;
using System.Windows.Forms;
using BomVmCommon;

namespace BomVmLogViewer
{
    /// <summary>
    /// 設定画面
    /// </summary>
    public partial class FormSetting : Form
    {
        /// <summary>
        /// 時間単位（秒）
        /// </summary>
        private const int TIME_UNIT_SECOND = 0;

        /// <summary>
        /// 時間単位（分）
        /// </summary>
        private const int TIME_UNIT_MINUTE = 1;

        /// <summary>
        /// 時間単位（時）
        /// </summary>
        private const int TIME_UNIT_HOUR = 2;

        /// <summary>
        /// 更新間隔の時間単位（分）
        /// </summary>
        private const int TIME_UNIT_RENEW_MINUTE = 0;

        /// <summary>
        /// 更新間隔の時間単位（時）
        /// </summary>
        private const int TIME_UNIT_RENEW_HOUR = 1;

        /// <summary>
        /// 時間スケールの最小値（秒）
        /// </summary>
        private const int TIME_SCALE_MIN_SECOND = 20;

        /// <summary>
        /// 時間スケールの最大値（秒）
        /// </summary>
        private const int TIME_SCALE_MAX_SECOND = 59;

        /// <summary>
        /// 時間スケールの最小値（分）
        /// </summary>
        private const int TIME_SCALE_MIN_MINUTE = 1;

        /// <summary>
        /// 時間スケールの最大値（分）
        /// </summary>
        private const int TIME_SCALE_MAX_MINUTE = 59;

        /// <summary>
        /// 時間スケールの最小値（時）
        /// </summary>
        private const int TIME_SCALE_MIN_HOUR = 1;

        /// <summary>
        /// 時間スケールの最大値（時）
        /// </summary>
        private const int TIME_SCALE_MAX_HOUR = 23;

        /// <summary>
        /// 時間スケールの最大値（日・サマリー・パフォーマンス）
        /// </summary>
        private const int TIME_SCALE_MAX_MONTH = 31;

        /// <summary>
        /// グラフの表示単位（時間）
        /// </summary>
        private const int OUTPUT_SCALE_HOUR = 0;

        /// <summary>
        /// グラフの表示単位（日）
        /// </summary>
        private const int OUTPUT_SCALE_DAY = 1;

        /// <summary>
        /// グラフの表示単位（週）
        /// </summary>
        private const int OUTPUT_SCALE_WEEK = 2;

        /// <summary>
        /// グラフの表示単位（月）
        /// </summary>
        private const int OUTPUT_SCALE_MONTH = 3;

        /// <summary>
        /// 読み取り専用モード
        /// </summary>
        private bool _ReadonlyMode;

        /// <summary>
        /// アプリケーションを閉じずに戻る場合にtrue
        /// </summary>
        private bool _CloseCancel;

        /// <summary>
        /// [全般]設定が更新されたかどうかのフラグを取得する
        /// </summary>
        public bool IsChangedGeneric { get; private set; }
        /// <summary>
        /// [サマリ]設定が更新されたかどうかのフラグを取得する
        /// </summary>
        public bool IsChangedSummary { get; private set; }
        /// <summary>
        /// [パフォーマンス]設定が更新されたかどうかのフラグを取得する
        /// </summary>
        public bool IsChangedPerformance { get; private set; }
        /// <summary>
        /// [ハードウェア]設定が更新されたかどうかのフラグを取得する
        /// </summary>
        public bool IsChangedHardware { get; private set; }

        /// <summary>
        /// FormSettingクラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="readonlymode">読み取り専用モードにする場合にtrue</param>
        public FormSetting(bool readonlymode = false)
        {
            // InitializeComponent builds the controls and wires their events; the changed flags
            // start false and are set only inside the OK handler.
            InitializeComponent();

            // The mode is only stored here; Load reads it to disable the editing controls and the
            // OK button.
            _ReadonlyMode = readonlymode;
            IsChangedGeneric = false;
            IsChangedSummary = false;
            IsChangedPerformance = false;
            IsChangedHardware = false;
        }

        /// <summary>
        /// Windowメッセージを処理します。
        /// </summary>
        /// <param name="m">Windowメッセージ</param>
        protected override void WndProc(ref Message m)
        {
            // Any exception raised while the base class processes a window message is caught and
            // dropped here, so it does not leave this method.
            try
            {
                base.WndProc(ref m);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// ロード
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void FormSetting_Load(object sender, EventArgs e)
        {
            // 読み取り専用モードの場合
            if (_ReadonlyMode == true)
            {
                // In read-only mode every input and the OK button are disabled, which leaves
                // Cancel as the way to close the dialog.
                this.UpDownRenewUser.Enabled = false;
                this.comboBoxRenewUser.Enabled = false;
                this.checkBoxSummarySamplingAuto.Enabled = false;
                this.UpDownSummarySamplingUser.Enabled = false;
                this.comboBoxSummarySamplingUser.Enabled = false;
                this.checkBoxFixedAxisY.Enabled = false;
                this.checkBoxAxisYVisible.Enabled = false;
                this.UpDownSummaryScaleDay.Enabled = false;
                this.UpDownSummaryScaleHour.Enabled = false;
                this.UpDownHWHistoryDay.Enabled = false;
                this.UpDownHWHistoryHour.Enabled = false;
                this.checkBoxPerformanceSamplingAuto.Enabled = false;
                this.UpDownPerformanceSamplingUser.Enabled = false;
                this.comboBoxPerformanceSamplingUser.Enabled = false;
                this.comboBoxPerformanceChartCount.Enabled = false;
                this.UpDownPerformanceScaleDay.Enabled = false;
                this.UpDownPerformanceScaleHour.Enabled = false;
                this.buttonOK.Enabled = false;
            }

            // The renew period is stored in seconds; the helper shows it in hours or minutes, or
            // falls back to one minute, e.g. 7200 becomes 2 hours and 90 becomes 1 minute.
            IntervalSecToSetting_Renew(Property.RenewTimeSec);

            // サマリの設定を表示
            this.checkBoxSummarySamplingAuto.Checked = !Property.SummarySamplingUser;
            // Setting Checked just above raises CheckedChanged only when it differs from the
            // designer default of unchecked; when automatic sampling is on, that handler disables
            // the manual inputs.
            if (Property.SummarySamplingUser == true)
            {
                // サンプリング表示間隔を設定に表示
                this.IntervalSecToSetting(
                    Property.SummarySamplingSec,
                    this.UpDownSummarySamplingUser,
                    this.comboBoxSummarySamplingUser);
            }
            else
            {
                // In automatic mode the stored interval is not shown; this one-minute placeholder
                // is replaced by SetAutoSamplingIntervalSummary further down, once the period
                // fields hold their final values.
                this.comboBoxSummarySamplingUser.SelectedIndex = TIME_UNIT_MINUTE;
                this.UpDownSummarySamplingUser.Value = 1;
            }

            int scaleDay = 0;
            // The stored period in hours is split into days and hours, e.g. 50 hours gives 2 days
            // and 2 hours.
            scaleDay = Property.SummaryScaleHour / 24;
            // A day count above the control's maximum of 99, that is 2400 hours or more, cannot be
            // shown, so the day field falls back to its minimum instead.
            if (scaleDay <= this.UpDownSummaryScaleDay.Maximum)
            {
                this.UpDownSummaryScaleDay.Value = scaleDay;
            }
            else
            {
                this.UpDownSummaryScaleDay.Value = this.UpDownSummaryScaleDay.Minimum;
            }
            // The remainder is the hour part, with the same fallback to the minimum as the day
            // field.
            int scaleHour = Property.SummaryScaleHour % 24;
            if (scaleHour <= this.UpDownSummaryScaleHour.Maximum)
            {
                this.UpDownSummaryScaleHour.Value = scaleHour;
            }
            else
            {
                this.UpDownSummaryScaleHour.Value = this.UpDownSummaryScaleHour.Minimum;
            }

            // After the fallbacks the period can read 0 days 0 hours, e.g. for a stored 0 or for
            // 2400 hours (day 100 falls back to 0, remainder 0); the OK handler rejects a zero
            // period.
            if ((this.UpDownSummaryScaleDay.Value == 0) &&
                (this.UpDownSummaryScaleHour.Value == 0))
            {
                // 0秒になった場合は1時間とする
                this.UpDownSummaryScaleHour.Value = 1;
            }
            // Assigning the period fields raises ValueChanged only when a value differs, so this
            // explicit call makes the automatic interval match the final period even when nothing
            // changed.
            this.SetAutoSamplingIntervalSummary();

            // These two check boxes have no handlers, so they are copied straight from Property.
            this.checkBoxFixedAxisY.Checked = Property.SummaryFixedAxisY;
            this.checkBoxAxisYVisible.Checked = Property.SummaryAxisYVisible;

            // ハードウェア情報の設定を表示
            int historyhour = Property.HWHistoryHour;
            // The whole stored value is compared with the largest span the two fields can show,
            // 365 × 24 + 23 = 8783 hours; within it, 8783 splits into 365 days and 23 hours,
            // otherwise both fields drop to their minimums.
            if (historyhour <= (this.UpDownHWHistoryDay.Maximum * 24) + this.UpDownHWHistoryHour.Maximum)
            {
                this.UpDownHWHistoryDay.Value = (historyhour / 24);
                this.UpDownHWHistoryHour.Value = (historyhour % 24);
            }
            else
            {
                this.UpDownHWHistoryDay.Value = this.UpDownHWHistoryDay.Minimum;
                this.UpDownHWHistoryHour.Value = this.UpDownHWHistoryHour.Minimum;
            }

            // パフォーマンスの設定を表示
            this.checkBoxPerformanceSamplingAuto.Checked = !Property.PerfSamplingUser;
            // Same pattern as the summary section: stored seconds are shown only for manual
            // sampling.
            if (Property.PerfSamplingUser == true)
            {
                // サンプリング表示間隔を設定に表示
                this.IntervalSecToSetting(
                    Property.PerfSamplingSec,
                    this.UpDownPerformanceSamplingUser,
                    this.comboBoxPerformanceSamplingUser);
            }
            else
            {
                this.comboBoxPerformanceSamplingUser.SelectedIndex = TIME_UNIT_MINUTE;
                this.UpDownPerformanceSamplingUser.Value = 1;
            }

            // The performance period is split as the summary period was; here a zero period is
            // left on screen and is caught by the OK handler.
            scaleDay = Property.PerfScaleHour / 24;
            if (scaleDay <= this.UpDownPerformanceScaleDay.Maximum)
            {
                this.UpDownPerformanceScaleDay.Value = scaleDay;
            }
            else
            {
                this.UpDownPerformanceScaleDay.Value = this.UpDownPerformanceScaleDay.Minimum;
            }
            scaleHour = Property.PerfScaleHour % 24;
            if (scaleHour <= this.UpDownPerformanceScaleHour.Maximum)
            {
                this.UpDownPerformanceScaleHour.Value = scaleHour;
            }
            else
            {
                this.UpDownPerformanceScaleHour.Value = this.UpDownPerformanceScaleHour.Minimum;
            }
            // As in the summary section, this call makes the automatic interval match the final
            // period.
            this.SetAutoSamplingIntervalPerformance();

            // PerfChartKind is used directly as the index into the four layout entries, so it must
            // be -1 through 3; the combo box rejects other values with an exception.
            this.comboBoxPerformanceChartCount.SelectedIndex = Property.PerfChartKind;
        }

        /// <summary>
        /// 閉じる確認
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void FormSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // アプリケーションを閉じない場合
            if (this._CloseCancel == true)
            {
                // buttonOK has DialogResult.OK, so the form starts closing right after its Click
                // handler returns; a failed validation sets _CloseCancel, and cancelling here
                // keeps the dialog open.
                e.Cancel = true;
                // Resetting the flag lets the next close attempt, such as Cancel or a corrected
                // OK, go through.
                this._CloseCancel = false;
            }
        }

        /// <summary>
        /// サマリサンプリング間隔自動チェック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void checkBoxSummarySamplingAuto_CheckedChanged(object sender, EventArgs e)
        {
            // Manual inputs are editable only while automatic sampling is off.
            this.UpDownSummarySamplingUser.Enabled = !this.checkBoxSummarySamplingAuto.Checked;
            this.comboBoxSummarySamplingUser.Enabled = !this.checkBoxSummarySamplingAuto.Checked;

            // Switching to automatic overwrites the manual fields with the computed interval at
            // once; switching back to manual keeps whatever was last displayed.
            if (this.checkBoxSummarySamplingAuto.Checked == true)
            {
                this.SetAutoSamplingIntervalSummary();
            }
        }

        /// <summary>
        /// パフォーマンスサンプリング間隔自動チェック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void checkBoxPerformanceSamplingAuto_CheckedChanged(object sender, EventArgs e)
        {
            // Same behavior as the summary handler, for the performance section.
            this.UpDownPerformanceSamplingUser.Enabled = !this.checkBoxPerformanceSamplingAuto.Checked;
            this.comboBoxPerformanceSamplingUser.Enabled = !this.checkBoxPerformanceSamplingAuto.Checked;

            if (this.checkBoxPerformanceSamplingAuto.Checked == true)
            {
                this.SetAutoSamplingIntervalPerformance();
            }
        }

        /// <summary>
        /// サマリ日数変更
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void UpDownSummaryScaleDay_ValueChanged(object sender, EventArgs e)
        {
            // Each change of the period recomputes the displayed automatic interval; the call does
            // nothing while manual sampling is selected.
            this.SetAutoSamplingIntervalSummary();
        }

        /// <summary>
        /// サマリ時間変更
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void UpDownSummaryScaleHour_ValueChanged(object sender, EventArgs e)
        {
            // Same recomputation as for the day field.
            this.SetAutoSamplingIntervalSummary();
        }

        /// <summary>
        /// パフォーマンス日数変更
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void UpDownPerformanceScaleDay_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the automatic performance interval in step with the period.
            this.SetAutoSamplingIntervalPerformance();
        }

        /// <summary>
        /// パフォーマンス時間変更
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void UpDownPerformanceScaleHour_ValueChanged(object sender, EventArgs e)
        {
            // Same recomputation as for the day field.
            this.SetAutoSamplingIntervalPerformance();
        }

        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // 設定を更新する旨のフラグを全てクリアする
            this.IsChangedGeneric = false;
            // Because a failed validation returns early, all four flags stay false when the dialog
            // is kept open.
            this.IsChangedSummary = false;
            this.IsChangedPerformance = false;
            this.IsChangedHardware = false;

            // 数値入力欄の数値を丸める
            this.UpDownRenewUser.Value = Math.Floor(this.UpDownRenewUser.Value + (decimal)0.5);
            // Math.Floor(x + 0.5) rounds halves upward, e.g. 2.5 becomes 3 and 2.4 becomes 2, so
            // later int casts see whole numbers; assigning a changed period value also raises
            // ValueChanged and refreshes the automatic interval.
            this.UpDownSummaryScaleDay.Value = Math.Floor(this.UpDownSummaryScaleDay.Value + (decimal)0.5);
            this.UpDownSummaryScaleHour.Value = Math.Floor(this.UpDownSummaryScaleHour.Value + (decimal)0.5);
            this.UpDownSummarySamplingUser.Value = Math.Floor(this.UpDownSummarySamplingUser.Value + (decimal)0.5);
            this.UpDownPerformanceScaleDay.Value = Math.Floor(this.UpDownPerformanceScaleDay.Value + (decimal)0.5);
            this.UpDownPerformanceScaleHour.Value = Math.Floor(this.UpDownPerformanceScaleHour.Value + (decimal)0.5);
            this.UpDownPerformanceSamplingUser.Value = Math.Floor(this.UpDownPerformanceSamplingUser.Value + (decimal)0.5);
            this.UpDownHWHistoryDay.Value = Math.Floor(this.UpDownHWHistoryDay.Value + (decimal)0.5);
            this.UpDownHWHistoryHour.Value = Math.Floor(this.UpDownHWHistoryHour.Value + (decimal)0.5);

            // The limit is 2,147,483 seconds, shown as 596 hours in the message; for example 1000
            // hours is 3,600,000 seconds and fails, while 596 hours is 2,145,600 seconds and
            // passes.
            if ((Int32.MaxValue / 1000) < (this.SettingToIntervalSec_Renew())) //Int32.MaxValueを超えるとオーバーフロー
            {
                string errorMessage = string.Format("サマリーの更新期間は{0}時間以下を設定してください。", (Int32.MaxValue / 1000) / 3600);
                MessageBox.Show(this, errorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Set before returning so that FormClosing cancels the close started by the OK
                // button's DialogResult.
                this._CloseCancel = true;
                return;
            }
            // A zero period is rejected here; the performance period gets the same check below.
            if ((this.UpDownSummaryScaleDay.Value == 0) &&
                (this.UpDownSummaryScaleHour.Value == 0))
            {
                string errorMessage = "サマリーの表示期間を0秒に設定できません。0秒より長い期間を設定してください。";
                MessageBox.Show(this, errorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this._CloseCancel = true;
                return;
            }
            // Only a manual interval is checked; an automatic one comes from
            // CalculateSamplingInterval and is not validated here.
            if (this.checkBoxSummarySamplingAuto.Checked != true)
            {
                // 画面に表示した期間と間隔をもとに概算取得個数が規定値を超えないか確認する
                int scaleSec = (int)((this.UpDownSummaryScaleDay.Value * 24 + this.UpDownSummaryScaleHour.Value) * 60 * 60);
                // The period in seconds above is days × 24 + hours, times 3600, e.g. 1 day 2 hours
                // gives 93,600; the largest, 99 days 23 hours, gives 8,636,400, which fits an int.
                int samplingSec = this.SettingToIntervalSec(this.UpDownSummarySamplingUser, this.comboBoxSummarySamplingUser);
                string maxInterval = "";
                // On failure maxInterval holds the smallest acceptable interval as text with its
                // unit, which is put into the message.
                if (this.CheckInterval(scaleSec, samplingSec, out maxInterval) != true)
                {
                    string errorMessage = string.Format("サマリーのサンプリング間隔が短すぎます。{0}以上を設定してください。", maxInterval);
                    MessageBox.Show(this, errorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._CloseCancel = true;
                    return;
                }
            }
            // Same zero-period rule as for the summary.
            if ((this.UpDownPerformanceScaleDay.Value == 0) &&
                (this.UpDownPerformanceScaleHour.Value == 0))
            {
                string errorMessage = "パフォーマンスの表示期間を0秒に設定できません。0秒より長い期間を設定してください。";
                MessageBox.Show(this, errorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this._CloseCancel = true;
                return;
            }
            if (this.checkBoxPerformanceSamplingAuto.Checked != true)
            {
                // 画面に表示した期間と間隔をもとに概算取得個数が規定値を超えないか確認する
                int scaleSec = (int)((this.UpDownPerformanceScaleDay.Value * 24 + this.UpDownPerformanceScaleHour.Value) * 60 * 60);
                int samplingSec = this.SettingToIntervalSec(this.UpDownPerformanceSamplingUser, this.comboBoxPerformanceSamplingUser);
                string maxInterval = "";
                // Same interval check as for the summary, with the performance fields.
                if (this.CheckInterval(scaleSec, samplingSec, out maxInterval) != true)
                {
                    string errorMessage = string.Format("パフォーマンスのサンプリング間隔が短すぎます。{0}以上を設定してください。", maxInterval);
                    MessageBox.Show(this, errorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._CloseCancel = true;
                    return;
                }
            }

            // 更新周期を更新する
            int renewSec = this.SettingToIntervalSec_Renew();
            // Every value is compared with Property before being overwritten, so a flag reflects
            // only a real difference; the renew period belongs to the general section.
            if (renewSec != Property.RenewTimeSec)
            {
                this.IsChangedGeneric = true;
            }
            // The value is written even when unchanged, as are all the values below.
            Property.RenewTimeSec = renewSec;

            // Property stores whether manual sampling is used, the inverse of the auto box.
            bool summarySamplingUser = !this.checkBoxSummarySamplingAuto.Checked;
            if (summarySamplingUser != Property.SummarySamplingUser)
            {
                this.IsChangedSummary = true;
            }
            Property.SummarySamplingUser = summarySamplingUser;

            // 手動の場合、サンプリング間隔を更新する（自動の場合は0とする）
            int summarySamplingSec = 0;
            // In automatic mode the stored interval becomes 0 without raising the flag by itself;
            // the mode switch is already caught by the comparison above.
            if (this.checkBoxSummarySamplingAuto.Checked != true)
            {
                summarySamplingSec = this.SettingToIntervalSec(this.UpDownSummarySamplingUser, this.comboBoxSummarySamplingUser);
                if (summarySamplingSec != Property.SummarySamplingSec)
                {
                    this.IsChangedSummary = true;
                }
            }
            Property.SummarySamplingSec = summarySamplingSec;

            // サマリ
            // 設定情報のサマリ出力期間の更新
            int summaryScaleHour = (int)(this.UpDownSummaryScaleDay.Value * 24 + this.UpDownSummaryScaleHour.Value);
            // The period is stored in whole hours, e.g. 1 day 2 hours is stored as 26.
            if (summaryScaleHour != Property.SummaryScaleHour)
            {
                this.IsChangedSummary = true;
            }
            Property.SummaryScaleHour = summaryScaleHour;

            bool summaryFixedAxisY = this.checkBoxFixedAxisY.Checked;

            if (summaryFixedAxisY != Property.SummaryFixedAxisY)
            {
                this.IsChangedSummary = true;
            }
            Property.SummaryFixedAxisY = summaryFixedAxisY;

            // This value is written without a comparison, so changing only the axis visibility
            // leaves IsChangedSummary false.
            Property.SummaryAxisYVisible = this.checkBoxAxisYVisible.Checked;

            // ハードウェア情報
            // 設定情報の履歴期間を更新
            int hwHistoryHour = (int)(this.UpDownHWHistoryDay.Value * 24 + this.UpDownHWHistoryHour.Value);
            // A changed history period raises only the hardware flag.
            if (hwHistoryHour != Property.HWHistoryHour)
            {
                this.IsChangedHardware = true;
            }
            Property.HWHistoryHour = hwHistoryHour;

            // パフォーマンス
            // 設定情報のサンプリング方式の更新
            bool perfSamplingUser = !this.checkBoxPerformanceSamplingAuto.Checked;
            // Same manual-versus-automatic comparison as for the summary, raising the performance
            // flag.
            if (perfSamplingUser != Property.PerfSamplingUser)
            {
                this.IsChangedPerformance = true;
            }
            Property.PerfSamplingUser = perfSamplingUser;

            // 手動の場合、サンプリング間隔を更新する（自動の場合は0とする）
            int perfSamplingSec = 0;
            if (this.checkBoxPerformanceSamplingAuto.Checked != true)
            {
                // As for the summary, a manual interval is converted to seconds and compared,
                // while automatic mode stores 0.
                perfSamplingSec = this.SettingToIntervalSec(this.UpDownPerformanceSamplingUser, this.comboBoxPerformanceSamplingUser);
                if (perfSamplingSec != Property.PerfSamplingSec)
                {
                    this.IsChangedPerformance = true;
                }
            }
            Property.PerfSamplingSec = perfSamplingSec;

            // 設定情報に選択したチャート数を更新
            Property.PerfChartKind = this.comboBoxPerformanceChartCount.SelectedIndex;

            // 設定情報のパフォーマンス出力期間の更新
            int perfScaleHour = (int)(this.UpDownPerformanceScaleDay.Value * 24 + this.UpDownPerformanceScaleHour.Value);
            // The chart layout written just above takes no part in this flag; only the sampling
            // settings and this period raise IsChangedPerformance.
            if (perfScaleHour != Property.PerfScaleHour)
            {
                this.IsChangedPerformance = true;
            }
            Property.PerfScaleHour = perfScaleHour;
        }

        /// <summary>
        /// 設定値から[秒指定]に変換
        /// </summary>
        /// <param name="updown">設定</param>
        /// <param name="unitcombo">単位</param>
        /// <returns>秒数</returns>
        private int SettingToIntervalSec(NumericUpDown updown, ComboBox unitcombo)
        {
            // The decimal is truncated to int; indices 0, 1 and 2 follow the seconds, minutes and
            // hours order of the combo items, e.g. 5 with index 1 gives 300.
            int interval = (int)updown.Value;      // 設定値
            switch (unitcombo.SelectedIndex)
            {
                case TIME_UNIT_MINUTE:
                    interval *= 60;
                    break;
                case TIME_UNIT_HOUR:
                    interval *= (60 * 60);
                    break;
                case TIME_UNIT_SECOND:
                    //数値を求める際、単位が秒であれば何もしない
                    break;
                // With no selection (index -1) or any other index the interval is 0.
                default:
                    interval = 0;
                    break;
            }

            return interval;
        }

        /// <summary>
        /// 更新間隔の設定値から[秒指定]に変換
        /// </summary>
        /// <returns>秒数</returns>
        private int SettingToIntervalSec_Renew()
        {
            // The renew combo lists only minutes and hours, so here index 0 means minutes and 1
            // hours, e.g. 3 hours gives 10,800.
            int interval = (int)this.UpDownRenewUser.Value;  // 設定値
            switch (this.comboBoxRenewUser.SelectedIndex)
            {
                case TIME_UNIT_RENEW_MINUTE:
                    interval *= 60;
                    break;
                case TIME_UNIT_RENEW_HOUR:
                    interval *= (60 * 60);
                    break;
                // No selection yields 0; the overflow check in the OK handler then passes.
                default:
                    interval = 0;
                    break;
            }

            return interval;
        }


        /// <summary>
        /// [秒指定]から設定値に変換
        /// </summary>
        /// <param name="IntervalSec">秒数</param>
        /// <param name="updown">設定値</param>
        /// <param name="unitcombo">単位</param>
        /// <returns>結果(true:成功 false:失敗)</returns>
        private bool IntervalSecToSetting(int IntervalSec, NumericUpDown updown, ComboBox unitcombo)
        {
            //1時間単位の場合、時単位にして表示
            if ((IntervalSec >= 3600) && ((IntervalSec % 3600) == 0))
            {
                // The largest unit that divides the seconds evenly wins: 7200 gives 2 hours, 120
                // gives 2 minutes, 3660 gives 61 minutes and 90 stays 90 seconds.
                unitcombo.SelectedIndex = TIME_UNIT_HOUR;
                updown.Value = (IntervalSec / 3600);
            }
            //1分単位の場合、分単位にして表示
            else if ((IntervalSec >= 60) && ((IntervalSec % 60) == 0))
            {
                unitcombo.SelectedIndex = TIME_UNIT_MINUTE;
                updown.Value = (IntervalSec / 60);
            }
            //上記以外の場合、秒単位で表示
            else
            {
                unitcombo.SelectedIndex = TIME_UNIT_SECOND;
                // The resulting number must fall within the control's 1 to 1000 range in the
                // chosen unit, since NumericUpDown rejects a Value outside Minimum and Maximum
                // with an exception; 1001 seconds, for instance, would not fit.
                updown.Value = IntervalSec;
            }

            return true;
        }

        /// <summary>
        /// 更新間隔の[秒指定]から設定値に変換
        /// </summary>
        /// <param name="IntervalSec">秒数</param>
        /// <returns>結果(true:成功 false:失敗)</returns>
        private bool IntervalSecToSetting_Renew(int IntervalSec)
        {
            //1時間単位の場合、時単位にして表示
            if ((IntervalSec >= 3600) && ((IntervalSec % 3600) == 0))
            {
                // Same largest-unit choice as IntervalSecToSetting, but only between hours and
                // minutes.
                this.comboBoxRenewUser.SelectedIndex = TIME_UNIT_RENEW_HOUR;
                this.UpDownRenewUser.Value = (IntervalSec / 3600);
            }
            //1分単位の場合、分単位にして表示
            else if ((IntervalSec >= 60) && ((IntervalSec % 60) == 0))
            {
                this.comboBoxRenewUser.SelectedIndex = TIME_UNIT_RENEW_MINUTE;
                this.UpDownRenewUser.Value = (IntervalSec / 60);
            }
            //上記以外の場合、分単位の最小値を表示
            else
            {
                // Anything under 60 seconds or not a whole number of minutes, e.g. 90, is shown as
                // the minimum of 1 minute.
                this.comboBoxRenewUser.SelectedIndex = TIME_UNIT_RENEW_MINUTE;
                this.UpDownRenewUser.Value = this.UpDownRenewUser.Minimum;
            }

            return true;
        }

        /// <summary>
        /// サンプリング間隔が概算取得個数を満たしているかチェックする
        /// </summary>
        /// <param name="scaleSec">表示期間（秒）</param>
        /// <param name="samplingSec">サンプリング間隔（秒）</param>
        /// <param name="maxInterval">少なくとも満たす必要がある間隔</param>
        /// <returns>結果(true:問題ない false:問題あり)</returns>
        private bool CheckInterval(int scaleSec, int samplingSec, out string maxInterval)
        {
            // 概算取得個数を満たしているかチェックする
            int minRequirement = 0;
            // Utils.CheckSamplingInterval receives the period, the interval and
            // Property.ViewerChartPointCountMax; when it reports false, minRequirement is turned
            // into the text for the error message.
            if (Utils.CheckSamplingInterval(scaleSec, samplingSec, Property.ViewerChartPointCountMax, out minRequirement) != true)
            {
                // 不足の場合、何分または何秒以上に増やす必要があるかを計算させる
                if (60 * 60 <= minRequirement)
                {
                    // Rounded up to whole hours: 5000 is 1 with remainder 1400, so the text reads
                    // 2 hours.
                    int buf = minRequirement / (60 * 60);
                    buf = ((minRequirement % (60 * 60)) == 0) ? buf : buf + 1;
                    maxInterval = string.Format("{0}時", buf);
                }
                else if (60 <= minRequirement)
                {
                    // Rounded up to whole minutes: 150 is 2 with remainder 30, so the text reads 3
                    // minutes.
                    int buf = minRequirement / (60);
                    buf = ((minRequirement % (60)) == 0) ? buf : buf + 1;
                    maxInterval = string.Format("{0}分", buf);
                }
                else
                {
                    // In the seconds case one is added whatever the value, so 30 gives 31 seconds.
                    maxInterval = string.Format("{0}秒", minRequirement + 1);
                }
                return false;
            }
            // The out parameter needs a value on every path; on success it is empty.
            maxInterval = "";
            return true;
        }

        /// <summary>
        /// サマリのサンプリング間隔を設定する
        /// </summary>
        private void SetAutoSamplingIntervalSummary()
        {
            if (this.checkBoxSummarySamplingAuto.Checked == true)
            {
                // The period in whole hours goes into the hours slot of TimeSpan, which accepts
                // more than 23, e.g. 26 hours is 1 day 2 hours.
                int scaleHour = (int)(this.UpDownSummaryScaleDay.Value * 24 + this.UpDownSummaryScaleHour.Value);
                int sec = Utils.CalculateSamplingInterval(new TimeSpan(0, scaleHour, 0, 0), Property.CHART_POINTMAX_SUMMARY);
                // The computed seconds are shown through IntervalSecToSetting, so they must fit
                // the control's range in the unit it picks.
                this.IntervalSecToSetting(sec, this.UpDownSummarySamplingUser, this.comboBoxSummarySamplingUser);
            }
        }

        /// <summary>
        /// パフォーマンスのサンプリング間隔を設定する
        /// </summary>
        private void SetAutoSamplingIntervalPerformance()
        {
            if (this.checkBoxPerformanceSamplingAuto.Checked == true)
            {
                int scaleHour = (int)(this.UpDownPerformanceScaleDay.Value * 24 + this.UpDownPerformanceScaleHour.Value);
                // Same calculation as for the summary, using the performance point limit.
                int sec = Utils.CalculateSamplingInterval(new TimeSpan(0, scaleHour, 0, 0), Property.CHART_POINTMAX_PERFORMANCE);
                this.IntervalSecToSetting(sec, this.UpDownPerformanceSamplingUser, this.comboBoxPerformanceSamplingUser);
            }
        }
    }
}
