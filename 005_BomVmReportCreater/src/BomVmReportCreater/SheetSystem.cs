/*
 * Fills the system section with the host's inventory and its datastore capacities as of the end of
 * the period. Preprocessing loads the host inventory (target name "") and the storage list from
 * the archive and sorts the storage by name. Mainprocessing fills the inventory placeholders,
 * appends one row per datastore and adds the menu entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using BomVmCommon;

namespace BomVmReportCreater
{
    /// <summary>
    /// システム情報: 期間の終わりの時点のホストのインベントリ（&lt;![CDATA[System.Inventory.プロパティ名]]&gt;）と
    /// データストアの容量
    /// </summary>
    class SheetSystem : Sheet
    {
        private ChartDataCreator _ChartDataCreator = null;
        private Dictionary<string, ArchiveDb.Inventory> _Inventory;
        private List<ArchiveDb.Storage> _StorageList;

        public SheetSystem(MhtmlFile mhtmlFile, ChartDataCreator chartDataCreator, Dictionary<string, string> objectionMap, Dictionary<string, string> styleMap)
        {
            _ChartDataCreator = chartDataCreator;
            _Inventory = new Dictionary<string, ArchiveDb.Inventory>();
            _StorageList = new List<ArchiveDb.Storage>();
            Name = objectionMap.ContainsKey("Menu.System") ? objectionMap["Menu.System"] : "";
        }

        public override void Preprocessing(DateTime beginDateTime, DateTime endDateTime)
        {
            // ホストは対象名 ""
            Dictionary<string, Dictionary<string, ArchiveDb.Inventory>> inventoryMap = _ChartDataCreator.Archive.GetInventoryLastTime(new List<string> { "" }, endDateTime);
            // Without a host entry the inventory stays empty, and every inventory placeholder
            // becomes "".
            if ((inventoryMap != null) && inventoryMap.ContainsKey(""))
            {
                _Inventory = inventoryMap[""];
            }
            _StorageList = _ChartDataCreator.Archive.GetHostStorageLastTime(endDateTime) ?? _StorageList;
            // Sorts with culture-aware string comparison of the names, which sets the row order.
            _StorageList.Sort((ArchiveDb.Storage obj1, ArchiveDb.Storage obj2) => obj1.Name.CompareTo(obj2.Name));
        }

        public override void Mainprocessing(ref string html)
        {
            // Runs over the whole report text, not just this section, and returns "" for missing
            // keys, so no System.Inventory placeholder is left anywhere.
            html = Fill(html, "System.Inventory", key => _Inventory.ContainsKey(key) ? _Inventory[key].Value : "");

            Match match = MatchFormat(html, "System.Storage.Row.Format");
            if (match.Success)
            {
                StringBuilder storageInfo = new StringBuilder();
                foreach (ArchiveDb.Storage storage in _StorageList)
                {
                    storageInfo.Append(Fill(match.Groups[1].Value, "System.Storage", key =>
                    {
                        switch (key)
                        {
                            case "Name":
                                return storage.Name;
                            case "Type":
                                return storage.Type;
                            case "Capacity":
                                // Capacity and free space get an automatically chosen SI prefix
                                // with one decimal, followed by "B".
                                return Utils.ToStringWithSiPrefix(storage.Capacity, Utils.SiPrefix.SP_AUTO, "0.0") + "B";
                            case "FreeSpace":
                                return Utils.ToStringWithSiPrefix(storage.FreeSpace, Utils.SiPrefix.SP_AUTO, "0.0") + "B";
                            case "Usage":
                                // Used share in percent: capacity 500 and free space 125 give
                                // "75.0"; zero capacity gives "" so there is no division by zero.
                                return (storage.Capacity == 0) ? "" : (100.0 * (storage.Capacity - storage.FreeSpace) / storage.Capacity).ToString("0.0");
                        }
                        return null;
                    }));
                }
                // The rows go after the format block in name order, and the block itself is kept.
                html = html.Insert(match.Index + match.Length, storageInfo.ToString());
            }
            AddMenu(ref html, "System", Name);
        }

        public override void Remove(ref string html)
        {
            RemoveSection(ref html, "SYSTEM");
        }
    }
}
