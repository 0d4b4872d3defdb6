/*
 * Implements the monitor contracts for disk space, disk access, network interfaces, network
 * adapters, physical disks and logical disks. Each enumeration runs
 * CommonAction.FnEnumPerfInstance with a fixed parameter string, fills the caller's list by
 * reference, and logs an error when the call returns nonzero. The other members are string tests
 * and formatters that decide which objects are targets, which are skipped, and what a generated
 * monitor is named. Classes with both contracts route FnMonObjects through FnPerfInstances, so
 * both views list the same instances.
 */
using MonitorBase;
using System.Collections.Generic;
using Common;
using System.Text.RegularExpressions;
using Logger;

namespace MonitorValue
{
    class CFreeDiskSpace : IMonitorBase
    {
        /// <summary>
        /// Selects a different program id than the counter-based classes and carries no -option
        /// index; the whole string is passed unchanged to the enumerator.
        /// </summary>
        readonly string ENUM_PARAM = @" -prgid:Bom8SysMon.CoEnumDiskInfo -type:enum  -value:DriveLetter ";

        public bool FnMonObjects(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            bool retValue = true;

            // Any nonzero return from the enumerator counts as failure.
            if (CommonAction.FnEnumPerfInstance(bomBinPath, ENUM_PARAM, ref objInstanceXml, ref instances) != 0)
            {
                retValue = false;
                Logger.Logger.Instance.Error("ドライブレターの取得に失敗しました");
            }

            return retValue;
        }

        public bool FnMonIgnoreObject(string objectName)
        {
            // No drive is excluded here, so FnIsAllObjectMonitor below is also always false for
            // this class.
            return false;
        }

        public bool FnIsMonTarget(string type)
        {
            // Matched ignoring case: "disk" or "DISK" match, "Disks" does not.
            return type.Equals("Disk", System.StringComparison.OrdinalIgnoreCase);
        }

        public string MonitorName(string objectName)
        {
            // Every colon is removed, so "C:" becomes "C ドライブ ディスク容量監視(自動生成)".
            return objectName.Replace(":", "") + " ドライブ ディスク容量監視(自動生成)";
        }

        public bool FnIsAllObjectMonitor(string instance)
        {
            return FnMonIgnoreObject(instance);
        }
    }

    class CDiskAccess : IMonitorBase
    {
        /// <summary>
        /// Identical to CPerfPhysicalDisk's parameter string, so both classes enumerate the same
        /// instances.
        /// </summary>
        readonly string ENUM_PARAM = @" -prgid:Bom8PerfMon.CoEnumPerformanceInfo.1 -type:enum -enum:EnumInstance -option:""-Index:234 "" -value:InstanceString ";

        public bool FnMonObjects(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            bool retValue = true;

            if (CommonAction.FnEnumPerfInstance(bomBinPath, ENUM_PARAM, ref objInstanceXml, ref instances) != 0)
            {
                retValue = false;
                Logger.Logger.Instance.Error("物理ドライブ一覧の取得に失敗しました。");
            }

            return retValue;
        }

        public bool FnMonIgnoreObject(string objectName)
        {
            // Only the _Total aggregate is skipped, compared ignoring case; FnIsAllObjectMonitor
            // reuses this test, so it is true for that same entry.
            return objectName.Equals("_Total", System.StringComparison.OrdinalIgnoreCase);
        }

        public bool FnIsMonTarget(string objectType)
        {
            return objectType.Equals("DiskStress", System.StringComparison.OrdinalIgnoreCase);
        }

        public string MonitorName(string objectName)
        {
            return objectName.Replace(":", "") + " ドライブ ディスクアクセス監視(自動生成)";
        }

        public bool FnIsAllObjectMonitor(string instance)
        {
            return FnMonIgnoreObject(instance);
        }
    }

