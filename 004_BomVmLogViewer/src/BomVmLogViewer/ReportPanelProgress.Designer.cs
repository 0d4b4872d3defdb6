namespace BomVmLogViewer
{
    partial class ReportPanelProgress
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public string Label
        {
            get
            {
                string value = "";
                DoNecessaryInvoke(() =>
                {
                    value = labelProgress.Text;
                });
                return value;
            }
            set
            {
                DoNecessaryInvoke(() =>
                {
                    labelProgress.Text = value;
                });
            }
        }

        public int ProgressMax
        {
            get
            {
                int value = 0;
                DoNecessaryInvoke(() =>
                {
                    value = progressBar.Maximum;
                });
                return value;
            }
            set
            {
                DoNecessaryInvoke(() =>
                {
                    progressBar.Maximum = value;
                });
            }
        }

        public int ProgressCurrent
        {
            get
            {
                int value = 0;
                DoNecessaryInvoke(() =>
                {
                    value = progressBar.Value;
                });
                return value;
            }
            set
            {
                DoNecessaryInvoke(() =>
                {
                    progressBar.Value = value;
                });
            }
        }

        public string Log
        {
            get
            {
                string value = "";
                DoNecessaryInvoke(() =>
                {
                    value = richTextBoxProgress.Text;
                });
                return value;
            }
            set
            {
                DoNecessaryInvoke(() =>
                {
                    richTextBoxProgress.Text = value;
                });
            }
        }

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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.richTextBoxProgress = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(5, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(625, 23);
            this.progressBar.TabIndex = 0;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(3, 11);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(84, 12);
            this.labelProgress.TabIndex = 1;
            this.labelProgress.Text = "接続しています。";
            // 
            // richTextBoxProgress
            // 
            this.richTextBoxProgress.Location = new System.Drawing.Point(4, 56);
            this.richTextBoxProgress.Name = "richTextBoxProgress";
            this.richTextBoxProgress.Size = new System.Drawing.Size(625, 191);
            this.richTextBoxProgress.TabIndex = 2;
            this.richTextBoxProgress.Text = "";
            this.richTextBoxProgress.TextChanged += new System.EventHandler(this.richTextBoxProgress_TextChanged);
            // 
            // ReportPanelProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBoxProgress);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBar);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "ReportPanelProgress";
            this.Size = new System.Drawing.Size(634, 250);
            this.Load += new System.EventHandler(this.ReportPanelProgress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.RichTextBox richTextBoxProgress;
    }
}
