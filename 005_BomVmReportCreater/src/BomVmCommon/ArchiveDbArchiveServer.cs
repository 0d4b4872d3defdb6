using System;
using System.Collections.Generic;

namespace BomVmCommon
{
    /// <summary>
    /// アーカイブサーバー (bom6_archive) に直接接続する Archive DB
    /// </summary>
    public class ArchiveDbArchiveServer : ArchiveDb
    {
        public ArchiveDbArchiveServer(string sourceComputer, string instanceId, string server, string database, string user, string password, int connectTimeout, int sqlCommandTimeout)
        {
        }

        public override List<Target> GetTargets() { throw new NotImplementedException(); }
        public override Dictionary<string, Dictionary<string, Inventory>> GetInventoryLastTime(List<string> targetNameList = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override DateTime? GetInventoryUpdatedDateTime() { throw new NotImplementedException(); }
        public override Dictionary<DateTime, Dictionary<string, Dictionary<string, Inventory>>> GetInventoryTimelines(List<string> targetNameList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override List<Storage> GetHostStorageLastTime(DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override List<Storage> GetHostStorageTimelines(DateTime? beginDateTime = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override List<Storage> GetGuestStorageLastTime(List<string> targetNameList = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override List<Storage> GetGuestStorageTimelines(List<string> targetNameList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override List<CounterData> GetPerformanceCounterInfo() { throw new NotImplementedException(); }
        public override Dictionary<CounterData, CounterValue> GetPerformanceLastTime(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override Dictionary<CounterData, CounterValue> GetPerformanceLastTimeEachVm(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override Dictionary<CounterData, List<CounterValue>> GetPerformanceDetailsTimelines(List<string> targetNameList = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null) { throw new NotImplementedException(); }
        public override Dictionary<CounterKey, List<CounterValue>> GetPerformanceTimelines(List<string> targetNames = null, List<ulong> counterIdList = null, List<string> instanceIdList = null, DateTime? beginDateTime = null, DateTime? endDateTime = null, int samplingInterval = -1) { throw new NotImplementedException(); }
    }
}
