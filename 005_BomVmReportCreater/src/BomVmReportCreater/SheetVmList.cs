/*
 * Builds the virtual machine table from each target's latest inventory up to the end of the
 * period. Preprocessing loads the inventory of all targets. Mainprocessing appends one row per
 * virtual machine after the row format, skips the host, and adds the menu entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using BomVmCommon;

namespace BomVmReportCreater
{
    /// <summary>
    /// 仮想マシン一覧: 期間の終わりの時点の各仮想マシンのインベントリ
    /// 行の書式の &lt;![CDATA[VmList.Inventory.プロパティ名]]&gt; にその値が入る（コメントテンプレートに
    /// VmList.Inventory.プロパティ名.値 があれば、その文字列）。
    /// </summary>
    class SheetVmList : Sheet
    {
        private ChartDataCreator _ChartDataCreator = null;
        private Dictionary<string, string> _ObjectionMap;
        private Dictionary<string, Dictionary<string, ArchiveDb.Inventory>> _InventoryMap;

        public SheetVmList(MhtmlFile mhtmlFile, ChartDataCreator chartDataCreator, Dictionary<string, string> objectionMap, Dictionary<string, string> styleMap)
        {
            _ChartDataCreator = chartDataCreator;
            _ObjectionMap = objectionMap;
            _InventoryMap = new Dictionary<string, Dictionary<string, ArchiveDb.Inventory>>();
            Name = objectionMap.ContainsKey("Menu.VmList") ? objectionMap["Menu.VmList"] : "";
        }

        public override void Preprocessing(DateTime beginDateTime, DateTime endDateTime)
        {
            // A null target list asks for all targets; a null result keeps the empty map, which
            // gives a table with no rows.
            _InventoryMap = _ChartDataCreator.Archive.GetInventoryLastTime(null, endDateTime) ?? _InventoryMap;
        }

        public override void Mainprocessing(ref string html)
        {
            Match match = MatchFormat(html, "VmList.Table.Row.Format");
            if (!match.Success)
            {
                return;
            }
            StringBuilder vmInfo = new StringBuilder();
            foreach (KeyValuePair<string, Dictionary<string, ArchiveDb.Inventory>> target in _InventoryMap)
            {
                // 対象名が空のものはホスト
                if (target.Key.Length == 0)
                {
                    continue;
                }
                // Rows follow the map's enumeration order.
                vmInfo.Append(Fill(match.Groups[1].Value, "VmList.Inventory", key =>
                {
                    if (!target.Value.ContainsKey(key))
                    {
                        // A property the target lacks gives "", so its placeholder is cleared.
                        return "";
                    }
                    // A raw value can be swapped for a label: property K with value V looks up
                    // "VmList.Inventory.K.V" in the objection map and falls back to V itself.
                    string label = "VmList.Inventory." + key + "." + target.Value[key].Value;
                    return _ObjectionMap.ContainsKey(label) ? _ObjectionMap[label] : target.Value[key].Value;
                }));
            }
            // Inserted after the format block, so the block stays in the template.
            html = html.Insert(match.Index + match.Length, vmInfo.ToString());
            AddMenu(ref html, "VmList", Name);
        }

        public override void Remove(ref string html)
        {
            RemoveSection(ref html, "VMLIST");
        }
    }
}
