using System.Collections.Generic;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    partial class ReportPanelSheet
    {
        private BomVmCommon.ArchiveDb _ArchiveDb;
        private List<BomVmCommon.ArchiveDb.Target> _TargetList;
        private List<BomVmCommon.ArchiveDb.CounterData> _CounterDataList;

        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public List<string> SelectedSheetList
        {
            get
            {
                List<string> value = new List <string>();
                DoNecessaryInvoke(() =>
                {
                    foreach (TreeNode node in treeViewSheet.Nodes)
                    {
                        if (node.Checked)
                        {
                            value.Add(node.Name);
                        }
                    }
                });
                return value;
            }
        }
        public List<string> SelectedVmList
        {
            get
            {
                List<string> value = new List<string>();
                DoNecessaryInvoke(() =>
                {
                    foreach (TreeNode node in treeViewSheet.Nodes["NodePerformance"].Nodes)
                    {
                        if (node.Checked)
                        {
                            value.Add(node.Name);
                        }
                    }
                    if ((treeViewSheet.Nodes["NodePerformance"].Checked) && (value.Count == 0))
                    {
                        value.Add("____");
                    }
                });
                return value;
            }
        }

        public List<string> SelectedCounterGroupList
        {
            get
            {
                List<string> value = new List<string>();
                DoNecessaryInvoke(() =>
                {
                    foreach (ListViewItem item in listViewGroup.CheckedItems)
                    {
                        value.Add(item.Text);
                    }
                });
                return value;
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("サマリー");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("仮想マシン一覧");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("システム情報");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("ハードウェア健全性");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("(取得中...)");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("パフォーマンス情報", new System.Windows.Forms.TreeNode[] {
            treeNode5});
            this.treeViewSheet = new System.Windows.Forms.TreeView();
            this.checkBoxGroup = new System.Windows.Forms.CheckBox();
            this.listViewGroup = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // treeViewSheet
            // 
            this.treeViewSheet.CheckBoxes = true;
            this.treeViewSheet.Location = new System.Drawing.Point(3, 8);
            this.treeViewSheet.Name = "treeViewSheet";
            treeNode1.Checked = true;
            treeNode1.Name = "NodeSummary";
            treeNode1.Text = "サマリー";
            treeNode2.Checked = true;
            treeNode2.Name = "NodeVmList";
            treeNode2.Text = "仮想マシン一覧";
            treeNode3.Checked = true;
            treeNode3.Name = "NodeSystem";
            treeNode3.Text = "システム情報";
            treeNode4.Checked = true;
            treeNode4.Name = "NodeHardware";
            treeNode4.Text = "ハードウェア健全性";
            treeNode5.Name = "NodeSearching";
            treeNode5.Text = "(取得中...)";
            treeNode6.Name = "NodePerformance";
            treeNode6.Text = "パフォーマンス情報";
            this.treeViewSheet.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode6});
            this.treeViewSheet.Size = new System.Drawing.Size(316, 231);
            this.treeViewSheet.TabIndex = 0;
            this.treeViewSheet.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSheet_AfterCheck);
            this.treeViewSheet.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSheet_AfterExpand);
            // 
            // checkBoxGroup
            // 
            this.checkBoxGroup.AutoSize = true;
            this.checkBoxGroup.Location = new System.Drawing.Point(329, 9);
            this.checkBoxGroup.Name = "checkBoxGroup";
            this.checkBoxGroup.Size = new System.Drawing.Size(140, 16);
            this.checkBoxGroup.TabIndex = 1;
            this.checkBoxGroup.Text = "カウンターグループを指定";
            this.checkBoxGroup.UseVisualStyleBackColor = true;
            this.checkBoxGroup.CheckedChanged += new System.EventHandler(this.checkBoxGroup_CheckedChanged);
            // 
            // listViewGroup
            // 
            this.listViewGroup.CheckBoxes = true;
            this.listViewGroup.Location = new System.Drawing.Point(326, 25);
            this.listViewGroup.Name = "listViewGroup";
            this.listViewGroup.Size = new System.Drawing.Size(299, 214);
            this.listViewGroup.TabIndex = 2;
            this.listViewGroup.UseCompatibleStateImageBehavior = false;
            this.listViewGroup.View = System.Windows.Forms.View.List;
            // 
            // ReportPanelSheet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewGroup);
            this.Controls.Add(this.checkBoxGroup);
            this.Controls.Add(this.treeViewSheet);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "ReportPanelSheet";
            this.Size = new System.Drawing.Size(634, 250);
            this.Load += new System.EventHandler(this.ReportPanelSheet_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeViewSheet;
        private System.Windows.Forms.CheckBox checkBoxGroup;
        private System.Windows.Forms.ListView listViewGroup;
    }
}
