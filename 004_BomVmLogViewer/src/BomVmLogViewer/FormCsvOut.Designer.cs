namespace BomVmLogViewer
{
    partial class FormCsvOut
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonAbort = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelExplanation = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonFinished = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.checkBoxOpenOutputFolder = new System.Windows.Forms.CheckBox();
            this.panelBody = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(523, 16);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(100, 23);
            this.buttonAbort.TabIndex = 4;
            this.buttonAbort.Text = "中断";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Visible = false;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(523, 16);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Window;
            this.panelHeader.Controls.Add(this.labelExplanation);
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Location = new System.Drawing.Point(-1, -1);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(636, 74);
            this.panelHeader.TabIndex = 3;
            // 
            // labelExplanation
            // 
            this.labelExplanation.AutoSize = true;
            this.labelExplanation.Location = new System.Drawing.Point(44, 38);
            this.labelExplanation.Name = "labelExplanation";
            this.labelExplanation.Size = new System.Drawing.Size(29, 12);
            this.labelExplanation.TabIndex = 1;
            this.labelExplanation.Text = "説明";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(13, 10);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(81, 24);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "タイトル";
            // 
            // buttonFinished
            // 
            this.buttonFinished.Location = new System.Drawing.Point(396, 16);
            this.buttonFinished.Name = "buttonFinished";
            this.buttonFinished.Size = new System.Drawing.Size(100, 23);
            this.buttonFinished.TabIndex = 3;
            this.buttonFinished.Text = "終了(&X)";
            this.buttonFinished.UseVisualStyleBackColor = true;
            this.buttonFinished.Visible = false;
            this.buttonFinished.Click += new System.EventHandler(this.buttonFinished_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(396, 16);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(100, 23);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "開始(&S)";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(290, 16);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(100, 23);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.Text = "＜ 戻る(&B)";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.checkBoxOpenOutputFolder);
            this.panelFooter.Controls.Add(this.buttonAbort);
            this.panelFooter.Controls.Add(this.buttonFinished);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Controls.Add(this.buttonNext);
            this.panelFooter.Controls.Add(this.buttonBack);
            this.panelFooter.Location = new System.Drawing.Point(-1, 324);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(636, 52);
            this.panelFooter.TabIndex = 5;
            // 
            // checkBoxOpenOutputFolder
            // 
            this.checkBoxOpenOutputFolder.AutoSize = true;
            this.checkBoxOpenOutputFolder.Checked = true;
            this.checkBoxOpenOutputFolder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOpenOutputFolder.Location = new System.Drawing.Point(14, 20);
            this.checkBoxOpenOutputFolder.Name = "checkBoxOpenOutputFolder";
            this.checkBoxOpenOutputFolder.Size = new System.Drawing.Size(120, 16);
            this.checkBoxOpenOutputFolder.TabIndex = 7;
            this.checkBoxOpenOutputFolder.Text = "出力フォルダーを開く";
            this.checkBoxOpenOutputFolder.UseVisualStyleBackColor = true;
            this.checkBoxOpenOutputFolder.Visible = false;
            // 
            // panelBody
            // 
            this.panelBody.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelBody.Location = new System.Drawing.Point(-1, 73);
            this.panelBody.Name = "panelBody";
            this.panelBody.Size = new System.Drawing.Size(634, 251);
            this.panelBody.TabIndex = 4;
            // 
            // FormCsvOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(634, 375);
            this.ControlBox = false;
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.panelBody);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormCsvOut";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSV出力";
            this.Load += new System.EventHandler(this.FormCsvOut_Load);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelExplanation;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button buttonFinished;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.Panel panelBody;
        private System.Windows.Forms.CheckBox checkBoxOpenOutputFolder;
    }
}
