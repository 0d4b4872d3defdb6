/*
 * Builds the hardware status section of the report from the archive's latest sensor readings at
 * the end of the period. Preprocessing groups readings by group name and sorts each group by
 * sensor name. Mainprocessing then embeds five status icons in the shared MHTML, expands a row
 * template from the page once per sensor and adds a menu entry. Listed priority groups come first
 * in list order, and the rest follow in dictionary order. When the section is not selected, only
 * Remove runs and cuts the marked section out of the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using BomVmCommon;

namespace BomVmReportCreater
{
    class SheetHardware : Sheet
    {
        /// <summary>
        /// Local copy of one sensor reading; its state string later selects the status icon.
        /// </summary>
        private struct Hardware
        {
            public string GroupName;
            public string Name;
            public string State;
            public string CurrentReading;
            public Hardware(BomVmCommon.ArchiveDb.Hardware hardware)
            {
                this.GroupName = hardware.GroupName;
                this.Name = hardware.Name;
                this.State = hardware.State;
                this.CurrentReading = hardware.CurrentReading;
            }
            public Hardware(string groupName, string name, string displayHealthState, string currentReading)
            {
                this.GroupName = groupName;
                this.Name = name; ;
                this.State = displayHealthState;
                this.CurrentReading = currentReading;
            }
        }
        private MhtmlFile _MhtmlFile = null;
        private ChartDataCreator _ChartDataCreator = null;
        private Dictionary<string, string> _ObjectionMap;
        private Dictionary<string, string> _StyleMap;
        /// <summary>
        /// Maps a group name to its sensors; a list is created only when its first sensor is added,
        /// so no list here is empty.
        /// </summary>
        private Dictionary<string, List<Hardware>> _HardwareMap;

        /// <summary>
        /// Groups named here (processor, memory, storage, power, temperature, fan, system, voltage)
        /// are written first and in this order; any other group follows them.
        /// </summary>
        private List<string> PRIORITY_GROUP_LIST = new List<string> { "プロセッサ", "メモリ", "ストレージ", "電源", "温度", "ファン", "システム", "電圧"};

        /// <summary>
        /// Paths of the icon temp files; they are set in Mainprocessing and used by AddHardwareList
        /// to choose the image each row shows.
        /// </summary>
        private string _FilePathNormal;
        private string _FilePathWarning;
        private string _FilePathError;
        private string _FilePathUnknown;
        private string _FilePathTransparency;

        public SheetHardware(MhtmlFile mhtmlFile, ChartDataCreator chartDataCreator, Dictionary<string, string> objectionMap, Dictionary<string, string> styleMap)
        {
            _MhtmlFile = mhtmlFile;
            _ChartDataCreator = chartDataCreator;
            _ObjectionMap = objectionMap;
            _StyleMap = styleMap;
            _HardwareMap = new Dictionary<string, List<Hardware>>();
            _FilePathNormal = null;
            _FilePathWarning = null;
            _FilePathError = null;
            _FilePathUnknown = null;
            _FilePathTransparency = null;
            // The menu label doubles as the sheet name that Creater prints in its progress
            // messages; a missing key gives an empty name.
            Name = objectionMap.ContainsKey("Menu.Hardware") ? objectionMap["Menu.Hardware"] : "";
        }

        public override void Preprocessing(DateTime beginDateTime, DateTime endDateTime)
        {
            // Only the readings as of the period end are used; a null result leaves the map empty,
            // so the table gets no rows.
            List<ArchiveDb.Hardware> hardwareList = _ChartDataCreator.Archive.GetHardwareLastTime(endDateTime);
            if (hardwareList == null)
            {
                return;
            }
            foreach (ArchiveDb.Hardware hardware in hardwareList)
            {
                if (!_HardwareMap.ContainsKey(hardware.GroupName))
                {
                    _HardwareMap.Add(hardware.GroupName, new List<Hardware>());
                }
                _HardwareMap[hardware.GroupName].Add(new Hardware(hardware));
            }
            foreach (KeyValuePair<string, List<Hardware>> hardwareGroup in _HardwareMap)
            {
                // いちおうソートしておく
                hardwareGroup.Value.Sort((Hardware obj1, Hardware obj2) =>
                {
                    // Orders sensors within a group with string.CompareTo, which compares by the
                    // current culture.
                    return obj1.Name.CompareTo(obj2.Name);
                });
            }
        }

        public override void Mainprocessing(ref string html)
        {
            // Each icon is saved as PNG to its own temp file, added to the MHTML and deleted; rows
            // later refer to the icons by file name only.
            _FilePathNormal = Path.GetTempFileName();
            _FilePathWarning = Path.GetTempFileName();
            _FilePathError = Path.GetTempFileName();
            _FilePathUnknown = Path.GetTempFileName();
            _FilePathTransparency = Path.GetTempFileName();
            Properties.Resources.Image_Normal.Save(_FilePathNormal, ImageFormat.Png);
            Properties.Resources.Image_Warning.Save(_FilePathWarning, ImageFormat.Png);
            Properties.Resources.Image_Error.Save(_FilePathError, ImageFormat.Png);
            Properties.Resources.Image_Unknown.Save(_FilePathUnknown, ImageFormat.Png);
            Properties.Resources.Image_Transparency.Save(_FilePathTransparency, ImageFormat.Png);

            _MhtmlFile.Add(_FilePathNormal, "image/png");
            _MhtmlFile.Add(_FilePathWarning, "image/png");
            _MhtmlFile.Add(_FilePathError, "image/png");
            _MhtmlFile.Add(_FilePathUnknown, "image/png");
            _MhtmlFile.Add(_FilePathTransparency, "image/png");

            File.Delete(_FilePathNormal);
            File.Delete(_FilePathWarning);
            File.Delete(_FilePathError);
            File.Delete(_FilePathUnknown);
            File.Delete(_FilePathTransparency);
            // The greedy pattern spans from the first Begin marker to the last End marker, and its
            // inner text is the row template. Without a match the icons stay added, but no rows or
            // menu entry are written.
            Match match = Regex.Match(html, "<!-- Hardware.Table.Row.Format.Begin(.*)Hardware.Table.Row.Format.End -->", RegexOptions.Singleline);

            if (!match.Success)
            {
                return;
            }
            string rowFormat = match.Groups[1].Value;
            StringBuilder hardwareInfo = new StringBuilder();

            // Two passes give the order: priority groups in list order, then every remaining group
            // in the dictionary's enumeration order.
            foreach (string groupName in PRIORITY_GROUP_LIST)
            {
                if (_HardwareMap.ContainsKey(groupName))
                {
                    AddHardwareList(_HardwareMap[groupName], rowFormat, ref hardwareInfo);
                }
            }

            foreach (KeyValuePair<string, List<Hardware>> hardwareGroup in _HardwareMap)
            {
                if (!PRIORITY_GROUP_LIST.Contains(hardwareGroup.Key))
                {
                    AddHardwareList(hardwareGroup.Value, rowFormat, ref hardwareInfo);
                }
            }

            // The rows go right after the template block, which stays in the page.
            html = html.Insert(match.Index + match.Length, hardwareInfo.ToString());

            // A copy of the menu item template is inserted just before its own marker. Items from
            // sheets processed earlier therefore stay ahead of later ones, and the template
            // remains for the next sheet.
            Match matchMenu = Regex.Match(html, "<!-- Menu.Item.Begin(.*)Menu.Item.End -->", RegexOptions.Singleline);
            if (matchMenu.Success)
            {
                string menuContents = matchMenu.Groups[1].Value;
                // The item id is the literal Hardware, the same key Creater looks for in
                // SheetList.
                menuContents = menuContents.Replace("<![CDATA[Menu.Item]]>", MhtmlFile.ToEscapeString("Hardware"));
                menuContents = menuContents.Replace("<![CDATA[Menu.Item.Label]]>", _ObjectionMap.ContainsKey("Menu.Hardware") ? _ObjectionMap["Menu.Hardware"] : "");
                html = html.Insert(matchMenu.Index, menuContents);
            }
        }

        /// <summary>
        /// This sheet has nothing left to do once its rows are written.
        /// </summary>
        public override void Postprocessing(ref string html)
        {
        }

        /// <summary>
        /// Called only for an unselected sheet; it removes everything between the HARDWARE markers,
        /// markers included, and does nothing when they are absent.
        /// </summary>
        public override void Remove(ref string html)
        {
            Match match = Regex.Match(html, "<!-- HARDWARE_BEGIN -->(.*)<!-- HARDWARE_END -->", RegexOptions.Singleline);
            if (!match.Success)
            {
                return;
            }
            html = html.Remove(match.Index, match.Length);
        }

        /// <summary>
        /// Builds one block of rows for a group. Every Replace acts on the whole accumulated
        /// string, but earlier rows have already lost their placeholders, so each pass fills only
        /// the row just appended. Only the first row keeps its group cell visible, while later rows
        /// get the style none.
        /// </summary>
        private void AddHardwareList(List<Hardware> hardwareList, string rowFormat, ref StringBuilder hardwareInfo)
        {
            string tableRow = null;
            int index = 0;
            foreach(Hardware hardware in hardwareList)
            {
                if (index == 0)
                {
                    tableRow = rowFormat.Replace("<![CDATA[Hardware.Table.Row.Group.Style]]>", MhtmlFile.ToEscapeString(""));
                }
                else
                {
                    tableRow += rowFormat.Replace("<![CDATA[Hardware.Table.Row.Group.Style]]>", MhtmlFile.ToEscapeString("none"));
                }
                string statusImage = "";
                // Japanese, capitalised and lowercase spellings map to the same icon, so Yellow,
                // for example, picks the warning icon; any other state gets the transparent image.
                switch (hardware.State)
                {
                    case "標準":
                    case "Green":
                    case "green":
                        statusImage = _FilePathNormal;
                        break;
                    case "警告":
                    case "Yellow":
                    case "yellow":
                        statusImage = _FilePathWarning;
                        break;
                    case "アラート":
                    case "Red":
                    case "red":
                        statusImage = _FilePathError;
                        break;
                    case "不明":
                    case "Unknown":
                    case "unknown":
                        statusImage = _FilePathUnknown;
                        break;
                    default:
                        statusImage = _FilePathTransparency;
                        break;
                }
                tableRow = tableRow.Replace("<![CDATA[Hardware.Table.Row.Group]]>", MhtmlFile.ToEscapeString(hardware.GroupName));
                tableRow = tableRow.Replace("<![CDATA[Hardware.Table.Row.Sensor]]>", MhtmlFile.ToEscapeString(hardware.Name));
                tableRow = tableRow.Replace("<![CDATA[Hardware.Table.Row.Status.Image.Label]]>", MhtmlFile.ToEscapeString(hardware.State));
                // Only the file name of the icon's temp path is written.
                tableRow = tableRow.Replace("<![CDATA[Hardware.Table.Row.Status.Image]]>", MhtmlFile.ToEscapeString(Path.GetFileName(statusImage)));
                tableRow = tableRow.Replace("<![CDATA[Hardware.Table.Row.Status]]>", MhtmlFile.ToEscapeString(hardware.State));
                tableRow = tableRow.Replace("<![CDATA[Hardware.Table.Row.ReadValue]]>", MhtmlFile.ToEscapeString(hardware.CurrentReading));
                index++;
            }
            // Rowspan is filled after the loop with the group's size, so a group of three sensors
            // spans three rows.
            tableRow = tableRow.Replace("<![CDATA[Hardware.Table.Row.Group.Rowspan]]>", MhtmlFile.ToEscapeString(Convert.ToString(hardwareList.Count)));
            hardwareInfo.Append(tableRow);
        }

    }
}
