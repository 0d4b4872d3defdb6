/*
 * Lets tab pages be hidden and shown again while they keep their designer order. TabPageManager
 * copies the pages present when it is built. Hiding removes a page from the TabControl, and
 * showing puts it back after the shown pages that precede it in that copy. ChangeTabPageVisible
 * takes designer-order indexes (TAB_INDEX), while SetCurrentTabIndex takes an index among the
 * pages shown now.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    public class TabManager
    {
        // 各TABPAGEのインデックス (デザイナ上の並び)
        public enum TAB_INDEX
        {
            TAB_HOST = 0,
            TAB_GUEST = 1,
            TAB_PERFORMANCE = 2,
            TAB_HARDWARE = 3,
        }
    }

    public enum TabPageState
    {
        // 表示中の先頭のタブ（選択対象のサマリー）
        TIME = 0,
        // 対象が選択されるまで操作できないタブ
        DISABLE_OPERATION = TabManager.TAB_INDEX.TAB_GUEST,
    }

    /// <summary>
    /// TabControlのタブページの表示/非表示を管理する。
    /// </summary>
    public class TabPageManager : TabManager
    {
        private TabControl _TabControl;
        // デザイナ上の並びのタブページ
        private List<TabPage> _TabPages = new List<TabPage>();

        public TabPageManager(TabControl tabControl)
        {
            _TabControl = tabControl;
            foreach (TabPage page in tabControl.TabPages)
            {
                _TabPages.Add(page);
            }
        }

        /// <summary>
        /// タブページの表示を切り替える（index はデザイナ上の並び）。
        /// </summary>
        public void ChangeTabPageVisible(int index, bool visible)
        {
            // An index outside the copied list throws ArgumentOutOfRangeException.
            TabPage page = _TabPages[index];
            if (!visible)
            {
                _TabControl.TabPages.Remove(page);
            }
            else if (!_TabControl.TabPages.Contains(page))
            {
                // 前にある表示中のタブの後ろに戻す
                int position = 0;
                // Example: with pages Host, Guest, Performance, Hardware and Guest hidden, showing
                // Performance (index 2) counts only Host, so it goes back at position 1.
                for (int i = 0; i < index; i++)
                {
                    if (_TabControl.TabPages.Contains(_TabPages[i])) position++;
                }
                _TabControl.TabPages.Insert(position, page);
            }
            // 選択位置が変わらずにページが入れ替わったときは、選び直して選択中のページを表示する
            int selected = _TabControl.SelectedIndex;
            // When the selected index stays the same but a different page now sits there, that
            // page may not be shown; selecting another index and back makes the control show it.
            if (0 <= selected && !_TabControl.SelectedTab.Visible && 1 < _TabControl.TabCount)
            {
                _TabControl.SelectedIndex = (selected + 1) % _TabControl.TabCount;
                _TabControl.SelectedIndex = selected;
            }
        }

        /// <summary>
        /// 表示中のタブを選択する（index は表示中の並び）。
        /// </summary>
        public void SetCurrentTabIndex(int index)
        {
            _TabControl.SelectedIndex = index;
        }
    }
}
