/*
 * Lets the user pick report sheets in a tree with checkboxes and, optionally, performance counter
 * groups. Targets under the performance node are loaded from the ArchiveDb on first expand or
 * check and kept in _TargetList. Counter groups are loaded when the group checkbox becomes usable
 * and checked, and kept in _CounterDataList. A null list means not loaded yet, so a failed load is
 * tried again next time. The selection properties in the designer part read the checked nodes and
 * items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    public partial class ReportPanelSheet : UserControl
    {
        public ReportPanelSheet(BomVmCommon.ArchiveDb archiveDb)
        {
            InitializeComponent();
            _ArchiveDb = archiveDb;
            _TargetList = null;
            _CounterDataList = null;
            // The group checkbox and the list stay disabled until the performance node or one of
            // its targets is checked.
            checkBoxGroup.Enabled = false;
            listViewGroup.Enabled = false;
        }

        private void DoNecessaryInvoke(MethodInvoker progressCallback)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(progressCallback);
            }
            else
            {
                progressCallback();
            }
        }

        private void ReportPanelSheet_Load(object sender, EventArgs e)
        {
        }

        private void treeViewSheet_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Loads only once. The placeholder child is cleared before the database call.
                if (("NodePerformance" == e.Node.Name) && (null == _TargetList))
                {
                    e.Node.Nodes.Clear();
                    _TargetList = _ArchiveDb.GetTargets();
                    if (null == _TargetList)
                    {
                        throw new Exception("ターゲットリスト情報の取得に失敗しました。\n" + _ArchiveDb.LastErrorMessage);
                    }
                    foreach (BomVmCommon.ArchiveDb.Target item in _TargetList)
                    {
                        // Targets with an empty name are skipped. Each node key wraps the name in
                        // double underscores, so "vm1" becomes "__vm1__", the form AfterCheck
                        // matches with its regex.
                        if (0 < item.Name.Length)
                        {
                            e.Node.Nodes.Add("__" + item.Name + "__", item.DisplayName);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Any load failure is shown in a message box, and exceptions raised while showing
                // it are ignored.
                DoNecessaryInvoke(() =>
                {
                    try
                    {
                        MessageBox.Show(this, error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception)
                    { }
                });
            }
        }

        private void treeViewSheet_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // A check set by code, as in the propagation below, arrives with action Unknown.
            // Returning here stops those changes from cascading back through this handler.
            if (TreeViewAction.Unknown == e.Action)
            {
                return;
            }
            if ("NodePerformance" == e.Node.Name)
            {
                // Loads the target nodes first, so the propagation below reaches real targets
                // rather than the placeholder.
                treeViewSheet_AfterExpand(sender, e);
                foreach(TreeNode node in e.Node.Nodes)
                {
                    if (node.Checked != e.Node.Checked)
                    {
                        node.Checked = e.Node.Checked;
                    }
                }
                checkBoxGroup.Enabled = e.Node.Checked;
                // The list needs both the performance node and the group checkbox to be checked.
                listViewGroup.Enabled = e.Node.Checked && checkBoxGroup.Checked;
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(e.Node.Name, "^__.*__$"))
            {
                // True if any target under the same parent is checked.
                Boolean childChecked = false;
                foreach (TreeNode node in e.Node.Parent.Nodes)
                {
                    childChecked |= node.Checked;
                }
                // A checked child only ever checks the parent. Unchecking the last target leaves
                // the parent, and the enabled state below, as they were.
                if (e.Node.Parent.Checked != childChecked)
                {
                    if (true == childChecked)
                    {
                        e.Node.Parent.Checked = childChecked;
                    }
                }
                if (childChecked)
                {
                    checkBoxGroup.Enabled = childChecked;
                    listViewGroup.Enabled = childChecked && checkBoxGroup.Checked;
                }
            }
        }

        private void checkBoxGroup_CheckedChanged(object sender, EventArgs e)
        {
            // Enabled when both are true, so unchecking the box disables the list without clearing
            // its items.
            listViewGroup.Enabled = (checkBoxGroup.Enabled) && (checkBoxGroup.Checked);
            if ((listViewGroup.Enabled) && (null == _CounterDataList))
            {
                // BeginInvoke posts the load to the UI thread to run after this handler returns.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        listViewGroup.Items.Clear();
                        _CounterDataList = _ArchiveDb.GetPerformanceCounterInfo();
                        if (null == _CounterDataList)
                        {
                            throw new Exception("パフォーマンスカウンター情報の取得に失敗しました。\n" + _ArchiveDb.LastErrorMessage);
                        }
                        // Keeps each group name once, in first-seen order. For example, A, B, A
                        // gives A, B.
                        List<string> groupList = new List<string>();
                        foreach (BomVmCommon.ArchiveDb.CounterData counterData in _CounterDataList)
                        {
                            if (!groupList.Contains(counterData.GroupName))
                            {
                                groupList.Add(counterData.GroupName);
                            }
                        }
                        foreach (string groupName in groupList)
                        {
                            listViewGroup.Items.Add(groupName);
                        }
                    }
                    catch (Exception error)
                    {
                        DoNecessaryInvoke(() =>
                        {
                            try
                            {
                                MessageBox.Show(this, error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (Exception)
                            { }
                        });
                    }
                }));
            }
        }
    }
}
