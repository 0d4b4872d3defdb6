/*
 * Creates extra performance-counter monitors so that every current instance of a counter is
 * watched. A first pass walks the existing Perf monitors that the condition accepts and groups
 * them by counter path with the instance removed. It marks each live instance as covered or to be
 * created, and disables monitors whose own instance no longer exists. A second pass takes one
 * monitor per counter as a template. For each instance still marked false, it renames the
 * template, points it at that instance and saves it to a numbered temp file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using Common;
using Logger;
using MonitorBase;
using MonitorSetting;

namespace MonitorSetting
{
    class PerfomanceCounterAutoCreateCls
    {
        /// <summary>
        /// Must be set before FnMakePerfomancecounterMonitor runs; it supplies the instance list,
        /// the object filter, the ignore rule and the monitor names.
        /// </summary>
        public IPerfomanceCounterBase Condition
        {
            set
            {
                m_Condition = value;
            }
            get
            {
                return m_Condition;
            }
        }
        //作成する監視項目
        private IPerfomanceCounterBase m_Condition;

        /// <summary>
        /// 監視名称の最大長
        /// 127バイトを超えると、パフォーマンスカウンタの監視に失敗するため切り捨てる
        /// </summary>
        private const int MONITOR_NAME_MAX_LENGTH = 127;


        //インスタンス一覧
        private List<string> instances = new List<string>();
        public bool FnMakePerfomancecounterMonitor(ref List<CMonitorItem> orgMon, string tempPath, string bomBinPath, ref CInstanceXML objInstanceXml, ref int addMonitorCount)
        {
            bool bResult = false;

            //監視作成のサポートクラス
            var supportObjPerfomanceManage = new CPerfomanceManage();
            // If the instance list cannot be obtained, no monitor is touched and false is
            // returned.
            if (!Condition.FnPerfInstances(bomBinPath, ref objInstanceXml, ref instances))
            {
                return bResult;
            }
            Logger.Logger.Instance.Debug("監視項目一覧取得成功");
            int monCount = orgMon.Count;
            Logger.Logger.Instance.Debug($"監視項目数 : {orgMon.Count}");
            for (var il = 0; il < monCount; il++)
            {
                var mon = orgMon[il];
                //パフォーマンスカウンタの監視
                if (mon.Type.Equals("Perf", StringComparison.OrdinalIgnoreCase))
                {

                    //対象のインスタンスなら
                    if (Condition.FnIsPerfObject(mon.ObjectName))
                    {
                        // For "\LogicalDisk(C:)\% Free Space", the instance is "C:" and the
                        // counter is "\LogicalDisk\% Free Space". The counter is the key that
                        // groups monitors of the same counter.
                        string orgInstance = FnGetInstanceFromCounterPath(mon.ObjectName);
                        string orgCounter = FnGetCounterFromCounterPath(mon.ObjectName);

                        Logger.Logger.Instance.Debug($"処理対象    : " + mon.ObjectName);
                        Logger.Logger.Instance.Debug($"orgInstance : " + orgInstance);
                        Logger.Logger.Instance.Debug($"orgCounter  : " + orgCounter);
                        Logger.Logger.Instance.Debug("作成対象インスタンスチェック開始");
                        Logger.Logger.Instance.Debug("チェック対象インスタンス : " + orgInstance);
                        // Monitors whose instance the condition treats as all instances are left
                        // alone and add nothing to the check map.
                        if (!(Condition.FnIsAllInstancePerfMonitor(orgInstance)))
                        {
                            //全インスタンスを従来の監視でカバー出来ていない場合
                            Logger.Logger.Instance.Debug("全インスタンスカバー : false");

                            // An unseen counter gets a new container here, which is stored back at
                            // the end of this branch.
                            var Container = supportObjPerfomanceManage.FnGetPerfomancecounterCheck(orgCounter);
                            bool bExistTarget = false;
                            // Take instances C:, D: and _Total with a monitor for C:. C: becomes
                            // true, while D: and _Total become false unless already true or marked
                            // true by the ignore rule. A later monitor for D: then sets D: to
                            // true, and C: stays true.
                            for (var ins = 0; ins < instances.Count; ins++)
                            {
                                var instance = instances[ins];
                                //オリジナルのインスタンス
                                if (instance.Equals(orgInstance, StringComparison.OrdinalIgnoreCase))
                                {
                                    bExistTarget = true;
                                    Container.IsSetCheckObjectExist(instance, true);

                                }
                                else
                                {
                                    //Check状態を取得
                                    var isChecked = Container.IsGetCheckObjectExist(instance);
                                    // Null means not seen yet: it is marked false (to create); an
                                    // earlier true is never cleared here.
                                    if (isChecked != true)
                                    {
                                        Container.IsSetCheckObjectExist(instance, false);
                                    }
                                }

                                //BOMが自動でインスタンス作ったり消したりしているヤツ
                                if (Condition.FnIgnoreInstance(instance))
                                {
                                    // This runs after the match check, so an ignored instance
                                    // always ends true and is never created, even if it was just
                                    // marked false.
                                    Container.IsSetCheckObjectExist(instance, true);
                                }
                            }

                            //元のインスタンスを対象外にするか。
                            if (!bExistTarget)
                            {
                                // The monitor's own instance is not among the live instances, so
                                // the monitor is disabled and saved to its own file. It can still
                                // be chosen as the template below.
                                mon.Enabled = "false";
                                mon.Save();
                                Logger.Logger.Instance.Trace(mon.FilePath + "監視を無効化します");
                            }

                            // Only the first qualifying monitor for each counter is kept as the
                            // template; later monitors only update the flags.
                            if (Container.FirstMonitor == null)
                            {
                                //どれでもいいので、監視を.
                                Container.FirstMonitor = mon;
                            }

                            supportObjPerfomanceManage.FnSetPerfomancecounterCheck(orgCounter
                                , Container);

                        }
                        else //全インスタンスを従来の監視でカバー出来た場合
                        {
                            Logger.Logger.Instance.Debug("全インスタンスカバー : true");
                        }
                    }
                }
            }


            // The second pass starts after every monitor has been examined, so each counter's
            // flags reflect all existing monitors before anything is created.
            var keys = supportObjPerfomanceManage.FnGetkeys();
            for (var ik = 0; ik < keys.Length; ik++)
            {
                var key = keys[ik];
                var container = supportObjPerfomanceManage.FnGetPerfomancecounterCheck(key);
                var subKeys = container.Keys();
                if (container.FirstMonitor != null)
                {
                    for (var iks = 0; iks < subKeys.Length; iks++)
                    {
                        var subKey = subKeys[iks];
                        var isCheck = container.IsGetCheckObjectExist(subKey);
                        // Only instances marked false get a new monitor; true entries, whether
                        // covered or ignored, are skipped.
                        if (isCheck == false)
                        {
                            //監視項目を追加
                            addMonitorCount += 1;
                            // The counter is raised before the temp path is built, so files are
                            // numbered from the caller's count plus one. The template is
                            // re-enabled only in memory, and the disabled state that mon.Save
                            // wrote stays in the original file.
                            container.FirstMonitor.Enabled = "true";
                            // 監視名称が長いため切り捨て
                            string monitorName = Condition.MonitorPerfName(subKey, ik + 1);
                            // Cut at a whole character to 127 bytes in UTF-8, the encoding the monitor
                            // file is saved in (no name is longer in Shift_JIS).
                            while (Encoding.UTF8.GetByteCount(monitorName) > MONITOR_NAME_MAX_LENGTH)
                            {
                                // For example, 43 Japanese characters take 129 bytes in UTF-8, so
                                // one character is dropped, leaving 126 bytes.
                                monitorName = monitorName.Substring(0, monitorName.Length - 1);
                            }
                            container.FirstMonitor.Name = monitorName;
                            // The new path is built from the template's current ObjectName, which
                            // already carries the instance set for the previous copy.
                            container.FirstMonitor.ObjectName = CommonAction.FnMakeCounterPath(container.FirstMonitor.ObjectName, subKey);

                            string tempFile = CommonAction.FnMakeTempMonFilePath(tempPath, addMonitorCount);
                            // The same template object is reused for every copy, so each temp file
                            // holds the values set just before its SaveAs.
                            container.FirstMonitor.SaveAs(tempFile);
                            Logger.Logger.Instance.Trace($"パフォーマンスカウンタ監視を作成しました \n{container.FirstMonitor}" +
                                $"\n保存先パス:{tempFile}");

                        }
                    }
                }
            }
            bResult = true;
            return bResult;
        }

        private string FnGetInstanceFromCounterPath(string counterPath)
        {
            string instanceRegEx = "\\((.*?)\\)";
            // The match is lazy, so only the text up to the first closing bracket is taken.
            var instanceMatchResult = Regex.Matches(counterPath, instanceRegEx);
            // Matches[0] throws when the path has no parentheses. The returned value is the text
            // inside the brackets, e.g. "C:".
            if (string.IsNullOrWhiteSpace(instanceMatchResult[0].Groups[1].Value))
            {
                return "";
            }
            return instanceMatchResult[0].Groups[1].Value;
        }

        /// <summary>
        /// Removes every bracketed part with a lazy match, not only the first one.
        /// </summary>
        private string FnGetCounterFromCounterPath(string counterPath)
        {
            // The counter path without its instance, e.g. "\LogicalDisk\% Free Space" from
            // "\LogicalDisk(C:)\% Free Space".
            return Regex.Replace(counterPath, "\\(.*?\\)", "");
        }

    }
}
