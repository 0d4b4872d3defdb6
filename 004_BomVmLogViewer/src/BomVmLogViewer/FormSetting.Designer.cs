namespace BomVmLogViewer
{
    partial class FormSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxPerformanceChartCount = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.UpDownPerformanceScaleHour = new System.Windows.Forms.NumericUpDown();
            this.UpDownPerformanceScaleDay = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPerformanceSamplingUser = new System.Windows.Forms.GroupBox();
            this.checkBoxPerformanceSamplingAuto = new System.Windows.Forms.CheckBox();
            this.UpDownPerformanceSamplingUser = new System.Windows.Forms.NumericUpDown();
            this.comboBoxPerformanceSamplingUser = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.UpDownRenewUser = new System.Windows.Forms.NumericUpDown();
            this.comboBoxRenewUser = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxAxisYVisible = new System.Windows.Forms.CheckBox();
            this.checkBoxFixedAxisY = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.UpDownSummaryScaleHour = new System.Windows.Forms.NumericUpDown();
            this.UpDownSummaryScaleDay = new System.Windows.Forms.NumericUpDown();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxSummarySamplingAuto = new System.Windows.Forms.CheckBox();
            this.UpDownSummarySamplingUser = new System.Windows.Forms.NumericUpDown();
            this.comboBoxSummarySamplingUser = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.UpDownHWHistoryHour = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.UpDownHWHistoryDay = new System.Windows.Forms.NumericUpDown();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownPerformanceScaleHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownPerformanceScaleDay)).BeginInit();
            this.groupBoxPerformanceSamplingUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownPerformanceSamplingUser)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRenewUser)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownSummaryScaleHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownSummaryScaleDay)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownSummarySamplingUser)).BeginInit();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHWHistoryHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHWHistoryDay)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxPerformanceChartCount
            // 
            this.comboBoxPerformanceChartCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPerformanceChartCount.FormattingEnabled = true;
            this.comboBoxPerformanceChartCount.Items.AddRange(new object[] {
            "全画面",
            "分割（左右）",
            "分割（上下）",
            "4分割"});
            this.comboBoxPerformanceChartCount.Location = new System.Drawing.Point(66, 74);
            this.comboBoxPerformanceChartCount.Name = "comboBoxPerformanceChartCount";
            this.comboBoxPerformanceChartCount.Size = new System.Drawing.Size(89, 20);
            this.comboBoxPerformanceChartCount.TabIndex = 3;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBoxPerformanceSamplingUser);
            this.groupBox2.Controls.Add(this.comboBoxPerformanceChartCount);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(2, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 105);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "パフォーマンス";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.UpDownPerformanceScaleHour);
            this.groupBox4.Controls.Add(this.UpDownPerformanceScaleDay);
            this.groupBox4.Location = new System.Drawing.Point(230, 18);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(160, 49);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "表示期間";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(115, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 3;
            this.label9.Text = "時間";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(51, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 1;
            this.label10.Text = "日";
            // 
            // UpDownPerformanceScaleHour
            // 
            this.UpDownPerformanceScaleHour.Location = new System.Drawing.Point(69, 18);
            this.UpDownPerformanceScaleHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.UpDownPerformanceScaleHour.Name = "UpDownPerformanceScaleHour";
            this.UpDownPerformanceScaleHour.Size = new System.Drawing.Size(43, 19);
            this.UpDownPerformanceScaleHour.TabIndex = 2;
            this.UpDownPerformanceScaleHour.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownPerformanceScaleHour.ValueChanged += new System.EventHandler(this.UpDownPerformanceScaleHour_ValueChanged);
            // 
            // UpDownPerformanceScaleDay
            // 
            this.UpDownPerformanceScaleDay.Location = new System.Drawing.Point(6, 18);
            this.UpDownPerformanceScaleDay.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.UpDownPerformanceScaleDay.Name = "UpDownPerformanceScaleDay";
            this.UpDownPerformanceScaleDay.Size = new System.Drawing.Size(43, 19);
            this.UpDownPerformanceScaleDay.TabIndex = 0;
            this.UpDownPerformanceScaleDay.ValueChanged += new System.EventHandler(this.UpDownPerformanceScaleDay_ValueChanged);
            // 
            // groupBoxPerformanceSamplingUser
            // 
            this.groupBoxPerformanceSamplingUser.Controls.Add(this.checkBoxPerformanceSamplingAuto);
            this.groupBoxPerformanceSamplingUser.Controls.Add(this.UpDownPerformanceSamplingUser);
            this.groupBoxPerformanceSamplingUser.Controls.Add(this.comboBoxPerformanceSamplingUser);
            this.groupBoxPerformanceSamplingUser.Location = new System.Drawing.Point(8, 18);
            this.groupBoxPerformanceSamplingUser.Name = "groupBoxPerformanceSamplingUser";
            this.groupBoxPerformanceSamplingUser.Size = new System.Drawing.Size(216, 49);
            this.groupBoxPerformanceSamplingUser.TabIndex = 0;
            this.groupBoxPerformanceSamplingUser.TabStop = false;
            this.groupBoxPerformanceSamplingUser.Text = "サンプリング間隔";
            // 
            // checkBoxPerformanceSamplingAuto
            // 
            this.checkBoxPerformanceSamplingAuto.AutoSize = true;
            this.checkBoxPerformanceSamplingAuto.Location = new System.Drawing.Point(6, 20);
            this.checkBoxPerformanceSamplingAuto.Name = "checkBoxPerformanceSamplingAuto";
            this.checkBoxPerformanceSamplingAuto.Size = new System.Drawing.Size(46, 15);
            this.checkBoxPerformanceSamplingAuto.TabIndex = 0;
            this.checkBoxPerformanceSamplingAuto.Text = "自動";
            this.checkBoxPerformanceSamplingAuto.UseVisualStyleBackColor = true;
            this.checkBoxPerformanceSamplingAuto.CheckedChanged += new System.EventHandler(this.checkBoxPerformanceSamplingAuto_CheckedChanged);
            // 
            // UpDownPerformanceSamplingUser
            // 
            this.UpDownPerformanceSamplingUser.Location = new System.Drawing.Point(69, 18);
            this.UpDownPerformanceSamplingUser.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.UpDownPerformanceSamplingUser.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownPerformanceSamplingUser.Name = "UpDownPerformanceSamplingUser";
            this.UpDownPerformanceSamplingUser.Size = new System.Drawing.Size(65, 19);
            this.UpDownPerformanceSamplingUser.TabIndex = 1;
            this.UpDownPerformanceSamplingUser.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // comboBoxPerformanceSamplingUser
            // 
            this.comboBoxPerformanceSamplingUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPerformanceSamplingUser.FormattingEnabled = true;
            this.comboBoxPerformanceSamplingUser.Items.AddRange(new object[] {
            "秒",
            "分",
            "時"});
            this.comboBoxPerformanceSamplingUser.Location = new System.Drawing.Point(140, 18);
            this.comboBoxPerformanceSamplingUser.Name = "comboBoxPerformanceSamplingUser";
            this.comboBoxPerformanceSamplingUser.Size = new System.Drawing.Size(67, 20);
            this.comboBoxPerformanceSamplingUser.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "チャート数";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(246, 352);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.UpDownRenewUser);
            this.groupBox3.Controls.Add(this.comboBoxRenewUser);
            this.groupBox3.Location = new System.Drawing.Point(2, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(400, 54);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "全般";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "更新周期";
            // 
            // UpDownRenewUser
            // 
            this.UpDownRenewUser.Location = new System.Drawing.Point(77, 21);
            this.UpDownRenewUser.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.UpDownRenewUser.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownRenewUser.Name = "UpDownRenewUser";
            this.UpDownRenewUser.Size = new System.Drawing.Size(65, 19);
            this.UpDownRenewUser.TabIndex = 1;
            this.UpDownRenewUser.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // comboBoxRenewUser
            // 
            this.comboBoxRenewUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRenewUser.FormattingEnabled = true;
            this.comboBoxRenewUser.Items.AddRange(new object[] {
            "分",
            "時"});
            this.comboBoxRenewUser.Location = new System.Drawing.Point(148, 21);
            this.comboBoxRenewUser.Name = "comboBoxRenewUser";
            this.comboBoxRenewUser.Size = new System.Drawing.Size(67, 20);
            this.comboBoxRenewUser.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxAxisYVisible);
            this.groupBox1.Controls.Add(this.checkBoxFixedAxisY);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Location = new System.Drawing.Point(2, 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 99);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "サマリー";
            // 
            // checkBoxAxisYVisible
            // 
            this.checkBoxAxisYVisible.AutoSize = true;
            this.checkBoxAxisYVisible.Location = new System.Drawing.Point(195, 73);
            this.checkBoxAxisYVisible.Name = "checkBoxAxisYVisible";
            this.checkBoxAxisYVisible.Size = new System.Drawing.Size(119, 15);
            this.checkBoxAxisYVisible.TabIndex = 3;
            this.checkBoxAxisYVisible.Text = "Y軸の目盛を表示する";
            this.checkBoxAxisYVisible.UseVisualStyleBackColor = true;
            // 
            // checkBoxFixedAxisY
            // 
            this.checkBoxFixedAxisY.AutoSize = true;
            this.checkBoxFixedAxisY.Location = new System.Drawing.Point(10, 73);
            this.checkBoxFixedAxisY.Name = "checkBoxFixedAxisY";
            this.checkBoxFixedAxisY.Size = new System.Drawing.Size(130, 15);
            this.checkBoxFixedAxisY.TabIndex = 2;
            this.checkBoxFixedAxisY.Text = "Y軸の最大値を固定する";
            this.checkBoxFixedAxisY.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label2);
            this.groupBox6.Controls.Add(this.label1);
            this.groupBox6.Controls.Add(this.UpDownSummaryScaleHour);
            this.groupBox6.Controls.Add(this.UpDownSummaryScaleDay);
            this.groupBox6.Location = new System.Drawing.Point(230, 18);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(160, 49);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "表示期間";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(115, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "時間";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "日";
            // 
            // UpDownSummaryScaleHour
            // 
            this.UpDownSummaryScaleHour.Location = new System.Drawing.Point(69, 18);
            this.UpDownSummaryScaleHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.UpDownSummaryScaleHour.Name = "UpDownSummaryScaleHour";
            this.UpDownSummaryScaleHour.Size = new System.Drawing.Size(43, 19);
            this.UpDownSummaryScaleHour.TabIndex = 2;
            this.UpDownSummaryScaleHour.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownSummaryScaleHour.ValueChanged += new System.EventHandler(this.UpDownSummaryScaleHour_ValueChanged);
            // 
            // UpDownSummaryScaleDay
            // 
            this.UpDownSummaryScaleDay.Location = new System.Drawing.Point(6, 18);
            this.UpDownSummaryScaleDay.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.UpDownSummaryScaleDay.Name = "UpDownSummaryScaleDay";
            this.UpDownSummaryScaleDay.Size = new System.Drawing.Size(43, 19);
            this.UpDownSummaryScaleDay.TabIndex = 0;
            this.UpDownSummaryScaleDay.ValueChanged += new System.EventHandler(this.UpDownSummaryScaleDay_ValueChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.checkBoxSummarySamplingAuto);
            this.groupBox5.Controls.Add(this.UpDownSummarySamplingUser);
            this.groupBox5.Controls.Add(this.comboBoxSummarySamplingUser);
            this.groupBox5.Location = new System.Drawing.Point(8, 18);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(216, 49);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "サンプリング間隔";
            // 
            // checkBoxSummarySamplingAuto
            // 
            this.checkBoxSummarySamplingAuto.AutoSize = true;
            this.checkBoxSummarySamplingAuto.Location = new System.Drawing.Point(6, 20);
            this.checkBoxSummarySamplingAuto.Name = "checkBoxSummarySamplingAuto";
            this.checkBoxSummarySamplingAuto.Size = new System.Drawing.Size(46, 15);
            this.checkBoxSummarySamplingAuto.TabIndex = 0;
            this.checkBoxSummarySamplingAuto.Text = "自動";
            this.checkBoxSummarySamplingAuto.UseVisualStyleBackColor = true;
            this.checkBoxSummarySamplingAuto.CheckedChanged += new System.EventHandler(this.checkBoxSummarySamplingAuto_CheckedChanged);
            // 
            // UpDownSummarySamplingUser
            // 
            this.UpDownSummarySamplingUser.Location = new System.Drawing.Point(69, 18);
            this.UpDownSummarySamplingUser.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.UpDownSummarySamplingUser.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownSummarySamplingUser.Name = "UpDownSummarySamplingUser";
            this.UpDownSummarySamplingUser.Size = new System.Drawing.Size(65, 19);
            this.UpDownSummarySamplingUser.TabIndex = 1;
            this.UpDownSummarySamplingUser.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // comboBoxSummarySamplingUser
            // 
            this.comboBoxSummarySamplingUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSummarySamplingUser.FormattingEnabled = true;
            this.comboBoxSummarySamplingUser.Items.AddRange(new object[] {
            "秒",
            "分",
            "時"});
            this.comboBoxSummarySamplingUser.Location = new System.Drawing.Point(140, 18);
            this.comboBoxSummarySamplingUser.Name = "comboBoxSummarySamplingUser";
            this.comboBoxSummarySamplingUser.Size = new System.Drawing.Size(67, 20);
            this.comboBoxSummarySamplingUser.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(327, 352);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Controls.Add(this.label8);
            this.groupBox7.Controls.Add(this.UpDownHWHistoryHour);
            this.groupBox7.Controls.Add(this.label5);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.UpDownHWHistoryDay);
            this.groupBox7.Location = new System.Drawing.Point(2, 279);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(400, 67);
            this.groupBox7.TabIndex = 3;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "ハードウェア健全性";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.Location = new System.Drawing.Point(12, 46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(282, 11);
            this.label7.TabIndex = 5;
            this.label7.Text = "※設定を反映するためにはアプリケーションの再起動が必要です。";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(209, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "時間";
            // 
            // UpDownHWHistoryHour
            // 
            this.UpDownHWHistoryHour.Location = new System.Drawing.Point(163, 18);
            this.UpDownHWHistoryHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.UpDownHWHistoryHour.Name = "UpDownHWHistoryHour";
            this.UpDownHWHistoryHour.Size = new System.Drawing.Size(43, 19);
            this.UpDownHWHistoryHour.TabIndex = 3;
            this.UpDownHWHistoryHour.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "履歴期間";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(144, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "日";
            // 
            // UpDownHWHistoryDay
            // 
            this.UpDownHWHistoryDay.Location = new System.Drawing.Point(99, 18);
            this.UpDownHWHistoryDay.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.UpDownHWHistoryDay.Name = "UpDownHWHistoryDay";
            this.UpDownHWHistoryDay.Size = new System.Drawing.Size(43, 19);
            this.UpDownHWHistoryDay.TabIndex = 1;
            // 
            // FormSetting
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(404, 379);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSetting_FormClosing);
            this.Load += new System.EventHandler(this.FormSetting_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownPerformanceScaleHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownPerformanceScaleDay)).EndInit();
            this.groupBoxPerformanceSamplingUser.ResumeLayout(false);
            this.groupBoxPerformanceSamplingUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownPerformanceSamplingUser)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRenewUser)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownSummaryScaleHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownSummaryScaleDay)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownSummarySamplingUser)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHWHistoryHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHWHistoryDay)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxPerformanceChartCount;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxPerformanceSamplingUser;
        private System.Windows.Forms.NumericUpDown UpDownPerformanceSamplingUser;
        private System.Windows.Forms.ComboBox comboBoxPerformanceSamplingUser;
        private System.Windows.Forms.CheckBox checkBoxPerformanceSamplingAuto;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox checkBoxSummarySamplingAuto;
        private System.Windows.Forms.NumericUpDown UpDownSummarySamplingUser;
        private System.Windows.Forms.ComboBox comboBoxSummarySamplingUser;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown UpDownSummaryScaleHour;
        private System.Windows.Forms.NumericUpDown UpDownSummaryScaleDay;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown UpDownRenewUser;
        private System.Windows.Forms.ComboBox comboBoxRenewUser;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown UpDownHWHistoryDay;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown UpDownHWHistoryHour;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown UpDownPerformanceScaleHour;
        private System.Windows.Forms.NumericUpDown UpDownPerformanceScaleDay;
        private System.Windows.Forms.CheckBox checkBoxFixedAxisY;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxAxisYVisible;
    }
}
