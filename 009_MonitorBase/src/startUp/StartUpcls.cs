/*
 * Starts services by running MxSysConf.exe from the given bin directory, first with -start_mxagent
 * and then with -start_mxarchive, logging each result. The archive step runs only after the agent
 * step returns 0, and the method returns true only when both return 0.
 */
using System.IO;
using Common;
using Logger;

namespace startUp
{
    internal static class StartUpcls
    {
        public static bool FnServiceStart(string bomBinPath)
        {
            bool blnRet = false;

            var cmdPath = Path.Combine(bomBinPath, @"MxSysConf.exe");
            // The /wait switch makes the call wait for the program to finish, so its result can be
            // checked.
            var command = $@"start /b /wait """" ""{cmdPath}""";
            if (CommonAction.FnCommandLog($@"{command} -start_mxagent") == 0)
            {
                Logger.Logger.Instance.Trace($"全インスタンスサービスの開始に成功しました。");

                // Appending to the base command keeps -start_mxagent out of the second call.
                command = $@"{command} -start_mxarchive";
                if (CommonAction.FnCommandLog(command) == 0)
                {
                    Logger.Logger.Instance.Trace($"全アーカイブサービスの開始に成功しました。");
                    blnRet = true;
                }
                else
                {
                    Logger.Logger.Instance.Warn($"アーカイブサービスの開始に失敗しました。");
                }
            }
            else
            {
                Logger.Logger.Instance.Warn($"インスタンスサービスの開始に失敗しました。");
            }

            return blnRet;
        }
    }
}
