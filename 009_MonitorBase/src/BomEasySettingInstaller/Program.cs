/*
 * Runs an unattended BOM setup from the folder that holds the executable. It first checks for a
 * second run, admin rights, the OS and free space on the system drive. It then installs the MSI
 * from the setup folder with msiexec, reads the install, Bin and Data folders from the registry
 * and copies the environment files. For each instance subfolder it creates the instance, imports
 * its CAB settings, may edit monitors and may register archive services, then it starts services
 * once. Most steps are wrapped in FnCustomExecute hooks, and any nonzero hook result aborts with
 * code 1. FnExit logs the code, releases and closes the shared mutex from Mutexcls and ends the
 * process, so each failing check stops the run on the spot.
 */
using System;
using System.IO;
using CheckItem;
using Common;
using Libini;
using MakeInstance;
using MonitorBase;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using WixToolset.Dtf.WindowsInstaller;
using MonitorSetting;
using Logger;
using startUp;

namespace BomEasySettingInstaller
{
    /// <summary>
    /// BOM相関メイン処理
    /// </summary>
    class Program
    {
        // コンソール表示用
        public static class Kernel32
        {
            /// <summary>
            /// AllocConsole Dll設定
            /// </summary>
            [DllImport("kernel32.dll")]
            public static extern bool AllocConsole();
        }

        /// <summary>
        /// メイン処理
        /// </summary>
        /// <param name="args">指定なし</param>
        static void Main(string[] args)
        {
            //UnhandledExceptionイベントハンドラを追加
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Attaches a console so that the Console.WriteLine messages for codes 18 and 23 can be
            // seen. Its bool result is ignored, so a process that already has a console simply
            // carries on.
            Kernel32.AllocConsole();

            // The mutex must exist before the running check and before any FnExit call, because
            // FnExit touches Mutexcls.MutexValue on every exit.
            Mutexcls.MutexMake();
            // 常駐確認
            if (IsAlreadyRunningCls.FnIsAlreadyRunning(Mutexcls.MutexValue))
            {
                // On code 18, FnExit writes to the console instead of the log and skips
                // ReleaseMutex. The logger is only set up further down.
                FnExit(18);
            }

            //バッチの処理変数
            string wRootPath = AppDomain.CurrentDomain.BaseDirectory;
            // Makes sure the root ends in a backslash, so "C:\Setup" becomes "C:\Setup\" before it
            // is combined into paths and logged.
            if (wRootPath.Substring(wRootPath.Length - 1) != @"\")
            {
                wRootPath += @"\";
            }
            string wLogFolderPath = Path.Combine(wRootPath, "logs");
            wLogFolderPath = System.IO.Path.GetFullPath(wLogFolderPath);
            string wLogFilePath = Path.Combine(wLogFolderPath, "Result.log");

            //ログ出力用フォルダーとファイル作成
            try
            {
                Directory.CreateDirectory(wLogFolderPath);
                // File.Create truncates an existing Result.log, so each run starts with an empty
                // log. The empty using block only creates the file and closes the handle before
                // the path is passed to Logger.Init.
                using (FileStream fs = File.Create(wLogFilePath))
                {
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Code 23 is printed to the console by FnExit, because logging is not yet
                // initialised at this point.
                FnExit(23);
            }

            //ログ設定の開始
            Logger.Logger.Instance.Init(ConfigurationManager.AppSettings["LogLevel"], wLogFilePath);
            Logger.Logger.Instance.Info("●BOMかんたん設定インストーラーを開始します。");

            //インストール前カスタム処理
            if (FnCustomExecute("CheckAdminBefore") != 0)
            {
                // FnExit calls Environment.Exit and never returns, so each if-block like this one
                // acts as an early stop. Code 1 is shared by every hook failure, and the hook's
                // own exit code appears only in the log.
                FnExit(1);
            }

            //実行ユーザ権限の確認
            Logger.Logger.Instance.Info("実行ユーザのAdmin権限の確認を行います。");
            Logger.Logger.Instance.Debug("実行ユーザ名： " + Environment.UserName);
            // A run without administrator rights stops with code 2, before any install step has
            // run.
            if (!IsAdminCls.FnIsAdmin())
            {
                Logger.Logger.Instance.Error("実行ユーザに管理者権限がありません。Administratorで作業を行ってください。");
                FnExit(2);
            }
            Logger.Logger.Instance.Trace("Admin権限の確認を行いました。");

            //インストール後カスタム処理
            if (FnCustomExecute("CheckAdminAfter") != 0)
            {
                FnExit(1);
            }

            //サポートOS属性のチェック
            if (FnCustomExecute("CheckOSTypeBefore") != 0)
            {
                FnExit(1);
            }
            Logger.Logger.Instance.Trace("動作環境OSの確認を行います。");
            // An OS rejected by DoesItSupport.FnDoesItSupportBOM8 stops the run with code 3.
            if (!DoesItSupport.FnDoesItSupportBOM8())
            {
                Logger.Logger.Instance.Error("動作環境OSではありません。マニュアルで動作環境を確認の上、作業を行ってください。");
                FnExit(3);
            }
            if (FnCustomExecute("CheckOSTypeAfter") != 0)
            {
                FnExit(1);
            }

            //インストールに必要な空き容量の確認
            if (FnCustomExecute("CheckFreeSpaceBefore") != 0)
            {
                FnExit(1);
            }
            Logger.Logger.Instance.Trace("空き容量の確認を行います。");
            Logger.Logger.Instance.Debug("必要空き容量 : " + controlvalue.cINSTALL_FREE_SPACE_MB + "MB");
            // The system drive, for example "C:", is reused later as the drive for INSTALLDIR and
            // as archiveValue.SystemDrive. Free space is therefore checked on the drive the
            // install targets.
            String driveLetter = Environment.GetEnvironmentVariable("SystemDrive");
            DriveInfo wDis = new DriveInfo(driveLetter);
            // Converts bytes to whole MB by truncating division, so 5,368,709,120 bytes becomes
            // 5120. The cINSTALL_FREE_SPACE_MB threshold is parsed on every run, and a non-numeric
            // value throws and ends through the unhandled-exception handler with 99.
            Int32 wFreeSpace = (Int32)(wDis.TotalFreeSpace / 1024 / 1024);
            if (wFreeSpace < Int32.Parse(controlvalue.cINSTALL_FREE_SPACE_MB))
            {
                Logger.Logger.Instance.Debug("空き容量が" + wFreeSpace.ToString() + "MBしかありませんでした。");
                Logger.Logger.Instance.Error("空き容量不足のため処理を中断しました。");
                FnExit(19);
            }
            if (FnCustomExecute("CheckFreeSpaceAfter") != 0)
            {
                FnExit(1);
            }

            //ルートパスの表示
            Logger.Logger.Instance.Trace("BOMかんたん設定インストーラーのルートパス：" + wRootPath);            

            //アーキテクチャチェック
            string wInstallerArch = Environment.GetEnvironmentVariable("Processor_Architecture");
            Logger.Logger.Instance.Debug("スクリプト動作アーキテクチャ：" + wInstallerArch);            

            String regBOM = controlvalue.cBOM_REG;
            String regBomKey = controlvalue.cBOM_REG_KEY;
            String regBomInstall = controlvalue.cBOM_REG_INSTALL;
            String regBomBin = controlvalue.cBOM_REG_BIN;
            String regBomDataDir = controlvalue.cBOM_REG_DATADIR;
            // regWow is the only prefix handed to BomInstalled.FnBomInstalled. The regBOM values
            // are only logged here; after installation they are read under HKLM.
            String regWow = @"SOFTWARE\";
            Logger.Logger.Instance.Trace("次のレジストリを走査します。");
            Logger.Logger.Instance.Trace(regBOM + regBomKey);
            Logger.Logger.Instance.Trace(regBOM + regBomInstall);
            Logger.Logger.Instance.Trace(regBOM + regBomBin);
            Logger.Logger.Instance.Trace(regBOM + regBomDataDir);

            //BOMインストール状態の確認
            if (FnCustomExecute("CheckBOMInstallBefore") != 0)
            {
                FnExit(1);
            }
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "が既にインストールされているか確認を行います。");

            //BOMインストーラーの存在確認
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "インストーラーを確認します。");
            // The MSI is expected at root\cSETUP_PATH_INSTALLER\cBOM_MSI. If the file is missing,
            // the run stops with 21 before any product code is read.
            string bomMsiPath = Path.Combine(wRootPath, controlvalue.cSETUP_PATH_INSTALLER, controlvalue.cBOM_MSI);
            Logger.Logger.Instance.Debug("インストーラーパス : " + bomMsiPath);
            if (!CommonAction.FnFileCheck(bomMsiPath))
            {
                Logger.Logger.Instance.Error(controlvalue.cBOM_MAJOR_VERSION + "インストーラーが確認できませんでした。");
                FnExit(21);
            }
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "インストーラーを確認しました。");

