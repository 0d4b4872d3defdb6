/*
 * Builds a single MHTML report from archived monitoring data in one locked pass. It opens an
 * archive backend chosen by the connection mode and loads a comment template whose two maps supply
 * placeholder text and styles. It then creates one sheet object per report section. Selected
 * sheets run three phases over a shared HTML string, with every selected sheet finishing a phase
 * before the next phase starts, and unselected sheets then strip their sections. The filled
 * stylesheet and page are added to a shared MhtmlFile and saved under a name that does not clash
 * with existing files. Setting Abort from another thread makes Creater return false at its next
 * check, and WaitForFinished blocks until Creater releases the lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BomVmReportCreater
{
    class ReportCreater
    {
        /// <summary>
        /// Polled between the steps of Creater; once it is true, Creater returns false at the next
        /// check instead of finishing, so no report is saved.
        /// </summary>
        public bool Abort = false;
        private Property _Property = null;
        private BomVmCommon.ArchiveDb _ArchiveDb = null;
        private MhtmlFile _MhtmlFile = null;
        private CommentTemplate _CommentTemplate = null;
        private BomVmCommon.ChartDataCreator _ChartDataCreator = null;

        /// <summary>
        /// Held for the whole of Creater; WaitForFinished takes it only to wait until a running
        /// Creater releases it.
        /// </summary>
        private object _lock;
        public ReportCreater(Property property)
        {
            _Property = property;
            _ArchiveDb = null;
            // One MhtmlFile is shared by every sheet and by Creater, which all add their parts to
            // it before Creater saves it.
            _MhtmlFile = new MhtmlFile();
            _CommentTemplate = new CommentTemplate();
            _ChartDataCreator = null;
            _lock = new object();
        }

        /// <summary>
        /// Returns true after saving the report and false when Abort stopped it; a null or empty
        /// target list throws instead.
        /// </summary>
        public bool Creater()
        {
            lock (_lock)
            {
                Console.WriteLine(Properties.Resources.MSG_TASK_CONNECT_DB);
                // The connection mode decides the archive backend: a local or remote helper keyed
                // by the instance id, or a direct archive server connection.
                switch (_Property.ConnectionMode)
                {
                    case Property.ConnectionType.CM_LOCAL_HELPER:
                        _ArchiveDb = new BomVmCommon.ArchiveDbHelper(_Property.BomInstanceId);
                        break;
                    case Property.ConnectionType.CM_REMOTE_HELPER:
                        _ArchiveDb = new BomVmCommon.ArchiveDbHelper(_Property.BomInstanceId, _Property.Server, _Property.HelperPort, _Property.UserMode, _Property.Password);
                        break;
                    case Property.ConnectionType.CM_ARCHIVE_SERVER:
                        _ArchiveDb = new BomVmCommon.ArchiveDbArchiveServer(_Property.SourceComputer, _Property.BomInstanceId, _Property.Server, "bom6_archive", _Property.User, _Property.PasswordPlain, 5, _Property.SqlCommandTimeout);
                        break;
                }
                _ChartDataCreator = new BomVmCommon.ChartDataCreator(_ArchiveDb);

                // Targets drive both the performance sheets and the task count; a null or empty
                // list is fatal, and the backend's last error is appended to the message.
                List<BomVmCommon.ArchiveDb.Target> targetList = _ArchiveDb.GetTargets();
                if (targetList == null || targetList.Count == 0)
                {
                    throw new Exception(Properties.Resources.ERROR_NO_DATA + _ArchiveDb.LastErrorMessage);
                }
                if (Abort)
                {
                    return false;
                }
                // The total counts one step for connecting, three per selected sheet and one for
                // saving, matching the progress writes below; the first step is printed right away
                // for the connection.
                int numberOfTask = GetNumberOfTask(_Property.SheetList, targetList, _Property.VmNameList);
                int taskCounter = 0;
                Console.Write("({0}/{1})\r", ++taskCounter, numberOfTask);

                Console.WriteLine(Properties.Resources.MSG_TASK_LOAD_FILE, _Property.CommentTemplateFile);
                _CommentTemplate.Load(_Property.CommentTemplateFile);
                Dictionary<string, string> objectionMap = _CommentTemplate.ObjectionMap;
                Dictionary<string, string> styleMap = _CommentTemplate.StyleMap;

                // The font exists only when the template's style map names Font.Generic, and only
                // the summary sheet receives it; otherwise the summary sheet gets null.
                System.Drawing.Font font = null;
                if (styleMap.ContainsKey("Font.Generic"))
                {
                    font = new System.Drawing.Font(styleMap["Font.Generic"], 1.0f);
                }

                // A positive configured interval wins; zero or a negative value falls back to one
                // derived from the length of the period.
                int samlingInterval = _Property.SamplingInterval;
                if (samlingInterval <= 0)
                {
                    samlingInterval = CalculateSamplingInterval(_Property.PeriodBegin, _Property.PeriodEnd);
                }

                if (Abort)
                {
                    return false;
                }

                // Every section gets a sheet object. Selected ones go to the enabled list and run
                // their phases, while the rest go to the disabled list only so that Remove can
                // strip their section from the page. A null SheetList selects every section.
                List<Sheet> sheetEnableList = new List<Sheet>();
                List<Sheet> sheetDisableList = new List<Sheet>();

                if (_Property.SheetList == null || _Property.SheetList.Contains("Summary"))
                {   // サマリのシート生成
                    sheetEnableList.Add(new SheetSummary(_MhtmlFile, _ChartDataCreator, _Property, objectionMap, styleMap, targetList, samlingInterval, font));
                }
                else
                {
                    sheetDisableList.Add(new SheetSummary(_MhtmlFile, _ChartDataCreator, _Property, objectionMap, styleMap, targetList, samlingInterval, font));
                }

                if (_Property.SheetList == null || _Property.SheetList.Contains("VmList"))
                {   // 仮想マシンのシート生成
                    sheetEnableList.Add(new SheetVmList(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap));
                }
                else
                {
                    sheetDisableList.Add(new SheetVmList(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap));
                }

                if (_Property.SheetList == null || _Property.SheetList.Contains("System"))
                {   // システムのシート生成
                    sheetEnableList.Add(new SheetSystem(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap));
                }
                else
                {
                    sheetDisableList.Add(new SheetSystem(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap));
                }

                if (_Property.SheetList == null || _Property.SheetList.Contains("Hardware"))
                {   // ハードウェアのシート生成
                    sheetEnableList.Add(new SheetHardware(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap));
                }
                else
                {
                    sheetDisableList.Add(new SheetHardware(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap));
                }

                bool isSheetPerformance = false;
                if (_Property.SheetList == null || _Property.SheetList.Contains("Performance"))
                {   // 性能のシート生成
                    // One performance sheet is made per target whose name is empty or appears in
                    // VmNameList, and a null VmNameList admits all targets. If none qualify, a
                    // single sheet with an empty Target is queued for removal instead.
                    foreach (BomVmCommon.ArchiveDb.Target target in targetList)
                    {
                        if (target.Name.Length == 0 || _Property.VmNameList == null || _Property.VmNameList.Contains(target.Name))
                        {
                            sheetEnableList.Add(new SheetPerformancce(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap, target, _Property.CounterGroupList, samlingInterval));
                            isSheetPerformance = true;
                        }
                    }
                }
                if (!isSheetPerformance)
                {
                    sheetDisableList.Add(new SheetPerformancce(_MhtmlFile, _ChartDataCreator, objectionMap, styleMap, new BomVmCommon.ArchiveDb.Target(), _Property.CounterGroupList, samlingInterval));
                }

                // The HTML template is passed by reference through every sheet phase, so each
                // phase sees the edits of all earlier ones.
                string html = Properties.Resources.template_main;
                string style = Properties.Resources.template_style;

                if (Abort)
                {
                    return false;
                }
                // Each phase runs over all enabled sheets before the next phase begins, so every
                // sheet has finished Preprocessing before any sheet edits the HTML.
                foreach (Sheet sheet in sheetEnableList)
                {
                    Console.Write("({0}/{1})\r", ++taskCounter, numberOfTask);
                    Console.WriteLine(Properties.Resources.MSG_TASK_SHEET_PREPROCESSING, sheet.Name);
                    DateTime dateTimeSheetBegin = DateTime.Now;
                    sheet.Preprocessing(_Property.PeriodBegin, _Property.PeriodEnd);
                    if (Abort)
                    {
                        return false;
                    }
                }
                foreach (Sheet sheet in sheetEnableList)
                {
                    Console.Write("({0}/{1})\r", ++taskCounter, numberOfTask);
                    Console.WriteLine(Properties.Resources.MSG_TASK_SHEET_MAINPROCESSING, sheet.Name);
                    DateTime dateTimeSheetBegin = DateTime.Now;
                    sheet.Mainprocessing(ref html);
                    if (Abort)
                    {
                        return false;
                    }
                }
                foreach (Sheet sheet in sheetEnableList)
                {
                    Console.Write("({0}/{1})\r", ++taskCounter, numberOfTask);
                    Console.WriteLine(Properties.Resources.MSG_TASK_SHEET_POSTPROCESSING, sheet.Name);
                    DateTime dateTimeSheetBegin = DateTime.Now;
                    sheet.Postprocessing(ref html);
                    if (Abort)
                    {
                        return false;
                    }
                }
                foreach (Sheet sheet in sheetDisableList)
                {
                    DateTime dateTimeSheetBegin = DateTime.Now;
                    sheet.Remove(ref html);
                    if (Abort)
                    {
                        return false;
                    }
                }

                foreach (KeyValuePair<string, string> keyValue in objectionMap)
                {
                    style = style.Replace("/*[" + keyValue.Key + "]*/", keyValue.Value);
                }
                foreach (KeyValuePair<string, string> keyValue in styleMap)
                {
                    style = style.Replace("/*[" + keyValue.Key + "]*/", keyValue.Value);
                }
                {
                    // The stylesheet is written to a randomly named file in the current directory,
                    // added to the MHTML and then deleted. Its random name is recorded under
                    // StyleSheet so that the page placeholder can refer to that part.
                    // Dictionary.Add throws if the template already defines StyleSheet.
                    string tempFilename = Path.GetRandomFileName();
                    using (StreamWriter sw = new StreamWriter(tempFilename, false, Encoding.UTF8))
                    {
                        sw.Write(style);
                    }
                    _MhtmlFile.Add(tempFilename, "text/css");
                    File.Delete(tempFilename);
                    objectionMap.Add("StyleSheet", tempFilename);
                }

                // The host name is the display name of a target with an empty Name. If several
                // such targets exist the last one wins, and with none it stays empty. The targets
                // are fetched again through the chart data creator's archive.
                string hostName = "";
                DateTime beginDateTime = _Property.PeriodBegin;
                DateTime endDateTime = _Property.PeriodEnd;
                {
                    List<BomVmCommon.ArchiveDb.Target> targetsList = _ChartDataCreator.Archive.GetTargets();
                    if (targetsList != null)
                    {
                        foreach (BomVmCommon.ArchiveDb.Target target in targetsList)
                        {
                            if (target.Name.Length == 0)
                            {
                                hostName = target.DisplayName;
                            }
                        }
                    }
                    objectionMap.Add("Header.HostName", hostName);
                    // Header.HostName and Header.Period are added the same way and throw if the
                    // template already has those keys; the period shows only the dates of its
                    // begin and end.
                    objectionMap.Add("Header.Period", string.Format("{0:yyyy/MM/dd}～{1:yyyy/MM/dd}", beginDateTime, endDateTime));

                    // Text values are inserted as they are, while style values pass through
                    // ToEscapeString; page placeholders use the CDATA form, unlike the comment
                    // form used in the stylesheet.
                    foreach (KeyValuePair<string, string> keyValue in objectionMap)
                    {
                        html = html.Replace("<![CDATA[" + keyValue.Key + "]]>", keyValue.Value);
                    }
                    foreach (KeyValuePair<string, string> keyValue in styleMap)
                    {
                        html = html.Replace("<![CDATA[" + keyValue.Key + "]]>", MhtmlFile.ToEscapeString(keyValue.Value));
                    }

                    if (Abort)
                    {
                        return false;
                    }
                    {
                        // The finished page becomes the next MHTML part through the same write,
                        // add and delete sequence as the stylesheet.
                        string tempFilename = Path.GetRandomFileName();
                        using (StreamWriter sw = new StreamWriter(tempFilename, false, Encoding.UTF8))
                        {
                            sw.Write(html);
                        }
                        _MhtmlFile.Add(tempFilename, "text/html");
                        File.Delete(tempFilename);
                    }

                    string saveFilePath = null;
                    // Tries VmReport_ followed by the begin date and .mhtml, then the same name
                    // with (2), (3) and so on, and takes the first name that does not exist, so
                    // this loop never picks an existing report.
                    for (int reportCounter = 1; ; reportCounter++)
                    {
                        saveFilePath = Path.Combine(_Property.OutputDirectory, string.Format("VmReport_{0:yyyyMMdd}{1}.mhtml", _Property.PeriodBegin, reportCounter == 1 ? "" : "(" + reportCounter.ToString() + ")"));
                        if (!File.Exists(saveFilePath))
                        {
                            break;
                        }
                    }

                    Console.Write("({0}/{1})\r", ++taskCounter, numberOfTask);
                    Console.WriteLine(Properties.Resources.MSG_TASK_SAVE_REPORT, saveFilePath);

                    _MhtmlFile.Save(saveFilePath);

                    return true;
                }
            }
        }

        /// <summary>
        /// Returns once no Creater call holds the lock; together with Abort, this lets a caller
        /// stop a run and wait for it to end.
        /// </summary>
        public void WaitForFinished()
        {
            lock (_lock)
            {
            }
        }

        /// <summary>
        /// 総タスク数を取得する。
        /// </summary>
        /// <param name="sheetNameList">生成するシート名リスト</param>
        /// <param name="targetList">対象VMリスト</param>
        /// <param name="vmNameList">生成対象VM名（VM名を絞っている場合）</param>
        /// <returns>総タスク数</returns>
        private int GetNumberOfTask(List<string> sheetNameList, List<BomVmCommon.ArchiveDb.Target> targetList, List<string> vmNameList)
        {
            // Mirrors the sheet selection in Creater. For example, with SheetList null, one VM
            // target and one host target whose Name is empty, the count is 1 + 4×3 + 2×3 + 1 = 20.
            int numberOfTask = 0;
            numberOfTask++;
            if (sheetNameList == null || sheetNameList.Contains("Summary"))
            {   // サマリのシート生成
                numberOfTask += 3;
            }
            if (sheetNameList == null || sheetNameList.Contains("VmList"))
            {   // 仮想マシンのシート生成
                numberOfTask += 3;
            }
            if (sheetNameList == null || sheetNameList.Contains("System"))
            {   // システムのシート生成
                numberOfTask += 3;
            }
            if (sheetNameList == null || sheetNameList.Contains("Hardware"))
            {   // ハードウェアのシート生成
                numberOfTask += 3;
            }
            if (sheetNameList == null || sheetNameList.Contains("Performance"))
            {
                foreach (BomVmCommon.ArchiveDb.Target target in targetList)
                {
                    if (target.Name.Length == 0 || _Property.VmNameList == null || _Property.VmNameList.Contains(target.Name))
                    {
                        numberOfTask += 3;
                    }
                }
            }
            numberOfTask++;
            return numberOfTask;
        }

        /// <summary>
        /// Picks the smallest step in the table, in minutes, that leaves fewer than 200 samples
        /// over the period, and returns it in seconds. For a three-day period of 4320 minutes, the
        /// 1, 2, 5, 10 and 15 minute steps all give 200 or more samples while 30 gives 144, so the
        /// result is 1800. A period too long for every step returns 10080.
        /// </summary>
        private int CalculateSamplingInterval(DateTime beginDateTime, DateTime endDateTime)
        {
            TimeSpan timeSpan = endDateTime - beginDateTime;
            int[] intervalTable = { 1, 2, 5, 10, 15, 30, 60, 120, 240, 360, 720, 1440, 2880 };
            foreach (int stepMinutes in intervalTable)
            {
                if (timeSpan.TotalMinutes / stepMinutes < 200)
                {
                    return stepMinutes * 60;
                }
            }
            return 10080;
        }
    }
}