    /// <summary>
    /// Serves both contracts from one enumeration, but the two filters differ: the object view
    /// skips _Total, while the counter view skips isatap and loopback entries.
    /// </summary>
    class CPerfNetworkInterface : IMonitorBase, IPerfomanceCounterBase
    {
        readonly string ENUM_PARAM = @" -prgid:Bom8PerfMon.CoEnumPerformanceInfo.1 -type:enum -enum:EnumInstance -option:""-Index:510 "" -value:InstanceString ";
        /// <summary>
        /// As a regex this is a literal backslash followed by Network Interface at the start, so a
        /// counter path such as \Network Interface(eth0)\Bytes Total/sec matches; only the prefix
        /// is tested.
        /// </summary>
        readonly string testPattern = @"^\\Network Interface";

        public bool FnMonObjects(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            return FnPerfInstances(bomBinPath, ref objInstanceXml, ref instances);
        }

        public bool FnMonIgnoreObject(string objectName)
        {
            return objectName.Equals("_Total", System.StringComparison.OrdinalIgnoreCase);
        }

        public bool FnIsMonTarget(string objectType)
        {
            return objectType.Equals("Network", System.StringComparison.OrdinalIgnoreCase);
        }

        public string MonitorName(string objectName)
        {
            return objectName.Replace(":", "") + " ネットワーク帯域使用率監視(自動生成)";
        }
        public bool FnIsAllObjectMonitor(string instance)
        {
            return false;
        }

        public bool FnPerfInstances(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            bool retValue = true;

            if (CommonAction.FnEnumPerfInstance(bomBinPath, ENUM_PARAM, ref objInstanceXml, ref instances) != 0)
            {
                retValue = false;
                Logger.Logger.Instance.Error("ネットワークインターフェイス一覧の取得に失敗しました。");
            }
            return retValue;
        }

        public bool FnIsPerfObject(string ObjectName)
        {
            return Regex.IsMatch(ObjectName, testPattern);
        }

        public bool FnIgnoreInstance(string instance)
        {
            // Case-sensitive: a name starting with isatap, or containing Loopback after its first
            // character, is skipped; for "Software Loopback Interface 1" IndexOf gives 9, so it is
            // skipped.
            return Regex.IsMatch(instance, @"^isatap") || 0 < instance.IndexOf(@"Loopback");
        }

        public string MonitorPerfName(string instance, int counter)
        {
            // Instance "eth0" with counter 2 gives "eth0 (2) NIC監視(自動生成)".
            return instance.Replace(":", "") + " (" + counter.ToString() + ") NIC監視(自動生成)";
        }

        public bool FnIsAllInstancePerfMonitor(string instance)
        {
            return false;
        }
    }

    /// <summary>
    /// Unlike the interface class, both views apply the same isatap and loopback filter, since
    /// FnMonIgnoreObject calls FnIgnoreInstance.
    /// </summary>
    class CPerfNetworkAdapter : IMonitorBase, IPerfomanceCounterBase
    {
        readonly string ENUM_PARAM = @" -prgid:Bom8PerfMon.CoEnumPerformanceInfo.1 -type:enum -enum:EnumInstance -option:""-Index:1820 "" -value:InstanceString ";
        readonly string testPattern = @"^\\Network Adapter";

        public bool FnMonObjects(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            bool retValue = true;
            // The error is already logged inside FnPerfInstances, so this only passes its result
            // on.
            if (FnPerfInstances(bomBinPath, ref objInstanceXml, ref instances) == false)
            {
                retValue = false;
            }
            return retValue;
        }

        public bool FnMonIgnoreObject(string objectName)
        {
            return FnIgnoreInstance(objectName);
        }

        public bool FnIsMonTarget(string objectType)
        {
            return objectType.Equals("NetworkAdapter", System.StringComparison.OrdinalIgnoreCase);
        }

        public string MonitorName(string objectName)
        {
            return objectName.Replace(":", "") + " ネットワークアダプター帯域使用率監視(自動生成)";
        }

        public bool FnIsAllObjectMonitor(string instance)
        {
            return false;
        }

