/*
 * Builds one performance section for a single target. Preprocessing picks the target's counters,
 * limited to the given groups when a list is set, and loads their series for the period.
 * Mainprocessing then emits, for each counter, a chart of its instances and one row per instance
 * with maximum, minimum and average. The filled section goes in before the Performance.Format
 * block. Because that block stays in place, one object per target each adds its own section and
 * menu entry, in the order the objects run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BomVmCommon;

namespace BomVmReportCreater
{
    /// <summary>
    /// パフォーマンス情報: 一つの対象の、カウンター毎のグラフと、インスタンス毎の最大・最小・平均
    /// 対象毎に Performance.Format の書式から区画を作る。counterGroupList が null の場合は、すべてのカウンターグループ
    /// </summary>
    class SheetPerformancce : Sheet
    {
        private MhtmlFile _MhtmlFile = null;
        private ChartDataCreator _ChartDataCreator = null;
        private ArchiveDb.Target _Target;
        private List<string> _CounterGroupList;
        private int _SamplingInterval;
        private DateTime _BeginDateTime;
        private DateTime _EndDateTime;
        /// <summary>
        /// One entry per counter ID for this target, in the order the archive listed them; this
        /// sets the order of counters in the section.
        /// </summary>
        private List<ArchiveDb.CounterData> _CounterList;
        /// <summary>
        /// Series keyed by target, counter ID and instance; it stays empty when no counter matched
        /// or the series query returned null.
        /// </summary>
        private Dictionary<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData> _SeriesMap;

        public SheetPerformancce(MhtmlFile mhtmlFile, ChartDataCreator chartDataCreator, Dictionary<string, string> objectionMap, Dictionary<string, string> styleMap, ArchiveDb.Target target, List<string> counterGroupList, int samplingInterval)
        {
            _MhtmlFile = mhtmlFile;
            _ChartDataCreator = chartDataCreator;
            _Target = target;
            _CounterGroupList = counterGroupList;
            _SamplingInterval = samplingInterval;
            _CounterList = new List<ArchiveDb.CounterData>();
            _SeriesMap = new Dictionary<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData>();
            // Menu label L and target display name T give "L (T)"; a missing label leaves " (T)".
            Name = string.Format("{0} ({1})", objectionMap.ContainsKey("Menu.Performance") ? objectionMap["Menu.Performance"] : "", target.DisplayName);
        }

        public override void Preprocessing(DateTime beginDateTime, DateTime endDateTime)
        {
            _BeginDateTime = beginDateTime;
            _EndDateTime = endDateTime;
            List<ArchiveDb.CounterData> counterList = _ChartDataCreator.Archive.GetPerformanceCounterInfo();
            if (counterList == null)
            {
                // With no counter info the list stays empty, and Mainprocessing still inserts a
                // section with no counters.
                return;
            }
            foreach (ArchiveDb.CounterData counter in counterList)
            {
                // カウンターはインスタンス毎にあるので、カウンターIDで一つにする
                if ((counter.Target == _Target.Name) && ((_CounterGroupList == null) || _CounterGroupList.Contains(counter.GroupName))
                    && !_CounterList.Exists(data => data.CounterId == counter.CounterId))
                {
                    _CounterList.Add(counter);
                }
            }
            if (_CounterList.Count == 0)
            {
                return;
            }
            // Passes null for the instance list; a null result keeps the existing empty map, so
            // Mainprocessing can iterate without null checks.
            _SeriesMap = _ChartDataCreator.CreatePerformaceSeries(new List<string> { _Target.Name }, _CounterList.ConvertAll(counter => counter.CounterId), null, beginDateTime, endDateTime, _SamplingInterval) ?? _SeriesMap;
        }

        public override void Mainprocessing(ref string html)
        {
            Match match = MatchFormat(html, "Performance.Format");
            Match matchCounter = MatchFormat(html, "Performance.Counter.Format");
            Match matchRow = MatchFormat(html, "Performance.Row.Format");
            // All three blocks are required; if any is missing, neither the section nor the menu
            // entry is added.
            if (!match.Success || !matchCounter.Success || !matchRow.Success)
            {
                return;
            }
            StringBuilder counterInfo = new StringBuilder();
            foreach (ArchiveDb.CounterData counter in _CounterList)
            {
                Dictionary<string, ChartDataCreator.ChartData> lines = new Dictionary<string, ChartDataCreator.ChartData>();
                StringBuilder rowInfo = new StringBuilder();
                // Scans the whole map for each counter and collects the series of every instance
                // of that counter in map order.
                foreach (KeyValuePair<ChartDataCreator.PerformaceChartKey, ChartDataCreator.ChartData> series in _SeriesMap)
                {
                    if (series.Key.CounterId != counter.CounterId)
                    {
                        continue;
                    }
                    // インスタンス "" は対象全体
                    string instance = (series.Key.Instance.Length == 0) ? counter.CounterName : series.Key.Instance;
                    // Indexer assignment instead of Add, so two series with the same label keep
                    // the later one and do not throw.
                    lines[instance] = series.Value;
                    List<double> values = series.Value.ChartSeries.Points.Select(point => point.YValues[0]).ToList();
                    rowInfo.Append(Fill(matchRow.Groups[1].Value, "Performance.Row", key =>
                    {
                        switch (key)
                        {
                            case "Instance":
                                return instance;
                            case "Max":
                                // Max, Min and Average throw on an empty sequence, so a series
                                // without points gives "" for all three.
                                return (values.Count == 0) ? "" : values.Max().ToString("0.##");
                            case "Min":
                                return (values.Count == 0) ? "" : values.Min().ToString("0.##");
                            case "Average":
                                return (values.Count == 0) ? "" : values.Average().ToString("0.##");
                        }
                        // Any other key keeps its placeholder.
                        return null;
                    }));
                }
                // Title has the form "group.counter [unit]" and also becomes the escaped counter
                // heading.
                string title = string.Format("{0}.{1} [{2}]", counter.GroupName, counter.CounterName, counter.UnitsString);
                string chart = AddChart(_MhtmlFile, title, lines, _BeginDateTime, _EndDateTime, null);
                // The rows are spliced in first, and Fill supplies only the chart name. The bare
                // Performance.Counter placeholder has no key after the prefix, so Fill's pattern
                // skips it and the title replaces it afterwards.
                counterInfo.Append(Fill(matchCounter.Groups[1].Value.Replace("<![CDATA[Performance.Counter.Rows]]>", rowInfo.ToString()), "Performance.Counter", key => (key == "Chart") ? chart : null)
                                   .Replace("<![CDATA[Performance.Counter]]>", MhtmlFile.ToEscapeString(title)));
            }
            string sheetInfo = match.Groups[1].Value.Replace("<![CDATA[Performance.Counters]]>", counterInfo.ToString());
            // The same "Performance." + target name string is passed to AddMenu as the item below.
            sheetInfo = sheetInfo.Replace("<![CDATA[Performance.Id]]>", MhtmlFile.ToEscapeString("Performance." + _Target.Name));
            sheetInfo = sheetInfo.Replace("<![CDATA[Performance.Title]]>", MhtmlFile.ToEscapeString(Name));
            // Inserting before the format block leaves the block in place for the next target's
            // sheet.
            html = html.Insert(match.Index, sheetInfo);
            AddMenu(ref html, "Performance." + _Target.Name, MhtmlFile.ToEscapeString(Name));
        }

        public override void Remove(ref string html)
        {
            RemoveSection(ref html, "PERFORMANCE");
        }
    }
}