            //confにbomの製品コードが記載されているかを確認
            Logger.Logger.Instance.Trace("configファイルからプロダクトコードを取得します");
            List<string> productCodeList = new List<string>();
            String bomInstalledProductCode = ConfigurationManager.AppSettings["bomInstalledProductCode"];
            String bomProductCode = "";

            // An optional product code in config is stored as comma-separated groups and rebuilt
            // as a braced string, so "A,B,C,D,E" becomes "{A-B-C-D-E}". An empty or absent setting
            // adds nothing to the list.
            if (!string.IsNullOrEmpty(bomInstalledProductCode))
            {
                string[] productCode = bomInstalledProductCode.Split(',');
                bomProductCode = "{" + string.Join("-", productCode) + "}";
                productCodeList.Add(bomProductCode);
                Logger.Logger.Instance.Trace("configファイルからプロダクトコードを取得しました");
                Logger.Logger.Instance.Debug("取得したプロダクトコード : " + bomProductCode);
            }

            //MSIファイルからプロダクトコードを取得
            Logger.Logger.Instance.Trace("MSIファイルからプロダクトコードを取得します。");
            Logger.Logger.Instance.Debug("MSIファイルパス : " + bomMsiPath);
            // bomProductCode is overwritten with the MSI's code, so the list ends as [config code,
            // MSI code] or just [MSI code]. The whole list goes to FnBomInstalled, and a true
            // result stops the run with code 4.
            if (!FnGetMsiProductCode(bomMsiPath, ref bomProductCode))
            {
                Logger.Logger.Instance.Error("MSIファイルからプロダクトコードの取得に失敗しました。");
                FnExit(22);
            }
            productCodeList.Add(bomProductCode);
            Logger.Logger.Instance.Trace("MSIファイルからプロダクトコードを取得しました。");
            Logger.Logger.Instance.Debug("取得したプロダクトコード : " + bomProductCode);
            if (BomInstalled.FnBomInstalled(regWow, productCodeList))
            {
                Logger.Logger.Instance.Error(controlvalue.cBOM_MAJOR_VERSION + "が既にインストールされています。" + controlvalue.cBOM_MAJOR_VERSION + "をアンインストールしてから再度実行してください。");
                FnExit(4);
            }
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "はインストールされていませんでした。");

            //BOMインストール後カスタム処理
            if (FnCustomExecute("CheckBOMInstallAfter") != 0)
            {
                FnExit(1);
            }

            //BOMのインストール
            if (FnCustomExecute("InstallBOMBefore") != 0)
            {
                FnExit(1);
            }
            Logger.Logger.Instance.Info(controlvalue.cBOM_MAJOR_VERSION + "のインストールを行います。");
            // driveLetter sets the drive of the install folder. wLogFolderPath receives the
            // msiexec log, so installer.log sits beside Result.log.
            if (FnBomInstall(wLogFolderPath, driveLetter, bomMsiPath))
            {
                Logger.Logger.Instance.Info(controlvalue.cBOM_MAJOR_VERSION + "のインストールに成功しました。");
            }
            else
            {
                Logger.Logger.Instance.Error(controlvalue.cBOM_MAJOR_VERSION + "のインストールに失敗しました。");
                FnExit(5);
            }
            if (FnCustomExecute("InstallBOMAfter") != 0)
            {
                FnExit(1);
            }

