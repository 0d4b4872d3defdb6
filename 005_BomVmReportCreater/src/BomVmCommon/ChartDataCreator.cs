/*
 * Turns Archive DB time series into chart Series objects, one per counter, storage device or
 * hardware sensor, each keyed by a small value struct. Each public method fetches raw records from
 * Archive, groups them into per-key lists of (time, value) pairs and passes each list to
 * CreateChartData. That method can average values into fixed time slots and converts times to OLE
 * Automation dates. Performance counters are already sampled by the database query, so they are
 * plotted with interval 0, while storage and sensor readings are bucketed here. A null from an
 * archive query is returned as null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace BomVmCommon
{
    /// <summary>
    /// Archive DB のデータからチャートの系列を作成する
    /// 系列の点は X:時刻(OADate)、Y:値
    /// </summary>
    public class ChartDataCreator
    {
        /// <summary>
        /// 取得元の Archive DB
        /// </summary>
        public ArchiveDb Archive { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="archiveDb">取得元の Archive DB</param>
        public ChartDataCreator(ArchiveDb archiveDb)
        {
            // Every series method reads through this archive, which is stored as given.
            Archive = archiveDb;
        }

        /// <summary>
        /// パフォーマンスカウンタの系列を作成する
        /// </summary>
        /// <param name="targetNameList">対象名称リスト ※nullの場合は、すべて</param>
        /// <param name="counterIdList">パフォーマンスカウンタリスト ※nullの場合は、すべて</param>
        /// <param name="instanceList">カウンタインスタンスリスト ※nullの場合は、すべて</param>
        /// <param name="beginDateTime">開始時刻</param>
        /// <param name="endDateTime">終了時刻 ※nullの場合は、最新まで</param>
        /// <param name="samplingInterval">抜き取り間隔（秒指定）</param>
        /// <returns>カウンタ毎の系列。失敗した場合は null</returns>
        public Dictionary<PerformaceChartKey, ChartData> CreatePerformaceSeries(List<string> targetNameList, List<ulong> counterIdList, List<string> instanceList, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval)
        {
            // samplingInterval goes to the database query here, and CreateChartData below receives
            // 0 so the already sampled values are plotted one for one.
            var timelines = Archive.GetPerformanceTimelines(targetNameList, counterIdList, instanceList, beginDateTime, endDateTime, samplingInterval);
            if (timelines == null)
            {
                return null;
            }

            var result = new Dictionary<PerformaceChartKey, ChartData>();
            foreach (KeyValuePair<ArchiveDb.CounterKey, List<ArchiveDb.CounterValue>> timeline in timelines)
            {
                var points = timeline.Value.ConvertAll(value => new KeyValuePair<DateTime, double>(value.Time, value.Value));
                // The key copies the target, counter ID and instance of the archive's key;
                // Dictionary.Add throws ArgumentException if two timelines produce an equal key.
                result.Add(new PerformaceChartKey(timeline.Key.Target, timeline.Key.CounterId, timeline.Key.Instance),
                           CreateChartData(points, beginDateTime, endDateTime, 0));
            }
            return result;
        }

        /// <summary>
        /// ホストストレージ（データストア）の使用率[%]の系列を作成する
        /// </summary>
        /// <param name="nameList">デバイス名リスト ※nullの場合は、すべて</param>
        public Dictionary<StorageChartKey, ChartData> CreateHostStorageSeries(List<string> nameList, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval)
        {
            // The archive query takes no sampling interval; device-name filtering and slot
            // averaging both happen in CreateStorageSeries.
            return CreateStorageSeries(Archive.GetHostStorageTimelines(beginDateTime, endDateTime), nameList, beginDateTime, endDateTime, samplingInterval);
        }

        /// <summary>
        /// ゲストストレージ（ドライブ）の使用率[%]の系列を作成する
        /// </summary>
        /// <param name="targetNameList">対象GUEST名称リスト ※nullの場合は、すべて</param>
        /// <param name="nameList">デバイス名リスト ※nullの場合は、すべて</param>
        public Dictionary<StorageChartKey, ChartData> CreateGuestStrageSeries(List<string> targetNameList, List<string> nameList, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval)
        {
            // Only the guest query filters by target name; device-name filtering and sampling then
            // run in CreateStorageSeries exactly as for host storage.
            return CreateStorageSeries(Archive.GetGuestStorageTimelines(targetNameList, beginDateTime, endDateTime), nameList, beginDateTime, endDateTime, samplingInterval);
        }

        /// <summary>
        /// ハードウェアセンサーの現在値の系列を作成する（数値を読めない現在値は除く）
        /// </summary>
        public Dictionary<SensorChartKey, ChartData> CreateHardwareStatusSeries(DateTime beginDateTime, DateTime? endDateTime, int samplingInterval)
        {
            var timelines = Archive.GetHardwareTimelines(beginDateTime, endDateTime);
            if (timelines == null)
            {
                return null;
            }

            var pointsMap = new Dictionary<SensorChartKey, List<KeyValuePair<DateTime, double>>>();
            // Timestamps are sorted first so each sensor's list is built in ascending time order,
            // which CreateChartData needs in order to merge neighbouring values into one slot.
            var times = new List<DateTime>(timelines.Keys);
            times.Sort();
            foreach (DateTime time in times)
            {
                foreach (ArchiveDb.Hardware hardware in timelines[time])
                {
                    string unit;
                    // A null unit marks a reading with no numeric value. Such readings are
                    // skipped, so a sensor with no readable value at any time gets no series at
                    // all.
                    double value = Utils.HardwareValueFromCurrentReading(hardware.CurrentReading, out unit);
                    if (unit == null)
                    {
                        continue;
                    }
                    // Readings are grouped by group name and sensor name; two keys are equal when
                    // both strings are equal.
                    var key = new SensorChartKey(hardware.GroupName, hardware.Name);
                    if (!pointsMap.ContainsKey(key))
                    {
                        pointsMap.Add(key, new List<KeyValuePair<DateTime, double>>());
                    }
                    pointsMap[key].Add(new KeyValuePair<DateTime, double>(time, value));
                }
            }

            var result = new Dictionary<SensorChartKey, ChartData>();
            foreach (var points in pointsMap)
            {
                result.Add(points.Key, CreateChartData(points.Value, beginDateTime, endDateTime, samplingInterval));
            }
            return result;
        }

        /// <summary>
        /// Shared by host and guest storage. It filters by device name, turns each record into a
        /// used-space percentage and builds one series per target and device. Records are appended
        /// in list order, so the list must already be in time order for slot averaging to merge
        /// them.
        /// </summary>
        private Dictionary<StorageChartKey, ChartData> CreateStorageSeries(List<ArchiveDb.Storage> storages, List<string> nameList, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval)
        {
            if (storages == null)
            {
                return null;
            }

            var pointsMap = new Dictionary<StorageChartKey, List<KeyValuePair<DateTime, double>>>();
            foreach (ArchiveDb.Storage storage in storages)
            {
                // A null nameList keeps every device; otherwise List.Contains needs an exact,
                // case-sensitive match.
                if ((nameList != null) && !nameList.Contains(storage.Name))
                {
                    continue;
                }
                var key = new StorageChartKey(storage.Target, storage.Name);
                if (!pointsMap.ContainsKey(key))
                {
                    pointsMap.Add(key, new List<KeyValuePair<DateTime, double>>());
                }
                // Used percentage is 100 × (Capacity − FreeSpace) / Capacity, so a capacity of 200
                // with 50 free gives 75. A zero capacity is plotted as 0 instead of dividing by
                // zero.
                double used = (storage.Capacity == 0) ? 0 : 100.0 * (storage.Capacity - storage.FreeSpace) / storage.Capacity;
                pointsMap[key].Add(new KeyValuePair<DateTime, double>(storage.Time, used));
            }

            var result = new Dictionary<StorageChartKey, ChartData>();
            foreach (var points in pointsMap)
            {
                result.Add(points.Key, CreateChartData(points.Value, beginDateTime, endDateTime, samplingInterval));
            }
            return result;
        }

        /// <summary>
        /// 時刻順の値から系列を作る
        /// </summary>
        /// <param name="samplingInterval">抜き取り間隔（秒指定）。-1:1分単位、0:すべての値、それ以外はその秒数毎の平均値</param>
        private ChartData CreateChartData(List<KeyValuePair<DateTime, double>> points, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval)
        {
            // 抜き取りの区切りは Archive DB と同じく time_t の倍数
            ulong interval = (ulong)((samplingInterval < 0) ? 60 : samplingInterval);
            // Any negative interval becomes 60 seconds, not only -1. With interval 300 and points
            // at time_t 1000, 1100, 1250 and 1300, the slots are 3, 3, 4 and 4. The first two
            // values are averaged and plotted at 900 (3 × 300), and the last two at 1200.
            Series series = new Series();
            series.XValueType = ChartValueType.DateTime;

            // The index advances only inside the do-while, which always consumes at least one
            // point, so the loop ends; an empty list gives an empty series.
            for (int i = 0; i < points.Count; )
            {
                // 同じ抜き取り間隔に入る値を平均する
                DateTime time = points[i].Key;
                // Slots are whole multiples of the interval in seconds since the Unix epoch, so
                // slot edges fall at the same instants for every series wherever its data starts.
                ulong slot = (interval == 0) ? 0 : Utils.ToTime_t(time) / interval;
                double sum = 0;
                int count = 0;
                do
                {
                    sum += points[i++].Value;
                    count++;
                }
                while ((interval != 0) && (i < points.Count) && (Utils.ToTime_t(points[i].Key) / interval == slot));
                // With interval 0 the do-while stops after one value, so each point keeps its own
                // value and original time. Otherwise the averaged point is placed at the start of
                // its slot rather than at its first value's time.
                if (interval != 0)
                {
                    time = Utils.ToDateTimeFromTime_t(slot * interval);
                }
                // X is stored as an OLE Automation date to match XValueType DateTime.
                series.Points.Add(new DataPoint(time.ToOADate(), sum / count));
            }

            // Without an explicit end, the display range ends at the last point's time, which
            // relies on time order, or at the begin time when there are no points.
            DateTime endTime = endDateTime.HasValue ? endDateTime.Value
                             : (points.Count > 0) ? points[points.Count - 1].Key : beginDateTime;
            return new ChartData(series, beginDateTime, endTime);
        }

        /// <summary>
        /// チャートの系列と表示期間
        /// </summary>
        public class ChartData
        {
            /// <summary>
            /// Read-only holder that pairs the built series with its display range.
            /// </summary>
            public Series ChartSeries { get; private set; }
            public DateTime BeginTime { get; private set; }
            public DateTime EndTime { get; private set; }

            public ChartData(Series chartSeries, DateTime beginTime, DateTime endTime)
            {
                ChartSeries = chartSeries;
                BeginTime = beginTime;
                EndTime = endTime;
            }
        }

        /// <summary>
        /// パフォーマンスカウンタの系列のキー
        /// </summary>
        public struct PerformaceChartKey
        {
            /// <summary>
            /// Default struct equality compares all fields, so keys with the same target, counter
            /// ID and instance map to the same dictionary entry.
            /// </summary>
            public string Target;
            public ulong CounterId;
            public string Instance;

            public PerformaceChartKey(string target, ulong counterId, string instance)
            {
                Target = target;
                CounterId = counterId;
                Instance = instance;
            }
        }

        /// <summary>
        /// ストレージの系列のキー
        /// </summary>
        public struct StorageChartKey
        {
            /// <summary>
            /// Target and Name together identify one device of one host or guest.
            /// </summary>
            public string Target;
            public string Name;

            public StorageChartKey(string target, string name)
            {
                Target = target;
                Name = name;
            }
        }

        /// <summary>
        /// ハードウェアセンサーの系列のキー
        /// </summary>
        public struct SensorChartKey
        {
            public string GroupName;
            public string SensorName;

            public SensorChartKey(string groupName, string sensorName)
            {
                GroupName = groupName;
                SensorName = sensorName;
            }
        }
    }
}
