namespace BomVmLogViewer
{
    partial class CsvOutPanelSetting
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonFolderSelect = new System.Windows.Forms.Button();
            this.textBoxOutputFolder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePickerPeriodEnd = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerPeriodBegin = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.labelIntervalUnits = new System.Windows.Forms.Label();
            this.comboBoxSampling = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonFolderSelect
            // 
            this.buttonFolderSelect.Location = new System.Drawing.Point(539, 28);
            this.buttonFolderSelect.Name = "buttonFolderSelect";
            this.buttonFolderSelect.Size = new System.Drawing.Size(60, 23);
            this.buttonFolderSelect.TabIndex = 7;
            this.buttonFolderSelect.Text = "参照(&R)";
            this.buttonFolderSelect.UseVisualStyleBackColor = true;
            this.buttonFolderSelect.Click += new System.EventHandler(this.buttonFolderSelect_Click);
            // 
            // textBoxOutputFolder
            // 
            this.textBoxOutputFolder.Location = new System.Drawing.Point(93, 31);
            this.textBoxOutputFolder.Name = "textBoxOutputFolder";
            this.textBoxOutputFolder.Size = new System.Drawing.Size(440, 19);
            this.textBoxOutputFolder.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "出力フォルダー";
            // 
            // dateTimePickerPeriodEnd
            // 
            this.dateTimePickerPeriodEnd.CustomFormat = "yyyy年M月d日 HH:mm:ss";
            this.dateTimePickerPeriodEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerPeriodEnd.Location = new System.Drawing.Point(294, 4);
            this.dateTimePickerPeriodEnd.Name = "dateTimePickerPeriodEnd";
            this.dateTimePickerPeriodEnd.Size = new System.Drawing.Size(170, 19);
            this.dateTimePickerPeriodEnd.TabIndex = 3;
            this.dateTimePickerPeriodEnd.ValueChanged += new System.EventHandler(this.dateTimePickerPeriodEnd_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(270, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "～";
            // 
            // dateTimePickerPeriodBegin
            // 
            this.dateTimePickerPeriodBegin.CustomFormat = "yyyy年M月d日 HH:mm:ss";
            this.dateTimePickerPeriodBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerPeriodBegin.Location = new System.Drawing.Point(93, 4);
            this.dateTimePickerPeriodBegin.Name = "dateTimePickerPeriodBegin";
            this.dateTimePickerPeriodBegin.Size = new System.Drawing.Size(170, 19);
            this.dateTimePickerPeriodBegin.TabIndex = 1;
            this.dateTimePickerPeriodBegin.ValueChanged += new System.EventHandler(this.dateTimePickerPeriodBegin_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "出力期間";
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // labelIntervalUnits
            // 
            this.labelIntervalUnits.AutoSize = true;
            this.labelIntervalUnits.Location = new System.Drawing.Point(220, 58);
            this.labelIntervalUnits.Name = "labelIntervalUnits";
            this.labelIntervalUnits.Size = new System.Drawing.Size(17, 12);
            this.labelIntervalUnits.TabIndex = 9;
            this.labelIntervalUnits.Text = "分";
            // 
            // comboBoxSampling
            // 
            this.comboBoxSampling.FormattingEnabled = true;
            this.comboBoxSampling.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.comboBoxSampling.Items.AddRange(new object[] {
            "(実値)",
            "(自動)",
            "1",
            "60",
            "1440"});
            this.comboBoxSampling.Location = new System.Drawing.Point(93, 55);
            this.comboBoxSampling.MaxLength = 8;
            this.comboBoxSampling.Name = "comboBoxSampling";
            this.comboBoxSampling.Size = new System.Drawing.Size(121, 20);
            this.comboBoxSampling.TabIndex = 8;
            this.comboBoxSampling.TextChanged += new System.EventHandler(this.comboBoxSampling_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "サンプリング間隔";
            // 
            // CsvOutPanelSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelIntervalUnits);
            this.Controls.Add(this.comboBoxSampling);
            this.Controls.Add(this.dateTimePickerPeriodEnd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerPeriodBegin);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonFolderSelect);
            this.Controls.Add(this.textBoxOutputFolder);
            this.Controls.Add(this.label3);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "CsvOutPanelSetting";
            this.Size = new System.Drawing.Size(634, 250);
            this.Load += new System.EventHandler(this.CsvOutPanelSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonFolderSelect;
        private System.Windows.Forms.TextBox textBoxOutputFolder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dateTimePickerPeriodEnd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerPeriodBegin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label labelIntervalUnits;
        private System.Windows.Forms.ComboBox comboBoxSampling;
        private System.Windows.Forms.Label label4;
    }
}
