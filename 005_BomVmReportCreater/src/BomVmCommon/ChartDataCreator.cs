using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace BomVmCommon
{
    /// <summary>
    /// Archive DB の値からチャート系列を作成する
    /// </summary>
    public class ChartDataCreator
    {
        public ArchiveDb Archive { get; private set; }

        public ChartDataCreator(ArchiveDb archiveDb)
        {
            Archive = archiveDb;
        }

        public Dictionary<PerformaceChartKey, ChartData> CreatePerformaceSeries(List<string> targetNameList, List<ulong> counterIdList, List<string> instanceList, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval) { throw new NotImplementedException(); }
        public Dictionary<StorageChartKey, ChartData> CreateHostStorageSeries(List<string> nameList, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval) { throw new NotImplementedException(); }
        public Dictionary<StorageChartKey, ChartData> CreateGuestStrageSeries(List<string> targetNameList, List<string> nameList, DateTime beginDateTime, DateTime? endDateTime, int samplingInterval) { throw new NotImplementedException(); }
        public Dictionary<SensorChartKey, ChartData> CreateHardwareStatusSeries(DateTime beginDateTime, DateTime? endDateTime, int samplingInterval) { throw new NotImplementedException(); }

        public class ChartData
        {
            public Series ChartSeries;
            public DateTime BeginTime;
            public DateTime EndTime;
        }

        public struct PerformaceChartKey
        {
            public string Target;
            public ulong CounterId;
            public string Instance;
        }

        public struct StorageChartKey
        {
            public string Target;
            public string Name;
        }

        public struct SensorChartKey
        {
            public string GroupName;
            public string SensorName;
        }
    }
}
