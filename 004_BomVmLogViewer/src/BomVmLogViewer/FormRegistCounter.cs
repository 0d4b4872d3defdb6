/*
 * Modal dialog that lists one target's performance counters from the archive DB, with one check
 * box per counter instance, so the user can choose which to register. The constructor builds the
 * controls in code and hooks Load, which fetches the counter list, filters it by target name and
 * checks the entries already in the registered map. Pressing OK copies the Tag of every checked
 * row into RegistInfoList and closes with OK, so callers read that list after ShowDialog returns
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BomVmCommon;

namespace BomVmLogViewer
{
    /// <summary>
    /// パフォーマンス一覧に表示するカウンターの選択ダイアログ
    /// </summary>
    public class FormRegistCounter : Form
    {
        /// <summary>
        /// Identifies one selectable row: a counter ID plus an instance name, with "" for a counter
        /// that has no instance. Each list row holds one boxed copy in its Tag, which
        /// buttonOK_Click unboxes.
        /// </summary>
        public struct RegistInfo
        {
            public ulong CounterID;
            public string Instance;

            public RegistInfo(ulong counterID, string instance)
            {
                CounterID = counterID;
                Instance = instance;
            }
        }

        // 選択されたカウンター
        public List<RegistInfo> RegistInfoList { get; private set; }

        private ArchiveDb _ArchiveDb;
        private ViewTarget _Target;
        /// <summary>
        /// Maps a counter ID to the instance names the caller has already registered; it is read
        /// only to decide which rows start checked.
        /// </summary>
        private Dictionary<ulong, List<string>> _Registed;

        private ListView listViewCounter;
        private Button buttonOK;
        private Button buttonCancel;

        public FormRegistCounter(ArchiveDb archiveDb, ViewTarget target, int index, Dictionary<ulong, List<string>> registed)
        {
            _ArchiveDb = archiveDb;
            _Target = target;
            _Registed = registed;
            RegistInfoList = new List<RegistInfo>();

            listViewCounter = new ListView();
            listViewCounter.View = View.Details;
            listViewCounter.CheckBoxes = true;
            listViewCounter.FullRowSelect = true;
            listViewCounter.Dock = DockStyle.Fill;
            listViewCounter.Columns.Add("グループ", 120);
            listViewCounter.Columns.Add("カウンター", 160);
            listViewCounter.Columns.Add("インスタンス", 120);
            listViewCounter.Columns.Add("単位", 80);

            buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Dock = DockStyle.Right;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel = new Button();
            buttonCancel.Text = "キャンセル";
            buttonCancel.Dock = DockStyle.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            Panel panelFooter = new Panel();
            panelFooter.Height = 30;
            panelFooter.Dock = DockStyle.Bottom;
            panelFooter.Controls.Add(buttonOK);
            panelFooter.Controls.Add(buttonCancel);

            // The list is added before the footer, so the footer is docked to the bottom first and
            // the filled list takes only the space above it.
            Controls.Add(listViewCounter);
            Controls.Add(panelFooter);
            // Enter runs buttonOK_Click; Esc closes with Cancel and leaves RegistInfoList empty.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(520, 400);
            StartPosition = FormStartPosition.CenterParent;
            // index is zero-based, so index 0 shows as "(1)" in the title.
            Text = string.Format("カウンター登録 [{0}] ({1})", target.DisplayName, index + 1);
            Load += new EventHandler(FormRegistCounter_Load);
        }

        // 対象のカウンター一覧を表示する
        private void FormRegistCounter_Load(object sender, EventArgs e)
        {
            List<ArchiveDb.CounterData> counterInfo = _ArchiveDb.GetPerformanceCounterInfo();
            if (null == counterInfo)
            {
                MessageBox.Show(this, "パフォーマンスカウンター情報の取得に失敗しました。\n" + _ArchiveDb.LastErrorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // If the fetch fails, the dialog stays open with an empty list, and OK then
                // returns an empty RegistInfoList.
                return;
            }
            foreach (ArchiveDb.CounterData counterData in counterInfo)
            {
                if (counterData.Target != _Target.Name)
                {
                    continue;
                }
                // A null instance becomes "", so the Tag and the pre-check against _Registed use
                // one form for counters that have no instance.
                string instance = counterData.Instance ?? "";
                ListViewItem item = new ListViewItem(new string[] { counterData.GroupName, counterData.CounterName, instance, counterData.UnitsString });
                item.Tag = new RegistInfo(counterData.CounterId, instance);
                item.Checked = _Registed.ContainsKey(counterData.CounterId) && _Registed[counterData.CounterId].Contains(instance);
                listViewCounter.Items.Add(item);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            RegistInfoList.Clear();
            foreach (ListViewItem item in listViewCounter.CheckedItems)
            {
                RegistInfoList.Add((RegistInfo)item.Tag);
            }
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }
    }
}
