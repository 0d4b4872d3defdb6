/*
 * Defines the value types that carry archive data from BomVmCommon into the viewer: target
 * identity, chart keys, chart series with their time range, and summary rows for inventory,
 * performance, storage and hardware. ChartKey is the common dictionary key; each performance and
 * storage summary row builds one from its source record, and PerformanceInfo maps those keys to
 * ChartData. Equality of the keyed structs compares fields, and their == and != operators route
 * through Equals, so they work as dictionary keys by value. The Clone methods copy chart points so
 * that a copy's series can be changed without touching the original.
 */
using BomVmCommon;
using static BomVmCommon.ArchiveDb;
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace BomVmLogViewer
{
    /// <summary>
    /// Identifies a display target; equality and hashing use Name only, so two targets with the
    /// same Name but different DisplayName are equal.
    /// </summary>
    public struct ViewTarget
    {
        public string Name;
        public string DisplayName;
        public ViewTarget(string name, string displayName)
        {
            // TrimEnd with an empty array strips trailing white space, so a padded name such as
            // "vm01  " becomes "vm01" before it is compared.
            Name = name.TrimEnd(Array.Empty<char>());
            DisplayName = displayName.TrimEnd(Array.Empty<char>());
        }
        /// <summary>
        /// Copies the fields as they are, without the trimming the other constructor applies.
        /// </summary>
        public ViewTarget(BomVmCommon.ArchiveDb.Target target)
        {
            Name = target.Name;
            DisplayName = target.DisplayName;
        }
        /// <summary>
        /// A target with a null or empty Name counts as the host agent.
        /// </summary>
        public bool IsHostAgent()
        {
            return 0 == (Name ?? "").Length;
        }
        public override string ToString()
        {
            return DisplayName;
        }
        public override int GetHashCode()
        {
            // A null Name hashes like the empty string.
            return (Name ?? "").GetHashCode();
        }
        /// <summary>
        /// Compares Name only; an object of another type is never equal.
        /// </summary>
        public override bool Equals(object desc)
        {
            if (desc.GetType() != GetType())
            {
                return false;
            }
            return Name == ((ViewTarget)desc).Name;
        }
        public static bool operator ==(ViewTarget src, ViewTarget desc)
        {
            return src.Equals(desc);
        }
        public static bool operator !=(ViewTarget src, ViewTarget desc)
        {
            return !src.Equals(desc);
        }
    }
    public struct TargetStatus
    {
        // 電源状態 (runtime.powerState)
        public enum GUEST_POWER_STATUS
        {
            POWEROFF = 0,
            POWERON = 1,
            SUSPEND = 2,
        }
        public ViewTarget Target;
        public int PowerStatus;
        public TargetStatus(ViewTarget target, int powerStatus)
        {
            Target = target;
            PowerStatus = powerStatus;
        }
    }

    /// <summary>
    /// Key for chart dictionaries built from target, counter id and instance. Storage and sensor
    /// sources have no counter id and put UInt64.MaxValue in its place, so their keys differ only
    /// by TargetName and Instance.
    /// </summary>
    public struct ChartKey
    {
        public string TargetName;
        public UInt64 CounterId;
        public string Instance;

        public ChartKey(CounterData key)
        {
            TargetName = key.Target;
            CounterId = key.CounterId;
            Instance = key.Instance;
        }
        public ChartKey(CounterKey key)
        {
            TargetName = key.Target;
            CounterId = key.CounterId;
            Instance = key.Instance;
        }
        public ChartKey(Storage key)
        {
            TargetName = key.Target;
            CounterId = UInt64.MaxValue;
            Instance = key.Name;
        }
        public ChartKey(BomVmCommon.ChartDataCreator.PerformaceChartKey key)
        {
            TargetName = key.Target;
            CounterId = key.CounterId;
            Instance = key.Instance;
        }
        public ChartKey(BomVmCommon.ChartDataCreator.StorageChartKey key)
        {
            TargetName = key.Target;
            CounterId = UInt64.MaxValue;
            Instance = key.Name;
        }
        /// <summary>
        /// Sensor keys put the sensor group in TargetName and the sensor name in Instance.
        /// </summary>
        public ChartKey(BomVmCommon.ChartDataCreator.SensorChartKey key)
        {
            TargetName = key.GroupName;
            CounterId = UInt64.MaxValue;
            Instance = key.SensorName;
        }
        public ChartKey(String targetname, UInt64 counterId, string instance)
        {
            TargetName = targetname;
            CounterId = counterId;
            Instance = instance;
        }

        /// <summary>
        /// XOR of the three field hashes, so all three strings must be non-null whenever the key is
        /// hashed, as in every Dictionary lookup.
        /// </summary>
        public override int GetHashCode()
        {
            return TargetName.GetHashCode() ^ CounterId.GetHashCode() ^ Instance.GetHashCode();
        }

        /// <summary>
        /// Equal only when target, counter id and instance all match exactly.
        /// </summary>
        public override bool Equals(object desc)
        {
            if (desc.GetType() != GetType())
            {
                return false;
            }
            ChartKey key = (ChartKey)desc;
            return (TargetName == key.TargetName) && (CounterId == key.CounterId) && (Instance == key.Instance);
        }
        public static bool operator ==(ChartKey src, ChartKey desc)
        {
            return src.Equals(desc);
        }
        public static bool operator !=(ChartKey src, ChartKey desc)
        {
            return !src.Equals(desc);
        }
    }

    /// <summary>
    /// A chart series together with the time range it covers and an optional Y-axis maximum.
    /// </summary>
    public class ChartData
    {
        public Series ChartSeries { get; private set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }

        /// <summary>
        /// NaN when the constructor was given no maximum.
        /// </summary>
        public double MaxYScale { get; set; }

        public ChartData(Series chartseries, DateTime beginTime, DateTime endTime, double maxValue = double.NaN)
        {
            ChartSeries = chartseries;
            BeginTime = beginTime;
            EndTime = endTime;
            MaxYScale = maxValue;
        }

        /// <summary>
        /// Builds a fresh Series and clones each point into it, so edits to the copy's points leave
        /// this series untouched. Only the points, the X and Y value types, the time range and
        /// MaxYScale are carried over.
        /// </summary>
        public ChartData Clone()
        {
            ChartData ret = new ChartData(new Series(), BeginTime, EndTime);
            foreach (var point in ChartSeries.Points)
            {
                ret.ChartSeries.Points.Add(point.Clone());
            }
            ret.ChartSeries.XValueType = ChartSeries.XValueType;
            ret.ChartSeries.YValueType = ChartSeries.YValueType;
            ret.MaxYScale = MaxYScale;
            return ret;
        }
    }

    public struct SummaryInventory
    {
        public string Label;
        public string Value;
        public string DisplayValue;

        public SummaryInventory(string label, string value, string displayValue = null)
        {
            Label = label;
            Value = value;
            // When no display text is given, DisplayValue shows the raw Value.
            DisplayValue = displayValue != null ? displayValue : value;
        }
    }

    /// <summary>
    /// SN, CPU, モード の構成変更情報
    /// </summary>
    public class SummaryInventoryChangeInfo
    {
        public DateTime Time;
        public string Name;
        public string Message;

        public SummaryInventoryChangeInfo(DateTime time, string name, string message)
        {
            Time = time;
            Name = name;
            Message = message;
        }
    }

    public struct SummaryPerformance
    {
        public ViewTarget Target;
        public UInt64 CounterId;
        public string CounterName;
        public string GroupName;
        public string UnitsString;
        public string Summary;
        public string Instance;
        public DateTime Time;
        public double Value;
        public ChartKey Key;

        /// <summary>
        /// Flattens one counter description and one sampled value into a row, keeping a ChartKey so
        /// the row can find its chart.
        /// </summary>
        public SummaryPerformance(ViewTarget target, CounterData counterData, CounterValue counterValue)
        {
            Target = target;
            CounterId = counterData.CounterId;
            CounterName = counterData.CounterName;
            GroupName = counterData.GroupName;
            UnitsString = counterData.UnitsString;
            Summary = counterData.Summary;
            Instance = counterData.Instance;
            Time = counterValue.Time;
            Value = counterValue.Value;
            Key = new ChartKey(counterData);
        }


        /// <summary>
        /// Hash and equality cover every field except Key, which the constructor derives from the
        /// counter data.
        /// </summary>
        public override int GetHashCode()
        {
            return (Target.GetHashCode() ^ CounterId.GetHashCode() ^
                CounterName.GetHashCode() ^ GroupName.GetHashCode() ^
                UnitsString.GetHashCode() ^ Summary.GetHashCode() ^ Instance.GetHashCode() ^
                Time.GetHashCode() ^ Value.GetHashCode());
        }

        public override bool Equals(object desc)
        {
            if (desc.GetType() != GetType())
            {
                return false;
            }
            SummaryPerformance src = (SummaryPerformance)desc;
            return (Target == src.Target && CounterId == src.CounterId &&
                CounterName == src.CounterName && GroupName == src.GroupName &&
                UnitsString == src.UnitsString && Summary == src.Summary &&
                Instance == src.Instance &&
                Time == src.Time && Value == src.Value);
        }
        public static bool operator ==(SummaryPerformance src, SummaryPerformance desc)
        {
            return src.Equals(desc);
        }
        public static bool operator !=(SummaryPerformance src, SummaryPerformance desc)
        {
            return !src.Equals(desc);
        }
    }

    public struct SummaryStorage
    {
        public string Target;
        public DateTime Time;
        public string Name;
        public UInt64 FreeSpace;
        public UInt64 Capacity;
        public String Type;
        public ChartKey Key;

        /// <summary>
        /// Key comes from the storage record, so its CounterId is UInt64.MaxValue.
        /// </summary>
        public SummaryStorage(Storage storage)
        {
            Target = storage.Target;
            Time = storage.Time;
            Name = storage.Name;
            FreeSpace = storage.FreeSpace;
            Capacity = storage.Capacity;
            Type = storage.Type;
            Key = new ChartKey(storage);
        }
        /// <summary>
        /// Hash and equality cover every field except Key.
        /// </summary>
        public override int GetHashCode()
        {
            return (Target.GetHashCode() ^ Time.GetHashCode() ^
                Name.GetHashCode() ^ FreeSpace.GetHashCode() ^ Capacity.GetHashCode() ^
                Type.GetHashCode());
        }

        public override bool Equals(object desc)
        {
            if (desc.GetType() != GetType())
            {
                return false;
            }
            var src = (SummaryStorage)desc;
            return (Target == src.Target && Time == src.Time &&
                Name == src.Name && FreeSpace == src.FreeSpace && Capacity == src.Capacity &&
                Type == src.Type);
        }
        public static bool operator ==(SummaryStorage src, SummaryStorage desc)
        {
            return src.Equals(desc);
        }
        public static bool operator !=(SummaryStorage src, SummaryStorage desc)
        {
            return !src.Equals(desc);
        }
    }

    public struct HardwareStatus
    {
        public DateTime Time;
        public string GroupName;
        public string Name;
        public string State;
        public string CurrentReading;

        public HardwareStatus(Hardware hardware)
        {
            Time = hardware.Time;
            GroupName = hardware.GroupName;
            Name = hardware.Name;
            State = hardware.State;
            CurrentReading = hardware.CurrentReading;
        }

    }

    /// <summary>
    /// HW の構成変更情報.
    /// GroupName と Name はfailed情報としても使用する.
    /// </summary>
    public class HardwareChangeInfo
    {
        public DateTime Time;
        public string GroupName;
        public string Name;
        public string Message;

        public HardwareChangeInfo(DateTime time, string groupname, string name, string message)
        {
            Time = time;
            GroupName = groupname;
            Name = name;
            Message = message;
        }
    }

    /// <summary>
    /// Holds what is needed to draw performance charts for one target: its counters with their
    /// instances, the chart data by key, the display interval and the counter properties.
    /// </summary>
    public struct PerformanceInfo
    {
        /// <summary>
        /// 表示対象
        /// </summary>
        public ViewTarget Target;
        /// <summary>
        /// カウンタ、インスタンス一覧
        /// </summary>
        public Dictionary<ulong, List<string>> CounterIdMap;
        /// <summary>
        /// 取得された全データ
        /// </summary>
        public Dictionary<ChartKey, ChartData> ChartDataMap;
        /// <summary>
        /// インターバル(表示Tick数)
        /// </summary>
        public int Interval;
        /// <summary>
        /// カウンタの性質
        /// </summary>
        public readonly Dictionary<ulong, CounterData> CounterInfoMap;

        public PerformanceInfo(ViewTarget target, Dictionary<ulong, List<string>> counterlist, Dictionary<ChartKey, ChartData> chartdata, int interval, Dictionary<ulong, CounterData> counterInfoMap)
        {
            Target = target;
            CounterIdMap = counterlist;
            ChartDataMap = chartdata;
            Interval = interval;
            CounterInfoMap = counterInfoMap;
        }

        /// <summary>
        /// Each ChartData is cloned, but the copied CounterIdMap holds the same instance lists and
        /// CounterInfoMap is the same dictionary. Changing one of those lists or counter entries
        /// therefore shows in both copies.
        /// </summary>
        public PerformanceInfo Clone()
        {
            var chartDataMap = new Dictionary<ChartKey, ChartData>();
            foreach(var data in ChartDataMap)
            {
                chartDataMap.Add(data.Key, data.Value.Clone());
            }

            var counterIdMap = new Dictionary<ulong, List<string>>(CounterIdMap);

            return new PerformanceInfo(Target, counterIdMap, chartDataMap, Interval, CounterInfoMap);
        }
    }
}