            //BOMインストール先の取得
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "のインストール先を確認します。");
            String bomInstallDir = "";
            try
            {
                // OpenSubKey gives null when regBOM is absent, and GetValue gives null when the
                // value is missing. Either case throws on the dereference and lands in the catch
                // with code 6, while a value that is present but blank is caught separately with
                // 7.
                Microsoft.Win32.RegistryKey bomRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regBOM);
                bomInstallDir = bomRegKey.GetValue(regBomInstall).ToString();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Exception(String.Format("{0}のインストール先が確認できませんでした。[{1}]", controlvalue.cBOM_MAJOR_VERSION, ex));
                FnExit(6);
            }
            if (String.IsNullOrWhiteSpace(bomInstallDir))
            {
                Logger.Logger.Instance.Error(controlvalue.cBOM_MAJOR_VERSION + "のインストール先が確認できませんでした。");
                FnExit(7);
            }
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "のインストール先を確認しました。");
            Logger.Logger.Instance.Debug(controlvalue.cBOM_MAJOR_VERSION + "のインストール先フォルダ : " + bomInstallDir);

            //Binフォルダー、Dataフォルダーの取得
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "のBinフォルダーを確認します。");
            String bomBinPath = "";
            try
            {
                // This is the same lookup as for the install folder, with the key reopened for the
                // Bin value. A missing key or value exits with 8, and a blank one exits with 9.
                Microsoft.Win32.RegistryKey bomRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regBOM);
                bomBinPath = bomRegKey.GetValue(regBomBin).ToString();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Exception(String.Format("{0}のBinフォルダーが確認できませんでした。[{1}]", controlvalue.cBOM_MAJOR_VERSION, ex));
                FnExit(8);
            }
            if (String.IsNullOrWhiteSpace(bomBinPath))
            {
                Logger.Logger.Instance.Error(controlvalue.cBOM_MAJOR_VERSION + "のBinフォルダーが確認できませんでした。");
                FnExit(9);
            }
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "のBinフォルダーを確認しました。");
            Logger.Logger.Instance.Debug(controlvalue.cBOM_MAJOR_VERSION + "のBinフォルダーパス : " + bomBinPath);
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "のDataフォルダーを確認します。");
            String bomDataPath = "";
            try
            {
                // The Data lookup reuses codes 8 and 9 from the Bin lookup, so the exit code alone
                // does not show which folder was missing. Only the logged message tells them
                // apart.
                Microsoft.Win32.RegistryKey bomRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regBOM);
                bomDataPath = bomRegKey.GetValue(regBomDataDir).ToString();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Exception(String.Format("{0}のDataフォルダーが確認できませんでした。[{1}]", controlvalue.cBOM_MAJOR_VERSION, ex));
                FnExit(8);
            }
            if (String.IsNullOrWhiteSpace(bomDataPath))
            {
                Logger.Logger.Instance.Error(controlvalue.cBOM_MAJOR_VERSION + "のDataフォルダーが確認できませんでした。");
                FnExit(9);
            }
            Logger.Logger.Instance.Trace(controlvalue.cBOM_MAJOR_VERSION + "のDataフォルダーを確認しました。");
            Logger.Logger.Instance.Debug(controlvalue.cBOM_MAJOR_VERSION + "のDataフォルダーパス : " + bomDataPath);

            //環境設定ファイルの展開処理
            if (FnCustomExecute("ImportEnvironmentBefore") != 0)
            {
                FnExit(1);
            }
            // The source is root\cSETUP_PATH_ENV_CONFIG and the target is the same relative folder
            // under the Data path. This code does not create the target folder; it passes the path
            // to FnFileCopy as it is.
            string wEnvConfigFolderPath = Path.Combine(wRootPath, controlvalue.cSETUP_PATH_ENV_CONFIG);
            string wEnvSetFolderPath = Path.Combine(bomDataPath, controlvalue.cSETUP_PATH_ENV_CONFIG);
            bool wRet = false;
            Logger.Logger.Instance.Trace("環境設定ファイルのコピーを開始します。");
            Logger.Logger.Instance.Debug("環境設定ファイルパス : " + wEnvConfigFolderPath);
            //二重コピーを避けるため、フォルダとファイルを分けてコピー
            if (CommonAction.FnFolderCheck(wEnvConfigFolderPath))
            {
                // GetFiles lists only the top level, so this loop does not copy subfolders of the
                // environment folder.
                String[] wFiles = System.IO.Directory.GetFiles(wEnvConfigFolderPath);
                try
                {
                    for (int i = 0; i < wFiles.Length; i++)
                    {
                        //取得したオブジェクトをフルパスに分解して、ファイルのみ取り出す
                        String filename = System.IO.Path.GetFileName(wFiles[i]);

                        //フォルダパスとファイル名を結合してコピー元パスを作る
                        string tmpEnvConfigFilePath = Path.Combine(wEnvConfigFolderPath, filename);
                        string tmpEnvSetFilePath = Path.Combine(wEnvSetFolderPath, filename);
                        // The loop stops at the first failed copy, so wRet stays false for it. An
                        // empty folder leaves wRet false and exits with 10.
                        wRet = CommonAction.FnFileCopy(tmpEnvConfigFilePath, tmpEnvSetFilePath, true);
                        if (!wRet)
                        {
                            break;
                        }
                    }
                }
                catch
                {
                    // An exception thrown during the copy is treated like a failed copy and leads
                    // to code 10.
                    wRet = false;
                }
                if (wRet)
                {
                    Logger.Logger.Instance.Info("環境設定ファイルのコピーに成功しました。");
                    Logger.Logger.Instance.Debug("コピー先ファイルパス : " + wEnvSetFolderPath);
                }
                else
                {
                    Logger.Logger.Instance.Error("環境設定ファイルのコピーに失敗しました。");
                    FnExit(10);
                }
            }
            else
            {
                // A missing environment folder is not an error, and the run continues to instance
                // creation.
                Logger.Logger.Instance.Warn("環境設定のフォルダー[" + wEnvConfigFolderPath + "]が存在しません。処理をスキップします。");
            }
            if (FnCustomExecute("ImportEnvironmentAfter") != 0)
            {
                FnExit(1);
            }

            //インスタンスの作成
            string wInstanceFolderPath = Path.Combine(wRootPath, controlvalue.cSETUP_PATH_ENV_INSTANCE);
            // IsArchiveInstall turns true only when cARC_INI exists in the instance folder. In
            // that case every instance gets archive registration, and all of them share the one
            // tmpArcIni.
            Boolean IsArchiveInstall = false;
            Logger.Logger.Instance.Trace("インスタンスの作成を開始します。");
            Logger.Logger.Instance.Trace("インスタンスフォルダーを確認します。");
            Logger.Logger.Instance.Debug("インスタンスフォルダーパス" + wInstanceFolderPath);
            // Everything up to service start depends on this folder. Without it no instance is
            // made and no service is started, and the run goes straight to the EndInstaller hook
            // and exit 0.
            if (CommonAction.FnFolderCheck(wInstanceFolderPath))
            {
                Logger.Logger.Instance.Trace("インスタンスフォルダーを確認しました。");
                // Each direct subfolder is one instance. Its name serves as the instance id and
                // also as the license file name.
                String[] instanceFoldername = System.IO.Directory.GetDirectories(wInstanceFolderPath);
                String tmpArcIniFile = Path.Combine(wInstanceFolderPath, controlvalue.cARC_INI);

                //アーカイブ設定を読み込みます。
                Logger.Logger.Instance.Trace("アーカイブ設定を読み込みます。");
                Logger.Logger.Instance.Debug(tmpArcIniFile ?? "");
                CArcIni tmpArcIni = new CArcIni();
                if (CommonAction.FnFileCheck(tmpArcIniFile))
                {
                    tmpArcIni.Load(tmpArcIniFile);
                    IsArchiveInstall = true;
                }
                Logger.Logger.Instance.Trace("アーカイブ設定を読み込みました。");
                Logger.Logger.Instance.Debug(String.Format("isArchiveInstall : {0}", IsArchiveInstall));

                //ini から 監視項目自動生成、インストール後サービス実行のフラグを取得
                Logger.Logger.Instance.Trace("インスタンス全体設定ファイルを読み込みます。");
                Inifile tmpIni = new Inifile();
                // When cINSTANCES_INI is absent, monitors are edited (1) and services are started
                // (0 means start). When the file exists, both keys must parse as integers, or
                // Int32.Parse throws and the run ends through the exception handler with 99.
                Int32 wAutoMake = 1;
                Int32 wNoServiceStart = 0;
                String wWorkInstancesIniFile = Path.Combine(wInstanceFolderPath, controlvalue.cINSTANCES_INI);
                Logger.Logger.Instance.Debug("インスタンス全体設定ファイルパス :  " + wWorkInstancesIniFile);
                if (CommonAction.FnFileCheck(wWorkInstancesIniFile))
                {
                    tmpIni.Load(wWorkInstancesIniFile);
                    wAutoMake = Int32.Parse(tmpIni.ReadValue(controlvalue.cINSTANCES_SECTION, controlvalue.cINSTANCES_KEY_MONAUTOMAKE));
                    wNoServiceStart = Int32.Parse(tmpIni.ReadValue(controlvalue.cINSTANCES_SECTION, controlvalue.cINSTANCES_KEY_NOSERVICESTART));
                    Logger.Logger.Instance.Trace("インスタンス全体設定ファイルを読み込みました。");
                    Logger.Logger.Instance.Debug(String.Format("監視項目自動生成           : {0}", wAutoMake));
                    Logger.Logger.Instance.Debug(String.Format("インストール後サービス実行 : {0}", wNoServiceStart));
                }

                //BOMCmd.ini から ２．インスタンス全般の規定値 を取得。
                Logger.Logger.Instance.Trace("インスタンス全般の規定値,config設定値を読み込みます。");
                // instanceValue holds the fixed creation settings plus the helper parameter from
                // config, and it is passed unchanged to MakeInstanceCls.FnMakeInstance for every
                // instance.
                InstanceValue instanceValue = new InstanceValue
                {
                    InstanceIniFile = controlvalue.cINSTANCE_INI,           //BOMCmd.iniファイル名
                    InstanceSection = controlvalue.cBOMCMDINSTANCE_SECTION, //"BOMCMD MAKEINSTANCE"
                    InstanceKeyParam = controlvalue.cBOMCMDINSTANCE_KEY_PARAMETER, //[HELPER]
                    HelperParam = ConfigurationManager.AppSettings["cCMDINSTANCE_HELPER_PARAM"],
                    ServiceAgentHeader = controlvalue.cBOM_SERVICE_AGENT_HEADER //インスタンスサービス用のインスタンスサービス名のヘッダー
                };
                Logger.Logger.Instance.Trace("インスタンス全般の規定値,config設定値を読み込みました。");
                Logger.Logger.Instance.Debug("instanceIniFile    : " + instanceValue.InstanceIniFile);
                Logger.Logger.Instance.Debug("instanceSection    : " + instanceValue.InstanceSection);
                Logger.Logger.Instance.Debug("instanceKeyParam   : " + instanceValue.InstanceKeyParam);
                Logger.Logger.Instance.Debug("helperParam        : " + instanceValue.HelperParam);
                Logger.Logger.Instance.Debug("serviceAgentHeader : " + instanceValue.ServiceAgentHeader);

                //監視項目全般の規定値,config設定値を取得
                Logger.Logger.Instance.Trace("監視項目全般の規定値,config設定値を読み込みます。");
                MonitorSetting.MonitorValue monitorValue = new MonitorSetting.MonitorValue
                {
                    InstancePath = controlvalue.cBOM_INSTANCE_PATH, //インスタンス配下に作成するフォルダーパス
                    InstanceMonitorPath = controlvalue.cBOM_INSTANCE_MONITOR_PATH, //インスタンス配下のmonitorフォルダーパス
                    GrpMax = 0,
                    MonMax = 0,
                    BomCommonOption = controlvalue.cBOM_COMMON_OPTION, //BOMCmd引数の共通オプション
                    BomGrpXml = controlvalue.cBOM_GRP_XML //グループ情報表示のためのファイル取得フォーマット
                };
                int wGrpMax = 0;
                // The limit is clamped to 0..99, and a missing or non-numeric setting falls back
                // to 99. For example, "150" gives 99, "-3" gives 0 and "abc" gives 99.
                if (Int32.TryParse(ConfigurationManager.AppSettings["cBOM_GROUP_MAX"], out wGrpMax))
                {
                    if (wGrpMax < 0)
                    {
                        wGrpMax = 0;
                    }
                    else if (wGrpMax > 99)
                    {
                        wGrpMax = 99;
                    }
                    monitorValue.GrpMax = wGrpMax;
                }
                else
                {
                    monitorValue.GrpMax = 99;
                }
                int wMonMax = 0;
                // Uses the same clamp and fallback as GrpMax.
                if (Int32.TryParse(ConfigurationManager.AppSettings["cBOM_MONITOR_MAX"], out wMonMax))
                {
                    if (wMonMax < 0)
                    {
                        wMonMax = 0;
                    }
                    else if (wMonMax > 99)
                    {
                        wMonMax = 99;
                    }
                    monitorValue.MonMax = wMonMax;
                }
                else
                {
                    monitorValue.MonMax = 99;
                }
                Logger.Logger.Instance.Trace("監視項目全般の規定値,config設定値を読み込みました。");
                Logger.Logger.Instance.Debug("InstancePath        : " + monitorValue.InstancePath);
                Logger.Logger.Instance.Debug("InstanceMonitorPath : " + monitorValue.InstanceMonitorPath);
                Logger.Logger.Instance.Debug(String.Format("GrpMax              : {0}", monitorValue.GrpMax));
                Logger.Logger.Instance.Debug(String.Format("MonMax              : {0}", monitorValue.MonMax));
                Logger.Logger.Instance.Debug("BomCommonOption     : " + monitorValue.BomCommonOption);
                Logger.Logger.Instance.Debug("BomGrpXml           : " + monitorValue.BomGrpXml);

                //アーカイブサービス全般の規定値,config設定値を取得
                Logger.Logger.Instance.Trace("アーカイブサービス全般の規定値,config設定値を読み込みます。");
                // archiveValue is used only when IsArchiveInstall is true, and it carries the
                // system drive read earlier.
                ArchiveValue archiveValue = new ArchiveValue
                {
                    BomCommonOption = controlvalue.cBOM_COMMON_OPTION, //BOMCmd引数の共通オプション
                    BomArcXml = controlvalue.cBOM_ARC_XML, //アーカイブ情報表示のためのファイル取得フォーマット
                    BomArcIni = controlvalue.cARCHIVE_INI, //追加アーカイブの情報を記載したファイル
                    InstancePath = controlvalue.cBOM_INSTANCE_PATH, //インスタンス配下に作成するフォルダーパス
                    SystemDrive = driveLetter, // ドライブレター
                    ServiceArhiveHeader = controlvalue.cBOM_SERVICE_ARCHIVE_HEADER, //インスタンスのサービス名のヘッダー
                    InstallToolPath = controlvalue.cINSTALL_TOOL_PATH
                };
                Logger.Logger.Instance.Trace("アーカイブサービス全般の規定値,config設定値を読み込みました。");
                Logger.Logger.Instance.Debug("BomCommonOption     : " + archiveValue.BomCommonOption);
                Logger.Logger.Instance.Debug("BomArcXml           : " + archiveValue.BomArcXml);
                Logger.Logger.Instance.Debug("BomArcIni           : " + archiveValue.BomArcIni);
                Logger.Logger.Instance.Debug("InstancePath        : " + archiveValue.InstancePath);
                Logger.Logger.Instance.Debug("ServiceArhiveHeader : " + archiveValue.ServiceArhiveHeader);
                Logger.Logger.Instance.Debug("SystemDrive         : " + archiveValue.SystemDrive);
                Logger.Logger.Instance.Debug("InstallToolPath     : " + archiveValue.InstallToolPath);

                // Instances are handled in the order GetDirectories returns them. The first
                // failing step stops the whole run and leaves later instances untouched.
                for (Int32 i = 0; i < instanceFoldername.Length; i++)
                {
                    String wInstanceIdFolderPath = instanceFoldername[i];
                    String wInstanceFolderName = Path.GetFileName(wInstanceIdFolderPath);
                    String instanceId = wInstanceFolderName;

                    //ローカルホストの場合、接続先をローカルホスト名に置換して実行します。
                    if (instanceId == controlvalue.cINSTANCE_LOCALHOST)
                    {
                        // The reserved folder name cINSTANCE_LOCALHOST is replaced by this
                        // machine's name as the instance id. wInstanceFolderName still keeps the
                        // folder name for the license lookup.
                        instanceId = Environment.MachineName;
                    }

                    Logger.Logger.Instance.Debug("InstanceID         : " + instanceId);
                    Logger.Logger.Instance.Debug("InstanceFolderName : " + wInstanceFolderName);

                    //インスタンス作成前カスタム処理
                    if (FnCustomExecute("CreateInstanceBefore") != 0)
                    {
                        FnExit(1);
                    }

                    //そのインスタンスIDのライセンス数,ライセンスキーの取得
                    String wLicensePath = Path.Combine(wRootPath, controlvalue.cSETUP_PATH_LICENSE, wInstanceFolderName);
                    // The license file sits at root\cSETUP_PATH_LICENSE\<instance folder name>,
                    // with no extension added. If it is missing, the run stops with 11.
                    if (!CommonAction.FnFileCheck(wLicensePath))
                    {
                        Logger.Logger.Instance.Error("ライセンスファイルが存在しませんでした。");
                        FnExit(11);
                    }
                    Inifile tmpIni1 = new Inifile();
                    //ライセンス情報を読み込む
                    //INIファイル内の[LICENSE]セクションの"KEY" "LICENSE"キーから値を読み込む
                    tmpIni1.Load(wLicensePath);
                    String licenseKey = tmpIni1.ReadValue(controlvalue.cLICENSE_SECTION, controlvalue.cLICENSE_KEY);
                    String licenseNum = tmpIni1.ReadValue(controlvalue.cLICENSE_SECTION, controlvalue.cLICENSE_NUM);
                    // CR and LF are stripped from both values before validation, so a value made
                    // only of line breaks counts as blank and stops the run with 12.
                    licenseKey = licenseKey.Replace("\n", "");
                    licenseKey = licenseKey.Replace("\r", "");
                    licenseNum = licenseNum.Replace("\n", "");
                    licenseNum = licenseNum.Replace("\r", "");
                    // The key is logged as "********" when present, while the license count is
                    // logged as read.
                    Logger.Logger.Instance.Trace("ライセンスキー：[" + (String.IsNullOrEmpty(licenseKey) ? "" : "********") + "]\nライセンス数：[" + licenseNum + "]");
                    if (String.IsNullOrWhiteSpace(licenseKey) || String.IsNullOrWhiteSpace(licenseNum))
                    {
                        Logger.Logger.Instance.Error("ライセンスファイルに誤りがあります。");
                        FnExit(12);
                    }
                    // The count must be an integer, so a value like "ten" throws here and ends
                    // through the exception handler with 99. intLicenseNum is used only for
                    // monitor editing.
                    int intLicenseNum = Int32.Parse(licenseNum);

                    //インスタンス作成
                    Logger.Logger.Instance.Trace(instanceId + "インスタンスの作成を行います。");
                    // Creates the instance from its folder and license key. A failure stops the
                    // whole run with 13.
                    if (MakeInstanceCls.FnMakeInstance(wInstanceIdFolderPath, bomBinPath, instanceId, licenseKey, wInstanceFolderPath, instanceValue))
                    {
                        Logger.Logger.Instance.Trace(instanceId + "インスタンス作成に成功しました。");
                    }
                    else
                    {
                        Logger.Logger.Instance.Error(instanceId + "インスタンス作成に失敗しました。");
                        FnExit(13);
                    }

                    //インスタンス作成後カスタム処理
                    if (FnCustomExecute("CreateInstanceAfter") != 0)
                    {
                        FnExit(1);
                    }

                    //インスタンスフォルダーのXMLを取得
                    String WorkInstanceFileXML = Path.Combine(bomDataPath, controlvalue.cBOM_INSTANCE_PATH, instanceId, controlvalue.cBOM_INSTANCE_XML);
                    // The XML path uses instanceId, which may have been replaced by the machine
                    // name, rather than the folder name. The load follows instance creation.
                    CInstanceXML xmlInstance = new CInstanceXML();
                    xmlInstance.Load(WorkInstanceFileXML);

                    //インスタンスへのcab展開処理
                    if (FnCustomExecute("ImportTemplateBefore") != 0)
                    {
                        FnExit(1);
                    }
                    Logger.Logger.Instance.Trace(instanceId + " インスタンスの監視設定を含むCABファイルインポートを行います。");
                    // Imports every .cab in the instance folder. One failed import still lets the
                    // others run, but the run then stops with 14.
                    if (FnMonitorImport(wInstanceIdFolderPath, bomBinPath, instanceId))
                    {
                        Logger.Logger.Instance.Trace(instanceId + "インスタンスの監視設定を含むCABファイルインポートに成功しました。");
                    }
                    else
                    {
                        Logger.Logger.Instance.Error(instanceId + "インスタンスの監視設定を含むCABファイルインポートに失敗しました。");
                        FnExit(14);
                    }
                    if (FnCustomExecute("ImportTemplateAfter") != 0)
                    {
                        FnExit(1);
                    }

                    //インスタンスの監視編集を行う
                    if (wAutoMake == 1)
                    {
                        // When the ini's auto-make key is anything other than 1, monitor editing
                        // and its two hooks are skipped.
                        if (FnCustomExecute("EditTemplateBefore") != 0)
                        {
                            FnExit(1);
                        }
                        Logger.Logger.Instance.Trace(instanceId + "インスタンスの監視設定編集を行います。");
                        // xmlInstance is passed by ref, so if it is replaced here, archive
                        // registration below receives the replacement.
                        if (MonitorSettingCls.FnMonitorCustom(intLicenseNum, bomInstallDir, bomDataPath, bomBinPath, instanceId, ref xmlInstance, monitorValue))
                        {
                            Logger.Logger.Instance.Trace("インスタンスの監視設定編集に成功しました。");
                        }
                        else
                        {
                            Logger.Logger.Instance.Error("インスタンスの監視設定編集に失敗しました。");
                            FnExit(15);
                        }
                        if (FnCustomExecute("EditTemplateAfter") != 0)
                        {
                            FnExit(1);
                        }
                    }
                    else
                    {
                        Logger.Logger.Instance.Trace(instanceId + "インスタンスの監視設定編集をスキップしました。");
                    }

                    //インスタンスのアーカイブサービスを登録
                    if (IsArchiveInstall)
                    {
                        // Archive registration uses the shared tmpArcIni and the same instance
                        // folder, and a failure stops the run with 16.
                        if (FnCustomExecute("RegisterArchiveServiceBefore") != 0)
                        {
                            FnExit(1);
                        }
                        Logger.Logger.Instance.Info(instanceId + "インスタンスのアーカイブサービス登録を行います");
                        if (ArchiveServiceRegistrationCls.FnArchiveServiceRegistration(wInstanceIdFolderPath, tmpArcIni, bomInstallDir, bomDataPath, bomBinPath, instanceId, ref xmlInstance, archiveValue))
                        {
                            Logger.Logger.Instance.Info("インスタンスのアーカイブサービス登録に成功しました。");
                        }
                        else
                        {
                            Logger.Logger.Instance.Error("インスタンスのアーカイブサービス登録に失敗しました。");
                            FnExit(16);
                        }
                        if (FnCustomExecute("RegisterArchiveServiceAfter") != 0)
                        {
                            FnExit(1);
                        }
                    }
                }
                //サービスの開始
                if (wNoServiceStart == 0)
                {
                    // Services are started once, after all instances are done, and only when the
                    // instances ini holds 0 or is absent.
                    if (FnCustomExecute("StartServiceBefore") != 0)
                    {
                        FnExit(1);
                    }

                    // Failure here stops the run with 17, after every instance has already been
                    // created.
                    if (!StartUpcls.FnServiceStart(bomBinPath))
                    {
                        Logger.Logger.Instance.Error("サービス開始に失敗しました。");
                        FnExit(17);
                    }

                    if (FnCustomExecute("StartServiceAfter") != 0)
                    {
                        FnExit(1);
                    }
                }
                else
                {
                    Logger.Logger.Instance.Trace("サービス開始をスキップしました。");
                }
            }
            //インストール終了前カスタム処理
            if (FnCustomExecute("EndInstaller") != 0)
            {
                FnExit(1);
            }
            Logger.Logger.Instance.Info("インストール作業は終了しました。");
            Logger.Logger.Instance.Info("●BOMかんたん設定インストーラーを終了します。");
            // Exit code 0 also goes through FnExit, so the mutex is released and closed on success
            // too.
            FnExit(0);
        }

        /// <summary>
        /// カスタム処理ファイルを確認して、ファイルがあれば実行する
        /// </summary>
        /// <param name="strFileName">カスタムファイルの基準</param>
        public static int FnCustomExecute(string strFileName)
        {
            //カスタム処理の実行
            int wExitCode = 0;
            
            // カスタムファイルの存在確認
            string wSearchPattern = strFileName + ".*";
            // Hooks live in a "custom" folder beside the executable, and the pattern "<name>.*"
            // matches files such as CheckAdminBefore.bat.
            string wFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "custom");
            wFolder = System.IO.Path.GetFullPath(wFolder);
            // カスタムフォルダーが存在しない場合は終了
            if (!CommonAction.FnFolderCheck(wFolder))
            {
                // Without a custom folder, every hook counts as succeeded with 0.
                return wExitCode;
            }

            // カスタムフォルダー直下のファイルを確認
            System.IO.DirectoryInfo wDi = new System.IO.DirectoryInfo(wFolder);
            System.IO.FileInfo[] wArrf = wDi.GetFiles(wSearchPattern);

            if (wArrf.Length > 0)
            {
                String wCommand = "";
                // Only the first matching file is used, and its extension decides how it runs. The
                // command path is rebuilt from the hook name plus that extension.
                String wFilePath = wArrf[0].ToString();
                String wExt = System.IO.Path.GetExtension(wFilePath);

                // 拡張子に応じた command 設定
                if (wExt.Equals(".bat", StringComparison.OrdinalIgnoreCase))
                {
                    wCommand = "\"" + System.IO.Path.Combine(wFolder, (strFileName + wExt)) + "\"";
                }
                else if (wExt.Equals(".js", StringComparison.OrdinalIgnoreCase) || wExt.Equals(".vbs", StringComparison.OrdinalIgnoreCase))
                {
                    wCommand = "cscript \"" + System.IO.Path.Combine(wFolder, (strFileName + wExt)) + "\" //nologo";
                }

                // Any extension other than .bat, .js or .vbs leaves the command empty, so the file
                // is skipped and the hook returns 0.
                Logger.Logger.Instance.Trace("command:" + wCommand);

                //カスタム処理を実行する
                if (!String.IsNullOrWhiteSpace(wCommand))
                {
                    Logger.Logger.Instance.Trace(strFileName + "のカスタム処理を実行します。");
                    // The script's exit code becomes the hook's result, and any nonzero value
                    // makes Main stop with code 1.
                    wExitCode = CommonAction.FnCommandLog(wCommand);
                    Logger.Logger.Instance.Trace(strFileName + "のカスタム処理が終了しました。");
                    if (wExitCode != 0)
                    {
                        Logger.Logger.Instance.Error(strFileName + "のカスタム処理が戻り値[" + wExitCode + "]で失敗しました。");
                    }
                }
            }
            return wExitCode;
        }
        /// <summary>
        /// msiファイルからプロダクトコードを取得をする
        /// </summary>
        /// <param name="msiPath">msiPath</param>
        /// <param name="productCode">productCode</param>
        /// <returns>true:取得成功　false:取得失敗</returns>
        public static bool FnGetMsiProductCode(string msiPath, ref string productCode)
        {
            bool bRet = true;
            try
            {
                // Opens the MSI read-only and queries its Property table for the ProductCode row.
                // GetString(1) takes the single selected column, because MSI record fields are
                // numbered from 1.
                using (Database database = new Database(msiPath, DatabaseOpenMode.ReadOnly))
                {
                    using (View view = database.OpenView("SELECT Value FROM Property WHERE Property = 'ProductCode'"))
                    {
                        view.Execute();
                        using (Record record = view.Fetch())
                        {
                            productCode = record.GetString(1);
                            Logger.Logger.Instance.Debug("msiファイルから取得したプロダクトコード" + productCode + "。");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening, querying or reading lands here. productCode then
                // keeps the value it came in with, and Main exits with 22.
                bRet = false;
                Logger.Logger.Instance.Exception(String.Format("Error:{0}", ex));
            }
            return bRet;
        }
        /// <summary>
        /// BOMをインストールを行う
        /// </summary>
        /// <param name="LogFolderPath">LogFolderPath</param>
        /// <param name="Drive">Drive</param>
        /// <param name="msiPath">msiPath</param>
        /// <returns>true:インストール成功　false:インストール失敗</returns>
        public static bool FnBomInstall(string LogFolderPath, string Drive, string msiPath)
        {
            // The command installs with /passive and /norestart and appends a verbose log (/l*v+)
            // to installer.log. It turns on every listed feature and sets INSTALLDIR to the quoted
            // folder cINSTALL_DIR_COMPANY_NAME at the root of Drive, so "C:" gives "C:\" plus that
            // name. The InstallOption setting from config is appended as is, and a missing setting
            // adds nothing.
            bool bRet = true;
            //常駐サービスのインストールディレクトリのデフォルト値
            string installDir = "\"" + Drive + "\\" + controlvalue.cINSTALL_DIR_COMPANY_NAME + "\"";
            //インストーラーのインストールログファイルパス
            string msiLogPath = Path.Combine(LogFolderPath, "installer.log");
            //インストールオプションを取得
            string installOption = ConfigurationManager.AppSettings["InstallOption"];
            //インストールのコマンドを生成
            string wCommand = "msiexec /i \"" + msiPath + "\" /passive /norestart /l*v+ \"" + msiLogPath + "\" INSTALL_HELPER=1 INSTALL_ARCHIVE=1 INSTALL_OP_LINUX=1 INSTALL_OP_VM=1 INSTALL_CONTROL=1 INSTALL_MNG=1 INSTALLDIR=" + installDir + " " + installOption;
            //インストール処理
            int msiExitCode = CommonAction.FnCommandLog(wCommand);
            //ExitCodeチェック
            if (!(msiExitCode == 0 || msiExitCode == 1641 || msiExitCode == 3010))
            {
                // This line is reached for any exit code other than 0, 1641 or 3010. The last two
                // are Windows Installer success results that also signal a restart.
                bRet = false;
                Logger.Logger.Instance.Error(controlvalue.cBOM_MAJOR_VERSION + "のインストールに失敗しました。");
            }
            return bRet;
        }
        /// <summary>
        /// 監視追加を行う
        /// </summary>
        /// <param name="InstanceIdFolderPath">InstanceIdFolderPath</param>
        /// <param name="BomBinPath">BomBinPath</param>
        /// <param name="instanceID">instanceID</param>
        /// <returns>true:監視追加成功　false:監視追加失敗</returns>
        public static bool FnMonitorImport(string InstanceIdFolderPath, string BomBinPath, string instanceID)
        {
            Logger.Logger.Instance.Trace("インスタンス" + instanceID + "への監視設定を含むCABファイルのインポートを実行します。");
            // Only files directly in the instance folder are checked, and a folder with no .cab
            // files returns true.
            string[] InstanceIdFolderFiles = System.IO.Directory.GetFiles(InstanceIdFolderPath);
            bool bRet = true;
            for (Int32 i = 0; i < InstanceIdFolderFiles.Length; i++)
            {
                string importCabName = InstanceIdFolderFiles[i];
                //拡張子がcabの場合
                if (System.IO.Path.GetExtension(importCabName).Equals(".cab", StringComparison.OrdinalIgnoreCase))
                {
                    string BomCmdPath = "\"" + Path.Combine(BomBinPath, "BomCmd.exe") + "\"";
                    string CommandString = BomCmdPath + " ImportSetting -in:\"" + importCabName + "\" -i:" + instanceID + " " + ConfigurationManager.AppSettings["cBOM_CMD_HELPER_PARAM"];
                    // Each CAB is imported with BomCmd.exe ImportSetting for the instance id plus
                    // the config helper parameter. The whole line, quoted exe path included, is
                    // then wrapped in one more pair of quotes.
                    CommandString = "\"" + CommandString + "\"";
                    if (CommonAction.FnCommandLog(CommandString) != 0)
                    {
                        Logger.Logger.Instance.Error(importCabName + "監視設定を含むCABファイルのインポートに失敗しました。");
                        // The loop keeps going after a failure, so all CABs are tried and the
                        // result is false if any one of them failed.
                        bRet = false;
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// 未処理の例外をキャッチする
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            int intExitCode = 0;
            try
            {
                // A nonzero Environment.ExitCode set elsewhere is kept. Otherwise the exception is
                // logged and the run ends with 99.
                intExitCode = Environment.ExitCode;
                if (intExitCode == 0)
                {
                    Exception ex = (Exception)e.ExceptionObject;
                    Logger.Logger.Instance.Exception(string.Format("許容外のエラーです{0}{1}",Environment.NewLine, ex));
                    intExitCode = 99;
                }
            }
            finally
            {
                // The finally block makes the process end through FnExit even if reading the exit
                // code or logging throws.
                FnExit(intExitCode);
            }
        }

        /// <summary>
        /// プログラム終了
        /// </summary>
        /// <returns>無し</returns>
        public static void FnExit(int num)
        {
            // Codes 18, 23 and 24 go to the console instead of the log. Main raises 18 and 23
            // before Logger.Init has run.
            if (num == 18 || num == 23 || num == 24)
            {
                Console.WriteLine(string.Format("コード{0}で終了しました。", num));
            }
            else
            {
                Logger.Logger.Instance.Trace(string.Format("コード{0}で終了しました。", num));
            }
            // Code 18, the path taken when another run was detected, closes the mutex without
            // releasing it. All other codes release it first.
            if (num != 18)
                Mutexcls.MutexValue.ReleaseMutex();
            Mutexcls.MutexValue.Close();
            // Environment.Exit ends the process with num as the exit code, so no caller ever
            // continues past FnExit.
            Environment.Exit(num);
        }
    }
}