        public bool FnPerfInstances(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            bool retValue = true;

            if (CommonAction.FnEnumPerfInstance(bomBinPath, ENUM_PARAM, ref objInstanceXml, ref instances) != 0)
            {
                retValue = false;
                Logger.Logger.Instance.Error("ネットワークアダプター一覧の取得に失敗しました。");
            }
            return retValue;
        }

        public bool FnIsPerfObject(string ObjectName)
        {
            return Regex.IsMatch(ObjectName, testPattern);
        }

        public bool FnIgnoreInstance(string instance)
        {
            return Regex.IsMatch(instance, @"^isatap") || 0 < instance.IndexOf(@"Loopback");
        }

        public string MonitorPerfName(string instance, int counter)
        {
            return instance.Replace(":", "") + " (" + counter.ToString() + ") ネットワークアダプター監視(自動生成)";
        }

        public bool FnIsAllInstancePerfMonitor(string instance)
        {
            return false;
        }
    }

    /// <summary>
    /// Implements only the counter contract; its object-side counterpart is CDiskAccess, which uses
    /// the same enumeration string.
    /// </summary>
    class CPerfPhysicalDisk : IPerfomanceCounterBase
    {
        readonly string ENUM_PARAM = @" -prgid:Bom8PerfMon.CoEnumPerformanceInfo.1 -type:enum -enum:EnumInstance -option:""-Index:234 "" -value:InstanceString ";
        readonly string testPattern = @"^\\PhysicalDisk";

        public bool FnPerfInstances(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            bool retValue = true;

            if (CommonAction.FnEnumPerfInstance(bomBinPath, ENUM_PARAM, ref objInstanceXml, ref instances) != 0)
            {
                retValue = false;
                Logger.Logger.Instance.Error("物理ドライブ一覧の取得に失敗しました。");
            }

            return retValue;
        }

        public bool FnIsPerfObject(string ObjectName)
        {
            return Regex.IsMatch(ObjectName, testPattern);
        }

        public bool FnIgnoreInstance(string instance)
        {
            // An exact, case-sensitive comparison, unlike the ignore-case check in CDiskAccess.
            return (instance == "_Total");
        }

        public string MonitorPerfName(string instance, int counter)
        {
            return instance.Replace(":", "") + " (" + counter.ToString() + ") 物理ドライブ監視(自動生成)";
        }

        public bool FnIsAllInstancePerfMonitor(string instance)
        {
            // Same test as FnIgnoreInstance, so _Total is both the skipped instance and the one
            // for which this returns true.
            return FnIgnoreInstance(instance);
        }
    }

    class CPerfLogicalDisk : IPerfomanceCounterBase
    {
        /// <summary>
        /// Written as a regular string with escaped quotes; it has the same shape as the other
        /// parameter strings, with its own index.
        /// </summary>
        readonly string ENUM_PARAM = " -prgid:Bom8PerfMon.CoEnumPerformanceInfo.1 -type:enum -enum:EnumInstance -option:\"-Index:236 \" -value:InstanceString ";
        readonly string testPattern = @"^\\LogicalDisk";

        public bool FnPerfInstances(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances)
        {
            bool retValue = true;

            if (CommonAction.FnEnumPerfInstance(bomBinPath, ENUM_PARAM, ref objInstanceXml, ref instances) != 0)
            {
                retValue = false;
                Logger.Logger.Instance.Error("論理ドライブ一覧の取得に失敗しました。");
            }

            return retValue;
        }

        public bool FnIsPerfObject(string ObjectName)
        {
            return Regex.IsMatch(ObjectName, testPattern);
        }

        /// <summary>
        /// Skips _Total, matching the physical drive filter.
        /// </summary>
        public bool FnIgnoreInstance(string instance)
        {
            return (instance == "_Total");
        }

        public string MonitorPerfName(string instance, int counter)
        {
            // Instance "C:" with counter 1 gives "C (1) 論理ドライブ監視(自動生成)".
            return instance.Replace(":", "") + " (" + counter.ToString() + ") 論理ドライブ監視(自動生成)";
        }

        public bool FnIsAllInstancePerfMonitor(string instance)
        {
            return FnIgnoreInstance(instance);
        }
    }
}
