/*
 * Adds monitor definition files to one instance's monitoring tree. FnMonitorCustom loads every
 * existing MONnn.xml under the GRPnn folders and stops early when there are none or when the
 * maxMon limit is already reached. For connection types 0 and 1 it hands the loaded monitors, a
 * temporary folder and a counter to MonitorMake.FnMonitorCustomWindows; the count left in total
 * decides how many numbered temporary files are copied. The files go first into newly created
 * groups for each missing GRP folder, then into free MON slots of existing groups, with the limit
 * checked before each copy. MonitorAutoCreateCls, driven by an IMonitorBase condition, turns one
 * template monitor into one numbered temporary file per newly found object.
 */
using BomEasySettingInstaller;
using Common;
using Libini;
using Logger;
using MonitorBase;
using MonitorMake;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonitorSetting
{
    /// <summary>
    /// Paths and limits supplied by the caller: folder names under the data folder, the number of
    /// GRP folders and MON files to scan, and where the group template lives under the install
    /// root.
    /// </summary>
    class MonitorValue
    {
        public string InstancePath { get; set; }
        public string InstanceMonitorPath { get; set; }
        public int GrpMax { get; set; }
        public int MonMax { get; set; }
        public string BomCommonOption { get; set; }
        public string BomGrpXml { get; set; }
    }
    class MonitorSettingCls
    {

        /// <summary>
        /// カスタム監視生成
        /// BOM単位を使い、監視を作成する機能
        /// exe動作時にインスタンス列挙→カウンターを列挙名に置き換え、監視項目ごとのAllObjectパラメーターを1項目のみに置き換え、
        /// 監視テンプレートを元にインスタンス分だけ同じ監視を追加する
        /// </summary>
        /// <param name="maxMon">監視数</param>
        public static bool FnMonitorCustom(int maxMon, string bomRootPath, string bomDataDirPath, string BomBinPath,string InstanceID,ref CInstanceXML objInstanceXml, MonitorValue monitorValue)
        {
            // Example: data folder D, InstancePath P, instance 1 and InstanceMonitorPath M give
            // D\P\1\M, the folder that holds GRP01, GRP02 and so on.
            string grpPath = System.IO.Path.Combine(bomDataDirPath, monitorValue.InstancePath, InstanceID, monitorValue.InstanceMonitorPath);

            int grpMax = monitorValue.GrpMax;
            int monMax = monitorValue.MonMax;

            // grpFlag[i] records whether GRP(i+1) existed before this run; only groups marked
            // false are created later.
            bool[] grpFlag = new bool[grpMax];
            bool orgFlg = false;
            int orgTotalCount;

            List<CMonitorItem> orgMon = new List<CMonitorItem>();

            //あるグループの中にMON.xmlが一つでもあればtrue.無ければfalse
            for (int i = 0; i < grpFlag.Length; i++)
            {
                string grpItem = System.IO.Path.Combine(grpPath, "GRP" + (i + 1).ToString().PadLeft(2, '0'));
                if (Common.CommonAction.FnFolderCheck(grpItem))
                {
                    //GRP01フォルダがある時は
                    grpFlag[i] = true;

                    //monmaxの数だけ探し
                    for (int j = 0; j < monMax; j++)
                    {
                        // Gaps are allowed: MON01 and MON03 are loaded even if MON02 is missing,
                        // and the list keeps group order, then file order.
                        string grpMonitem = System.IO.Path.Combine(grpItem, "MON" + (j + 1).ToString().PadLeft(2, '0')+ ".xml");
                        if (Common.CommonAction.FnFileCheck(grpMonitem))
                        {
                            CMonitorItem monitem = new CMonitorItem();
                            monitem.Load(grpMonitem);
                            orgMon.Add(monitem);

                            orgFlg = true;
                        }
                    }
                }
                else { grpFlag[i] = false; }
            }
            if (orgFlg)
            {
                orgTotalCount = orgMon.Count;
            }
            else
            {
                Logger.Logger.Instance.Trace("監視項目が存在しないため、監視設定編集をスキップします。");
                // With no existing monitor there is nothing to copy from, and this counts as
                // success.
                return true;
            }
            // Example: maxMon 10 with 10 loaded monitors returns here; with 9 the run goes on and
            // adds at most one file.
            if (maxMon <= orgTotalCount)
            {
                string OrgCountMaxMon = orgTotalCount.ToString() + "/" + maxMon.ToString();
                Logger.Logger.Instance.Trace("監視項目数の上限（" + OrgCountMaxMon + ")に達しているので監視設定の編集を行いませんでした。");
                return true;
            }
            Common.TempPathCls tempPath = new Common.TempPathCls();
            // The directory actually created is the random temp path with any ".tmp" text removed.
            string tmpXmlPath = tempPath.TempPath.Replace(".tmp", "");
            System.IO.Directory.CreateDirectory(tmpXmlPath);


            int total = 0;
            int autoGrpNo = 1;

            // int.Parse throws for a non-numeric ConType. For any type other than 0 or 1, total
            // stays 0, no file is copied and the method ends with true.
            if (int.Parse(objInstanceXml.ConType) == 0 || int.Parse(objInstanceXml.ConType) == 1)
            {
                // The copies below read 0001.xml, 0002.xml and so on from tmpXmlPath up to total,
                // which is the naming FnMakeMonitor uses when it saves.
                if ( !(MonitorMake.MonitorMake.FnMonitorCustomWindows(ref orgMon, tmpXmlPath,  BomBinPath, ref objInstanceXml, ref total)))
                {
                    return false;

                }
            }
            int createMonCount = 0;
            //追加が必要な場合
            if (0 < total)
            {
                // New groups come first. Each GRP folder missing at scan time is created from the
                // template in the common option folder and given a sequential automatic name.
                for (int i2 = 0; i2 < grpFlag.Length; i2++)
                {
                    if (!grpFlag[i2])
                    {
                        string grpNo = (i2 + 1).ToString().PadLeft(2, '0');
                        string newGrpPath = System.IO.Path.Combine(grpPath, "GRP" + grpNo);
                        System.IO.Directory.CreateDirectory(newGrpPath);

                        string grpTemplatePath = System.IO.Path.Combine(bomRootPath, monitorValue.BomCommonOption, monitorValue.BomGrpXml);
                        System.IO.File.Copy(grpTemplatePath, System.IO.Path.Combine(newGrpPath, monitorValue.BomGrpXml), true);

                        CGrpItem newGroup = new CGrpItem();
                        newGroup.Load(System.IO.Path.Combine(newGrpPath, monitorValue.BomGrpXml));
                        // Example: if GRP02 and GRP05 were missing, they are named 自動生成グループ01 and
                        // 自動生成グループ02.
                        newGroup.Name = "自動生成グループ" + autoGrpNo.ToString().PadLeft(2, '0');
                        newGroup.Save();
                        autoGrpNo++;

                        // j2 runs from 1 to monMax-1, so with monMax 3 a new group gets at most
                        // MON01 and MON02.
                        for (int j2 = 1; j2 < monMax; j2++)
                        {
                            // The limit counts both the monitors found at the start and the files
                            // already added in this run; reaching it ends the method with false.
                            if (maxMon <= orgTotalCount + createMonCount)
                            {
                                int NewOrgTotalCount = orgTotalCount + createMonCount;
                                string NewOrgCountMaxMon = NewOrgTotalCount.ToString() + "/" + maxMon.ToString();
                                Logger.Logger.Instance.Trace("監視項目数の上限（" + NewOrgCountMaxMon + ")に達しているので監視設定の編集を行いませんでした。(GRP追加)");
                                return false;
                            }

                            // createMonCount+1 picks the next temporary file not yet used, so the
                            // files are placed in the order of their numbers.
                            string TmpMonPath = Common.CommonAction.FnMakeTempMonFilePath(tmpXmlPath, createMonCount + 1);
                            string targetMonPath = System.IO.Path.Combine(newGrpPath, "MON" + (j2).ToString().PadLeft(2, '0') + ".xml");
                            Common.CommonAction.FnFileCopy(TmpMonPath, targetMonPath, true);
     
                            createMonCount++;
                            if (total <= createMonCount)
                            {
                                break;
                            }
                        }
                        if (total <= createMonCount)
                        {
                            break;
                        }
                    }
                }
            }

            //既存のグループになら追加できる場合
            if (createMonCount < total) 
            {
                // Remaining files fill empty MON slots in any GRP folder now present, including
                // groups just created above. A slot is used only when its file does not exist, so
                // no existing monitor is replaced.
                for (int i = 0; i < grpFlag.Length; i++)
                {
                    string grpItem = System.IO.Path.Combine(grpPath, "GRP" + (i + 1).ToString().PadLeft(2, '0'));
                    
                    if (Common.CommonAction.FnFolderCheck(grpItem))
                    {
                        for (int j = 1; j < monMax; j++)
                        {
                            if (maxMon <= orgTotalCount + createMonCount)
                            {
                                int NewOrgTotalCount = orgTotalCount + createMonCount;
                                string NewOrgCountMaxMon = NewOrgTotalCount.ToString() + "/" + maxMon.ToString();
                                Logger.Logger.Instance.Trace("監視項目数の上限（" + NewOrgCountMaxMon + ")に達しているので監視設定の編集を行いませんでした。(MON追加)");
                                return false;
                            }
                            string monitem = System.IO.Path.Combine(grpItem, "MON" + (j).ToString().PadLeft(2, '0') + ".xml");
                            if (!Common.CommonAction.FnFileCheck(monitem))
                            {
                                string TmpMonPath = Common.CommonAction.FnMakeTempMonFilePath(tmpXmlPath, createMonCount + 1);
                                Common.CommonAction.FnFileCopy(TmpMonPath, monitem, true);

                                createMonCount++;
                            }
                            if (total <= createMonCount)
                            {
                                break;
                            }
                           }
                    }
                    if (total <= createMonCount)
                    {
                        break;
                    }
                }

            }

            // 一時ディレクトリ消し
            System.IO.Directory.Delete(tmpXmlPath, true);

            // This point is also reached when every slot was taken before all total files were
            // placed; the rest stay uncopied and the method still returns true.
            Logger.Logger.Instance.Trace("監視設定の編集に成功しました。");
            return true;
        }
        public MonitorSettingCls()
        {

        }
    }
    class MonitorAutoCreateCls
    {
        #region メンバー変数
        /// <summary>
        /// Supplies the object list, ignore rule, type filter, all-object test and monitor naming
        /// used by FnMakeMonitor. It must be set first, because FnMakeMonitor dereferences it
        /// without a null check.
        /// </summary>
        private MonitorBase.IMonitorBase m_Condition;
        /// <summary>
        /// Generated monitor names longer than this are cut to their first 127 characters.
        /// </summary>
        private const int MONITOR_NAME_MAX_LENGTH = 127;
        #endregion

        #region プロパティ
        public MonitorBase.IMonitorBase Condition
        {
            get { return m_Condition; }
            set { m_Condition = value; }
        }
        #endregion

        #region コンストラクタ/デストラクタ
        #endregion

        #region メソッド

            /// <summary>
            /// 監視作成
            /// </summary>
            /// <param name="objInstanceXml">インスタンス</param>
            /// <returns>true = 正常終了 / false = 異常系終了</returns>
            public bool FnMakeMonitor(ref List<MonitorBase.CMonitorItem> orgMon,string tempPath,string bomBinPath,ref MonitorBase.CInstanceXML objInstanceXml,ref int addMonitorCount)
            {
                bool bRet = false;
                List<string> Objects = new List<string>();
                // If the object list cannot be fetched, false is returned before any monitor is
                // touched.
                if (!this.Condition.FnMonObjects(bomBinPath, ref objInstanceXml, ref Objects))
                {
                    return bRet;
                }
                // ignoreList runs parallel to Objects. Entry j becomes true when Objects[j] needs
                // no new monitor: either the condition excludes it or, below, an existing monitor
                // already watches it.
                List<bool> ignoreList = new List<bool>();
                Logger.Logger.Instance.Debug("無視対象チェック開始");
                for (int i = 0; i < Objects.Count; i++)
                {
                   
                    string objectName =  Objects[i];
                    Logger.Logger.Instance.Debug("チェック対象 : " + objectName);
                    if (Condition.FnMonIgnoreObject(objectName))

                    {
                        Logger.Logger.Instance.Debug("チェック結果 : true");

                        ignoreList.Add(true);
                    }
                    else
                    {
                        Logger.Logger.Instance.Debug("チェック結果 : false");

                        ignoreList.Add(false);
                    }
      
                }
                Logger.Logger.Instance.Debug("無視対象チェック完了");
                Logger.Logger.Instance.Debug("処理対象チェック開始");
                MonitorBase.CMonitorItem cpyItem =null;
                for (int i = 0; i < orgMon.Count(); i++)
                {
                    Logger.Logger.Instance.Debug("チェック対象オブジェクト名 : " + orgMon[i].ObjectName);

                    // Only monitors of a type the condition handles are considered. Monitors that
                    // cover all objects are left alone and are never used as the template.
                    if (!this.Condition.FnIsMonTarget(orgMon[i].Type))
                        continue;

                    //監視オブジェクトから処理対象を見つけた場合　
                    Logger.Logger.Instance.Debug("処理対象 : "+ orgMon[i].ObjectName);
                    if (!this.Condition.FnIsAllObjectMonitor(orgMon[i].ObjectName))
                    {
                        Logger.Logger.Instance.Debug(orgMon[i].ObjectName + "は全オブジェクトをカバーする名称ではないので処理を継続します。");
                        bool bFlag = false;
                        //発見した監視オブジェクトと無視オブジェクトを比較する
                        for (int j = 0; j < Objects.Count(); j++)
                        {
                            //もし、一致したら
                            if (orgMon[i].ObjectName == Objects[j])
                            { 
                                //一致フラグをtrue
                                bFlag = true;
                                ignoreList[j] = true;
                            }
                                
                        }
                        //無視対象に合致しなかった場合は
                        if (!bFlag)
                        {
                            //元の監視を無効にする
                            orgMon[i].Enabled = "false";
                            // An existing per-object monitor whose object was not found is
                            // disabled and written back to its own file at once.
                            orgMon[i].Save();
                            Logger.Logger.Instance.Trace(orgMon[i].FilePath + "監視を無効化します。 ");
                        }

                        //初めての処理対象なら
                        if (cpyItem==null)
                        {
                            //元の監視をコピー
                            Logger.Logger.Instance.Debug(orgMon[i].ObjectName + "は最初の処理対象なので保持します。");

                            // cpyItem refers to the same CMonitorItem as orgMon[i], not a copy, so
                            // the edits below also change that list entry in memory.
                            cpyItem = orgMon[i];
                        }
                    }

                }
                Logger.Logger.Instance.Debug("処理対象チェック完了");
                //何かしら監視オブジェクトがMultiで見つかりcpyに値が入っていたら、
                if(cpyItem!=null)
                {
                    for (int i = 0; i < Objects.Count(); i++)
                    {
                        //無視対象フラグがfalseだったら
                        if (!ignoreList[i])
                        {
                            string target = Objects[i];
                            // The counter is incremented before use, so numbering continues from
                            // the caller's value: starting at 0 with two new objects, 0001.xml and
                            // 0002.xml are written and the count ends at 2.
                            addMonitorCount++;
                            // The template may have been disabled above, so each copy is enabled
                            // again before saving.
                            cpyItem.Enabled = "true";
                            string monName = this.Condition.MonitorName(target);
                            if (MONITOR_NAME_MAX_LENGTH < monName.Length)
                            {
                                monName = monName.Substring(0, MONITOR_NAME_MAX_LENGTH);
                            }
                            cpyItem.Name = monName;
                            cpyItem.ObjectName = target;
                            string tempFilePath = Common.CommonAction.FnMakeTempMonFilePath(tempPath, addMonitorCount);
                            cpyItem.SaveAs(tempFilePath);
                            Logger.Logger.Instance.Trace("監視を作成しました \n" + cpyItem.CMonTostring() + "\n保存先パス:" + tempFilePath);

                        }
                    }
                }
                else
                {
                    Logger.Logger.Instance.Debug("無視オブジェクトのみの為、自動作成を行いません。");

                }
              
                // True is also returned when no template was found and nothing was written;
                // addMonitorCount is then unchanged.
                bRet = true;
                return bRet;
            }
        
        #endregion
    }
}
