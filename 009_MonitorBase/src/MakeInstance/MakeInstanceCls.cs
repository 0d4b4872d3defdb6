/*
 * Builds a monitoring instance in steps that stop at the first failure: read the create parameters
 * and startup type from the instance's ini file, run BomCmdInstance.exe with them, then set the
 * instance service's startup type with sc config. The result is true only when the ini file exists
 * and both commands return exit code 0 through CommonAction.FnCommandLog.
 */
using Common;
using Libini;
using System.IO;
using Logger;
namespace MakeInstance
{
    static class MakeInstanceCls
    {
        public static bool FnMakeInstance(string InstanceIdFolderPath, string BomBinPath, string instanceID, string licenseKey, string InstanceFolderName, InstanceValue instanceValue)
        {
            bool bRet = false;

            Logger.Logger.Instance.Trace("インスタンスIDフォルダーパス" + InstanceIdFolderPath);

            string InstanceIniPath = Path.Combine(InstanceIdFolderPath, instanceValue.InstanceIniFile);

            //ファイル存在チェック
            if (!CommonAction.FnFileCheck(InstanceIniPath))
            {
                Logger.Logger.Instance.Warn("インスタンス設定ファイルが存在しませんでした。");
                return bRet;
            }

            string param = "";
            // This read sits outside the try block, so anything it throws reaches the caller
            // instead of being logged and turned into false like the parameter read below.
            string startupType = FnGetIniParam(InstanceIniPath, "Service", "startup");

            //iniファイルからインスタンス構築に必要なパラメーターを取得する
            try
            {
                param = FnGetIniParam(InstanceIniPath, instanceValue.InstanceSection, instanceValue.InstanceKeyParam);
            }
            catch
            {
                Logger.Logger.Instance.Warn("BomCmdInstanceへのパラメータ取得に失敗しました。");
                return bRet;
            }

            //BomCmdInstance.exeによる、Bomインスタンス新規作成
            if (FnCmdInstanceCreate(param, instanceID, licenseKey, BomBinPath, instanceValue.HelperParam))
            {
                Logger.Logger.Instance.Trace(instanceID + "インスタンスの作成に成功しました。");
            }
            else
            {
                Logger.Logger.Instance.Error(InstanceFolderName + "インスタンスの作成に失敗しました。");
                return bRet;
            }

            //Bomインスタンスのサービススタートアップ設定
            if (FnCmdInstanceStart(instanceValue.ServiceAgentHeader, instanceID, startupType))
            {
                bRet = true;
                Logger.Logger.Instance.Trace(instanceID + " インスタンスのサービススタートアップ設定に成功しました。");
            }
            else
            {
                Logger.Logger.Instance.Error(InstanceFolderName + " インスタンスのサービススタートアップ設定に失敗しました。");
                return bRet;
            }

            return bRet;

        }

        //iniファイルから情報取得
        private static string FnGetIniParam(string iniFilePath, string section, string key)
        {
            // A fresh Inifile is loaded on every call, so the file is parsed once per value read.
            Inifile inifile = new Inifile();
            inifile.Load(iniFilePath);
            return inifile.ReadValue(section, key);
        }

        private static bool FnCmdInstanceCreate(string cmdParam, string instanceId, string licenseKey, string BomBinPath, string helperParam)
        {
            cmdParam = cmdParam + " -i:" + instanceId;
            cmdParam = cmdParam + " -k:" + licenseKey;

            var make_instance_exePath = Path.Combine(BomBinPath, "BomCmdInstance.exe");
            // For bin path C:\B, parameters -p, id 01, key K and helper -h, the command is the
            // quoted "C:\B\BomCmdInstance.exe" followed by -p -i:01 -k:K -h; only the exe path is
            // quoted.
            var command = "\"" + make_instance_exePath + "\"" + " " + cmdParam + " " + helperParam;

            return CommonAction.FnCommandLog(command) == 0;

        }

        private static bool FnCmdInstanceStart(string ServiceAgentHeader, string instanceId, string startupType)
        {
            // The service name is the header and the instance id joined with no separator, so
            // header Agent_ and id 01 with type auto give sc config "Agent_01" start= auto; sc
            // needs the space after start=.
            var command = "sc config " + "\"" + ServiceAgentHeader + instanceId + "\"" + " start= " + startupType;

            return CommonAction.FnCommandLog(command) == 0;

        }

    }
}
