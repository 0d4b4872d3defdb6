/*
 * Registers a per-instance archive Windows service. It reads an optional startup type from the
 * instance's ini file, then copies the shared archive XML into the instance's data folder. It
 * rewrites that copy from the CArcIni settings and the instance XML. It then runs the service
 * executable to install the service, and runs sc to set recovery actions and, when a startup type
 * was read, that type. A failure before the install returns false at once. Failures after the
 * install are logged and make the result false, while the later steps still run.
 */
using System;
using System.IO;
using Common;
using Logger;
using MonitorBase;
using MonitorSetting;

namespace MonitorSetting
{
    //アーカイブサーバ登録
    class ArchiveServiceRegistrationCls
    {

        /// <summary>
        /// Returns true only when the install and every later sc command succeed. A missing ini
        /// file is not an error, but an ini that throws while loading is.
        /// </summary>
        public static bool FnArchiveServiceRegistration(string InstanceFolderPath,
            CArcIni cArcIni,
            string bomRootPath,
            string bomDataDirPath,
            string bomBinPath,
            String InstanceID,
            ref CInstanceXML objInstanceXML,
            ArchiveValue archiveValue)
        {
            bool result = false;

            //------------------------------------------------------------
            //  Brh_ARC.iniから、設定値を取得
            //------------------------------------------------------------
            string arcIniPath = System.IO.Path.Combine(InstanceFolderPath, archiveValue.BomArcIni);
            Logger.Logger.Instance.Debug("インスタンス毎のアーカイブ設定保存ファイルパス : " + arcIniPath);

            // Stays empty when the ini file is missing, which makes the startup-type step be
            // skipped.
            string siStartUp = "";  //サービスの回復が、有効な場合のみ参照。
            MonitorBase.CInstanceArchiveIni cInstanceArchiveIni = new MonitorBase.CInstanceArchiveIni();
            if (CommonAction.FnFileCheck(arcIniPath))
            {
                try
                {
                    cInstanceArchiveIni.Load(arcIniPath);
                    siStartUp = cInstanceArchiveIni.StartUp;
                    Logger.Logger.Instance.Trace("インスタンス毎のアーカイブ設定取得に成功しました。");
                    Logger.Logger.Instance.Debug("アーカイブ設定値 : " + siStartUp);
                }
                catch
                {
                    Logger.Logger.Instance.Trace("インスタンス毎のアーカイブ設定取得に失敗しました。");
                    return result;
                }
            }
            else
            {
                Logger.Logger.Instance.Trace("インスタンス毎のアーカイブ設定ファイルが存在しませんでした。");
            }

            //------------------------------------------------------------
            //  ARC.xmlをコピー
            //------------------------------------------------------------
            string arcXmlPath = System.IO.Path.Combine(bomRootPath, archiveValue.BomCommonOption, archiveValue.BomArcXml);
            string strMonPath = System.IO.Path.Combine(bomDataDirPath, archiveValue.InstancePath, InstanceID);
            string copyArXmlPath = System.IO.Path.Combine(strMonPath, archiveValue.BomArcXml);
            Logger.Logger.Instance.Trace("ARC.xmlのコピーを行います。\nfrom:" + arcXmlPath + "\nto:" + copyArXmlPath);
            try
            {
                // Overwriting is allowed, so running again for the same instance replaces the
                // earlier copy and any edits made to it.
                System.IO.File.Copy(arcXmlPath, copyArXmlPath, true);//上書きを許可
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.Exception($"ARC.xmlのコピーに失敗しました[{e}]。");
                return result;
            }

            //------------------------------------------------------------
            //  ARC.xmlを書き換える。
            //------------------------------------------------------------
            CArcXml objcArcXml = new CArcXml();
            objcArcXml.Load(copyArXmlPath);

            //Brh_ARC.iniの FileOutの内容をチェックし、ONの場合は指定したフォルダにCSVを吐き出す
            if (string.Equals(cArcIni.FileOut, "ON", StringComparison.OrdinalIgnoreCase))
            {
                // The comparison ignores case, so "on" or "On" also select CSV output. With
                // SystemDrive "C:" and InstallToolPath "Tool", the server name becomes
                // C:\Tool\arcdat\, including the trailing backslash.
                objcArcXml.ServerName = $@"{archiveValue.SystemDrive}\{archiveValue.InstallToolPath}\arcdat\";
                objcArcXml.DbName = @"CSV";
            }
            else
            {
                // In this branch DbName keeps whatever the copied shared XML holds.
                objcArcXml.ServerName = cArcIni.ServerName;
            }
            // Interval, Bind and the instance's host and domain are written in both branches.
            objcArcXml.Interval = cArcIni.Interval.ToString();
            objcArcXml.Bind = cArcIni.Bind;
            objcArcXml.Host = objInstanceXML.Host;
            objcArcXml.Domain = objInstanceXML.Domain;

            //書き換えた内容を保存する。
            objcArcXml.Save();
            //------------------------------------------------------------
            // サービス登録
            //------------------------------------------------------------
            String serviceName = archiveValue.ServiceArhiveHeader + InstanceID;
            // Both values are checked before they are pasted into a command line. The service name
            // is the header followed by the instance ID, so header "Arc_" and ID "001" give
            // "Arc_001".
            if (!FnIsSafeCommandArgument(InstanceID) || !FnIsSafeCommandArgument(serviceName))
            {
                Logger.Logger.Instance.Warn(InstanceFolderPath + "アーカイブサービス名に使用できない文字が含まれています。");
                return result;
            }
            string arcSrvPath = System.IO.Path.Combine(bomBinPath, @"BomArchiveService.exe");
            // Only the executable path is quoted in this command; the ID and service name are
            // inserted as they stand.
            string setCommand = "\"" + arcSrvPath + "\" -install -I:" + InstanceID + " -name:" + serviceName + " -start:auto";
            int ret = CommonAction.FnCommandLog(setCommand);
            // A zero return from FnCommandLog is taken as success; any other value skips the
            // recovery and startup settings.
            if (ret == 0)
            {
                result = true;
                //サービス障害時の回復設定
                setCommand = "Sc failure \"" + serviceName + "\" reset= 0 actions= restart/60000/restart/60000/none/60000";
                int retCode = CommonAction.FnCommandLog(setCommand);
                if (retCode != 0)
                {
                    result = false;

                    Logger.Logger.Instance.Warn(InstanceFolderPath + "アーカイブサービスの登録（回復操作）に失敗しました。");
                }

                //スタートアップの種類
                if (!string.IsNullOrWhiteSpace(siStartUp))
                {
                    // This runs even when the recovery step failed, so one call can log both
                    // failures.
                    if (!FnIsSafeCommandArgument(siStartUp))
                    {
                        result = false;
                        Logger.Logger.Instance.Warn(InstanceFolderPath + "アーカイブサービスのスタートアップの種類に使用できない文字が含まれています。");
                    }
                    else
                    {
                        // siStartUp is passed to sc unquoted as the start= value, for example
                        // "auto" or "demand".
                        setCommand = $@"sc config ""{serviceName}"" start= {siStartUp}";
                        retCode = CommonAction.FnCommandLog(setCommand);
                        if (retCode != 0)
                        {
                            result = false;
                            Logger.Logger.Instance.Warn(InstanceFolderPath + "アーカイブサービスのスタートアップの種類(" + siStartUp + "）設定に失敗しました。");
                        }
                    }
                }
                // result is never set back to true after a failure, so the success trace appears
                // only when every step passed.
                if (result)
                {
                    Logger.Logger.Instance.Trace("アーカイブサービスの登録に成功しました。");
                }
            }
            else
            {
                Logger.Logger.Instance.Warn(InstanceFolderPath + "アーカイブサービスの登録に失敗しました。");
            }

            return result;
        }

        /// <summary>
        /// コマンドラインに埋め込んでも安全な値か判定する
        /// </summary>
        private static bool FnIsSafeCommandArgument(string value)
        {
            // Null or empty is treated as acceptable and returns true. Otherwise, any double
            // quote, &, |, <, >, ^, %, carriage return or line feed makes the result false, so
            // "auto" passes and "a&b" fails.
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            return value.IndexOfAny(new[] { '"', '&', '|', '<', '>', '^', '%', '\r', '\n' }) < 0;
        }
    }
}
