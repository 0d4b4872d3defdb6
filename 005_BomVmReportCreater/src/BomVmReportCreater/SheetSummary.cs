/*
 * Produces the summary table and four usage charts covering all targets. Preprocessing takes the
 * CPU, memory, disk and network counter IDs from Property and, for each kind, loads every target's
 * whole-target series (instance ""). Mainprocessing appends one table row per target with the
 * average for each kind. It then replaces each Summary.Chart.<kind> placeholder with the name of a
 * chart that has one line per target. The series are keyed by display name, which the table lookup
 * and the chart legend share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms.DataVisualization.Charting;
using BomVmCommon;

namespace BomVmReportCreater
{
    /// <summary>
    /// サマリ: 各対象の CPU、メモリ、ディスク、ネットワークの使用量（-cpuid, -memoryid, -diskid, -networkid のカウンター）の
    /// 平均値の表と、期間中のグラフ
    /// </summary>
    class SheetSummary : Sheet
    {
        private MhtmlFile _MhtmlFile = null;
        private ChartDataCreator _ChartDataCreator = null;
        private Property _Property = null;
        private List<ArchiveDb.Target> _TargetList;
        private int _SamplingInterval;
        private Font _Font;
        private DateTime _BeginDateTime;
        private DateTime _EndDateTime;

        /// <summary>
        /// key: Cpu, Memory, Disk, Network; value: 対象の表示名, 系列
        /// </summary>
        private Dictionary<string, Dictionary<string, ChartDataCreator.ChartData>> _ChartMap;
        /// <summary>
        /// Unit string and chart title for each kind key, both set in Preprocessing from the
        /// counter info.
        /// </summary>
        private Dictionary<string, string> _UnitMap;
        private Dictionary<string, string> _TitleMap;

        public SheetSummary(MhtmlFile mhtmlFile, ChartDataCreator chartDataCreator, Property property, Dictionary<string, string> objectionMap, Dictionary<string, string> styleMap, List<ArchiveDb.Target> targetList, int samplingInterval, Font font)
        {
            _MhtmlFile = mhtmlFile;
            _ChartDataCreator = chartDataCreator;
            _Property = property;
            _TargetList = targetList;
            _SamplingInterval = samplingInterval;
            _Font = font;
            _ChartMap = new Dictionary<string, Dictionary<string, ChartDataCreator.ChartData>>();
            _UnitMap = new Dictionary<string, string>();
            _TitleMap = new Dictionary<string, string>();
            Name = objectionMap.ContainsKey("Menu.Summary") ? objectionMap["Menu.Summary"] : "";
        }

        public override void Preprocessing(DateTime beginDateTime, DateTime endDateTime)
        {
            _BeginDateTime = beginDateTime;
            _EndDateTime = endDateTime;
            List<ArchiveDb.CounterData> counterList = _ChartDataCreator.Archive.GetPerformanceCounterInfo() ?? new List<ArchiveDb.CounterData>();
            List<string> targetNameList = _TargetList.ConvertAll(target => target.Name);
            // These kind names are the keys looked up by the row format and in the
            // Summary.Chart.<kind> placeholders.
            Dictionary<string, ulong> counterIdMap = new Dictionary<string, ulong> { { "Cpu", _Property.CpuId }, { "Memory", _Property.MemoryId }, { "Disk", _Property.DiskId }, { "Network", _Property.NetworkId } };
            foreach (KeyValuePair<string, ulong> counterId in counterIdMap)
            {
                ArchiveDb.CounterData counter = counterList.Find(data => data.CounterId == counterId.Value);
                _UnitMap[counterId.Key] = counter.UnitsString ?? "";
                _TitleMap[counterId.Key] = string.Format("{0}.{1} [{2}]", counter.GroupName, counter.CounterName, counter.UnitsString);
                // The chart dictionary is created before the series query, so a kind whose query
                // returns null still gets a chart showing only its axes.
                _ChartMap[counterId.Key] = new Dictionary<string, ChartDataCreator.ChartData>();

                // Queries all targets at once, but only instance "", which is the value for the
                // target as a whole.
                Dictionary<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData> series = _ChartDataCreator.CreatePerformaceSeries(targetNameList, new List<ulong> { counterId.Value }, new List<string> { "" }, beginDateTime, endDateTime, _SamplingInterval);
                if (series == null)
                {
                    continue;
                }
                foreach (ArchiveDb.Target target in _TargetList)
                {
                    foreach (KeyValuePair<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData> data in series)
                    {
                        if (data.Key.Target == target.Name)
                        {
                            // Keyed by display name, so two targets with the same display name
                            // keep the later series.
                            _ChartMap[counterId.Key][target.DisplayName] = data.Value;
                        }
                    }
                }
            }
        }

        public override void Mainprocessing(ref string html)
        {
            Match match = MatchFormat(html, "Summary.Table.Row.Format");
            if (!match.Success)
            {
                return;
            }
            StringBuilder summaryInfo = new StringBuilder();
            foreach (ArchiveDb.Target target in _TargetList)
            {
                summaryInfo.Append(Fill(match.Groups[1].Value, "Summary.Table.Row", key =>
                {
                    if (key == "Target")
                    {
                        return target.DisplayName;
                    }
                    // Missing targets, keys that are not kinds and empty series give "" rather
                    // than null, so no placeholder with this prefix is left in a row.
                    if (!_ChartMap.ContainsKey(key) || !_ChartMap[key].ContainsKey(target.DisplayName) || (_ChartMap[key][target.DisplayName].ChartSeries.Points.Count == 0))
                    {
                        return "";
                    }
                    // Average of the sampled values with up to two decimals, for example values 10
                    // and 15 with unit "%" give "12.5 %".
                    return string.Format("{0:0.##} {1}", _ChartMap[key][target.DisplayName].ChartSeries.Points.Average(point => point.YValues[0]), _UnitMap[key]);
                }));
            }
            // The rows are built as one string and inserted after the format block, so they appear
            // in target list order.
            html = html.Insert(match.Index + match.Length, summaryInfo.ToString());

            foreach (string key in _ChartMap.Keys)
            {
                // A chart is drawn for every kind even when it has no series; only the font's
                // family is used.
                html = html.Replace("<![CDATA[Summary.Chart." + key + "]]>", MhtmlFile.ToEscapeString(AddChart(_MhtmlFile, _TitleMap[key], _ChartMap[key], _BeginDateTime, _EndDateTime, _Font)));
            }
            AddMenu(ref html, "Summary", Name);
        }

        public override void Remove(ref string html)
        {
            RemoveSection(ref html, "SUMMARY");
        }
    }
}
