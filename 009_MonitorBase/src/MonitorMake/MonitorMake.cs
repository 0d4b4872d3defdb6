/*
 * Runs the automatic creation of Windows monitors in a fixed sequence. The order is free disk
 * space, disk access, network interface and network adapter, then performance counters for logical
 * disks, physical disks, network interfaces and network adapters. Each step builds a creator
 * object with one condition. It passes that creator the same monitor list, template folder, bin
 * path, instance settings and counter by reference, so the counter raised by one step carries into
 * the next. The first step that returns false is logged and ends the run with false, and later
 * steps are not attempted.
 */
using System.Collections.Generic;
using MonitorBase;
using MonitorSetting;

namespace MonitorMake
{
    class MonitorMake
    {
        /// <summary>
        /// Returns true only when all eight steps succeed. addMonitorCount is not reset, so it
        /// keeps counting from the caller's value across every step. For example, if the
        /// LogicalDisk step starts at 0 and creates two files, numbered 1 and 2, the PhysicalDisk
        /// step's first file gets 3.
        /// </summary>
        public static bool FnMonitorCustomWindows(ref List<CMonitorItem> monitors, string tempMonFolderPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {

            // This stays false on every early return, so any failing step makes the whole call
            // fail.
            bool bRet = false;

            //ディスク容量
            Logger.Logger.Instance.Trace("ディスク容量監視の自動作成を行います。");
            if (!FnMakeFreeDiskSpace(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {
                Logger.Logger.Instance.Error("ディスク容量監視の自動作成に失敗しました。");
                return bRet;
            }

            //ディスクアクセス
            Logger.Logger.Instance.Trace("ディスクアクセス監視の自動作成を行います。");
            if (!FnMakeDiskAccess(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {
                Logger.Logger.Instance.Error("ディスクアクセス監視の自動作成に失敗しました。");
                return bRet;
            }

            //ネットワークインターフェース使用率
            Logger.Logger.Instance.Trace("ネットワークインターフェース監視の自動作成を行います。");
            if (!FnMakeInterface(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {
                Logger.Logger.Instance.Error("ネットワークインターフェース監視の自動作成に失敗しました。");
                return bRet;
            }

            //ネットワークアダプタ使用率
            Logger.Logger.Instance.Trace("ネットワークアダプター監視の自動作成を行います。");
            if (!FnMakeNetWorkAdapter(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {
                Logger.Logger.Instance.Error("ネットワークアダプター監視の自動作成に失敗しました。");
                return bRet;
            }

            //パフォーマンスカウンタ(LogicalDisk)
            Logger.Logger.Instance.Trace("パフォーマンスカウンタ監視（LogicalDisk）の自動作成を行います。");
            // LogicalDisk runs before PhysicalDisk, the reverse of the order in which the helpers
            // below are declared. This order decides which step's files get the lower temp
            // numbers.
            if (!FnMakePerfLogicalDisk(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {

                Logger.Logger.Instance.Error("パフォーマンスカウンタ監視（LogicalDisk）の自動作成に失敗しました。");
                return bRet;
            }
            //パフォーマンスカウンタ(PhysicalDisk)
            Logger.Logger.Instance.Trace("パフォーマンスカウンタ監視（PhysicalDisk）の自動作成を行います。");
            if (!FnMakePerfPhysicalDisk(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {
                Logger.Logger.Instance.Error("パフォーマンスカウンタ監視（PhysicalDisk）の自動作成に失敗しました。");
                return bRet;
            }
            //パフォーマンスカウンタ(NetWork interFace)
            Logger.Logger.Instance.Trace("パフォーマンスカウンタ監視（NetWork interFace）の自動作成を行います。");
            if (!FnMakePerfNetworkInterface(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {
                Logger.Logger.Instance.Error("パフォーマンスカウンタ監視（NetWork interFace）の自動作成に失敗しました。");
                return bRet;
            }
            //パフォーマンスカウンタ(NetWork Adapter)
            Logger.Logger.Instance.Trace("パフォーマンスカウンタ監視（NetWork Adapter）の自動作成を行います。");
            if (!FnMakePerfNetworkAdapter(ref monitors, tempMonFolderPath, bomBinPath, ref objInstanceXml, ref addMonitorCount))
            {
                Logger.Logger.Instance.Error("パフォーマンスカウンタ監視（NetWork Adapter）の自動作成に失敗しました。");
                return bRet;
            }

            // Reached only after all eight steps have returned true.
            bRet = true;
            return bRet;

        }


        /// <summary>
        /// The helpers differ only in the creator class and condition object they build. A fresh
        /// creator is made on each call, so steps share state only through the ref arguments.
        /// </summary>
        public static bool FnMakeFreeDiskSpace(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.MonitorAutoCreateCls()
            {
                Condition = new MonitorValue.CFreeDiskSpace()
            };
            return condition.FnMakeMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
        public static bool FnMakeDiskAccess(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.MonitorAutoCreateCls()
            {
                Condition = new MonitorValue.CDiskAccess()
            };
            return condition.FnMakeMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
        /// <summary>
        /// Uses the same CPerfNetworkInterface condition type as FnMakePerfNetworkInterface, but
        /// with the MonitorAutoCreateCls creator instead of the counter creator.
        /// </summary>
        public static bool FnMakeInterface(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.MonitorAutoCreateCls()
            {
                Condition = new MonitorValue.CPerfNetworkInterface()
            };
            return condition.FnMakeMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
        /// <summary>
        /// Pairs CPerfNetworkAdapter with MonitorAutoCreateCls, while FnMakePerfNetworkAdapter
        /// pairs the same condition type with PerfomanceCounterAutoCreateCls.
        /// </summary>
        public static bool FnMakeNetWorkAdapter(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.MonitorAutoCreateCls()
            {
                Condition = new MonitorValue.CPerfNetworkAdapter()
            };
            return condition.FnMakeMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
        /// <summary>
        /// The counter steps use PerfomanceCounterAutoCreateCls. It examines the existing Perf
        /// monitors for the condition's object and saves copies into tempPath for instances they do
        /// not yet cover.
        /// </summary>
        public static bool FnMakePerfPhysicalDisk(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.PerfomanceCounterAutoCreateCls()
            {
                Condition = new MonitorValue.CPerfPhysicalDisk()
            };
            return condition.FnMakePerfomancecounterMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
        /// <summary>
        /// A new creator is built here, so its instance list starts empty for this step.
        /// </summary>
        public static bool FnMakePerfLogicalDisk(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.PerfomanceCounterAutoCreateCls()
            {
                Condition = new MonitorValue.CPerfLogicalDisk()
            };
            return condition.FnMakePerfomancecounterMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
        public static bool FnMakePerfNetworkInterface(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.PerfomanceCounterAutoCreateCls()
            {
                Condition = new MonitorValue.CPerfNetworkInterface()
            };
            return condition.FnMakePerfomancecounterMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
        public static bool FnMakePerfNetworkAdapter(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            var condition = new MonitorSetting.PerfomanceCounterAutoCreateCls()
            {
                Condition = new MonitorValue.CPerfNetworkAdapter()
            };
            return condition.FnMakePerfomancecounterMonitor(ref orgMon, tempPath, bomBinPath, ref objInstanceXml, ref addMonitorCount);
        }
    }
}
