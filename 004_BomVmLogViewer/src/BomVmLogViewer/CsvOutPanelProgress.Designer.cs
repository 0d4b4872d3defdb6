namespace BomVmLogViewer
{
    partial class CsvOutPanelProgress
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
            this.richTextBoxProgress = new System.Windows.Forms.RichTextBox();
            this.labelProgress = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // richTextBoxProgress
            // 
            this.richTextBoxProgress.Location = new System.Drawing.Point(5, 56);
            this.richTextBoxProgress.Name = "richTextBoxProgress";
            this.richTextBoxProgress.Size = new System.Drawing.Size(625, 191);
            this.richTextBoxProgress.TabIndex = 5;
            this.richTextBoxProgress.Text = "";
            this.richTextBoxProgress.TextChanged += new System.EventHandler(this.richTextBoxProgress_TextChanged);
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(3, 11);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(84, 12);
            this.labelProgress.TabIndex = 4;
            this.labelProgress.Text = "接続しています。";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(6, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(624, 23);
            this.progressBar.TabIndex = 3;
            // 
            // CsvOutPanelProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBoxProgress);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBar);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "CsvOutPanelProgress";
            this.Size = new System.Drawing.Size(634, 250);
            this.Load += new System.EventHandler(this.CsvOutPanelProgress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBoxProgress;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.ProgressBar progressBar;
    }
}
