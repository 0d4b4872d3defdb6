/*
 * Settings panel for CSV output: export period, output folder and sampling interval. The
 * constructor only stores the requested period, and the Load handler applies it to the pickers and
 * fills the folder and interval from the saved Property values. The two pickers' ValueChanged
 * handlers keep each date at or after the 1970-01-01 bound and keep begin no later than end by
 * moving the other picker. Setters marshal to the UI thread through DoNecessaryInvoke, and
 * CheckSamplingInterval validates the interval text apart from the SamplingInterval getter.
 */
using System;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    public partial class CsvOutPanelSetting : UserControl
    {
        /// <summary>出力開始日設定</summary>
        public DateTime PeriodBegin
        {
            get { return dateTimePickerPeriodBegin.Value; }
            set { DoNecessaryInvoke(new MethodInvoker(delegate () { dateTimePickerPeriodBegin.Value = value; })); }
        }

        /// <summary>出力終了日設定</summary>
        public DateTime PeriodEnd
        {
            get { return dateTimePickerPeriodEnd.Value; }
            // Values later than the picker's MaxDate are clamped to it, because DateTimePicker
            // rejects a Value outside MinDate..MaxDate.
            set { DoNecessaryInvoke(new MethodInvoker(delegate () { dateTimePickerPeriodEnd.Value = value > dateTimePickerPeriodEnd.MaxDate ? dateTimePickerPeriodEnd.MaxDate : value; })); }
        }

        /// <summary>出力先フォルダー設定</summary>
        public string OutputFolder
        {
            get { return textBoxOutputFolder.Text; }
            set { DoNecessaryInvoke(new MethodInvoker(delegate () { textBoxOutputFolder.Text = value; })); }
        }
         
        /// <summary>サンプリング間隔設定</summary>
        /// <remarks>
        /// 未設定時は-1を返す。
        /// 自動設定時は0を返す。
        /// その他は有効値(1以上)を返す。
        /// </remarks>
        public int SamplingInterval
        {
            get { 
                // Maps the combo text to a number. "(実値)" leaves -1, text that parses as an int
                // returns that number unchanged with range left to CheckSamplingInterval, and
                // anything else, "(自動)" included, becomes 0. For example, "60" gives 60 and "abc"
                // gives 0.
                int value = -1; 
                DoNecessaryInvoke(new MethodInvoker(delegate () {
                    if (comboBoxSampling.Text != "(実値)" && !int.TryParse(comboBoxSampling.Text, out value))
                    {
                        value = 0;
                    }
                })); 
                return value;
            }
            set
            {
                DoNecessaryInvoke(new MethodInvoker(delegate () 
                {
                    // Reverse of the getter: 0 shows "(自動)", a positive value shows its digits and
                    // a negative value shows "(実値)", so -1 round-trips back to -1.
                    if (value == 0) { comboBoxSampling.Text = "(自動)"; }
                    else if (0 < value) { comboBoxSampling.Text = Convert.ToString(value); }
                    else { comboBoxSampling.Text = "(実値)"; }
                }));
            }
        }

        /// <summary>
        /// Kept only until the Load handler copies them into the pickers.
        /// </summary>
        DateTime _BeginTime;
        DateTime _EndTime;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="beginDateTime"></param>
        /// <param name="endDateTime"></param>
        public CsvOutPanelSetting( DateTime beginDateTime, DateTime endDateTime )
        {
            InitializeComponent();
            _BeginTime = beginDateTime;
            _EndTime = endDateTime;
        }

        /// <summary>
        /// プログレスコールバックへの、呼び出し元スレッドからの呼び出しに呼び出されるメソッド
        /// メインスレッドからの呼び出しの場合は、invokeは呼ばないように制御
        /// </summary>
        /// <param name="progressCallback">プログレスコールバックに対するデリゲート</param>
        private void DoNecessaryInvoke( MethodInvoker progressCallback )
        {
            if ( this.InvokeRequired )
            {
                this.Invoke( progressCallback );
            }
            else
            {
                progressCallback();
            }
        }

        /// <summary>サンプリング間隔確認</summary>
        /// <returns>OK:true, NG:false</returns>
        public bool CheckSamplingInterval()
        {
            // The two keyword entries always pass. Any other text must parse as an int from 1 to
            // 500000 inclusive, so "1440" passes while "0", "500001" and an empty box fail.
            if ( "(自動)" != comboBoxSampling.Text && "(実値)" != comboBoxSampling.Text )
            {
                int value;
                if ( !int.TryParse( comboBoxSampling.Text, out value ) ) { return false; }
                if ( value <= 0 || value > 500000 ) { return false; }
            }
            return true;
        }

        /// <summary>読み込み時</summary>
        /// <param name="sender">(いらない)</param>
        /// <param name="e">(いらない)</param>
        private void CsvOutPanelSetting_Load( object sender, EventArgs e )
        {
            // Begin is set before End. If the stored end is earlier than the stored begin, setting
            // End fires its handler, which pulls Begin down, so begin 10:00 and end 09:00 leave
            // both pickers at 09:00.
            PeriodBegin = _BeginTime; 
            PeriodEnd = _EndTime;
            // An empty saved path falls back to the user's Personal (Documents) folder.
            if ( "" == Property.CSVOutPath )
            {
                textBoxOutputFolder.Text = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
            }
            else
            {
                textBoxOutputFolder.Text = Property.CSVOutPath;
            }

            // Goes through the SamplingInterval setter, so the saved value appears as a keyword or
            // as digits, and TextChanged updates the units label.
            SamplingInterval = Property.CSVOutSamplingMin;
        }

        /// <summary>参照ボタン押下時</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFolderSelect_Click( object sender, EventArgs e )
        {
            // Seeds the dialog with the current text, and the text box changes only when the user
            // confirms with OK.
            folderBrowserDialog.SelectedPath = textBoxOutputFolder.Text;
            if ( DialogResult.OK == folderBrowserDialog.ShowDialog() )
            {
                textBoxOutputFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void comboBoxSampling_TextChanged( object sender, EventArgs e )
        {
            // The minutes label is hidden only for the two keyword entries; any other text shows
            // it, even text that is not a number.
            if (comboBoxSampling.Text == "(自動)" || comboBoxSampling.Text == "(実値)")
            {
                labelIntervalUnits.Visible = false;
            }
            else
            {
                labelIntervalUnits.Visible = true;
            }
        }

        private void dateTimePickerPeriodBegin_ValueChanged( object sender, EventArgs e )
        {
            // new DateTime(1970, 1, 1) has Unspecified kind, which ToLocalTime treats as UTC, so
            // the lower bound is the Unix epoch in local time. The assignment re-raises this
            // handler, which then finds the bound met.
            if ( dateTimePickerPeriodBegin.Value < new DateTime( 1970, 1, 1 ).ToLocalTime() )
            {
                dateTimePickerPeriodBegin.Value = new DateTime( 1970, 1, 1 ).ToLocalTime();
            }
            // Moving begin past end drags end along with it. That assignment fires the end
            // handler, which finds the two equal and stops.
            if ( dateTimePickerPeriodBegin.Value > dateTimePickerPeriodEnd.Value )
            {
                dateTimePickerPeriodEnd.Value = dateTimePickerPeriodBegin.Value;
            }
        }

        private void dateTimePickerPeriodEnd_ValueChanged( object sender, EventArgs e )
        {
            if ( dateTimePickerPeriodEnd.Value < new DateTime( 1970, 1, 1 ).ToLocalTime() )
            {
                dateTimePickerPeriodEnd.Value = new DateTime( 1970, 1, 1 ).ToLocalTime();
            }
            // Mirror of the begin handler: moving end before begin pulls begin down to match.
            if ( dateTimePickerPeriodBegin.Value > dateTimePickerPeriodEnd.Value )
            {
                dateTimePickerPeriodBegin.Value = dateTimePickerPeriodEnd.Value;
            }
        }
    }
}
