/*
 * Holds the settings of one report run and moves them between three forms: configuration read by
 * LoadConf, command-line options read by ParseArgument, and an option list built again by
 * ToPrinterCommandLine. LoadConf has to run first, because it sets DesignDir, which ParseArgument
 * joins onto every frx value, and because it replaces RDB, which would discard report-server
 * options parsed earlier. ParseArgument checks each option in a fixed order, returns false on any
 * problem and records one message per option name in ErrorMessages. ToPrinterCommandLine then
 * writes one command line per instance setup ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportETLConfigure;
using System.IO;
using ReportETLConfigure.ETL;

namespace Common
{
    /// <summary>
    /// 引数関連のプロパティや処理
    /// </summary>
    public class Property
    {
        #region フィールド

        /// <summary>
        /// Public option names, used both when parsing arguments and when building command lines.
        /// </summary>
        public const string PARAM_SERVICERELEASE = "sr";
        public const string PARAM_LICENSE_KEY = "l";
        public const string PARAM_IS_SILENT = "s";
        public const string PARAM_IS_AGGREGATEDESIGN = "ad";
        public const string PARAM_OUTPUTMODE = "m";
        public const string PARAM_INSTANCE_SETUP_ID = "iid";
        public const string PARAM_HISTORY_ID = "hid";
        public const string PARAM_FRX_PATH = "frx";
        public const string PARAM_OUT_PATH = "out";

        /// <summary>
        /// Report-server options. For user and password, the plain variant is read only when the
        /// other one is absent.
        /// </summary>
        protected const string PARAM_REPORT_SERVER = "rsn";
        protected const string PARAM_REPORT_SERVER_DB_NAME = "rsdn";
        protected const string PARAM_REPORT_SERVER_DB_USER = "rsdu";
        protected const string PARAM_REPORT_SERVER_DB_USERPLAIN = "rsdup";
        protected const string PARAM_REPORT_SERVER_DB_PASS = "rsdp";
        protected const string PARAM_REPORT_SERVER_DB_PASSPLAIN = "rsdpp";
        protected const string PARAM_REPORT_DATASOURCE = "rds";
        protected const string PARAM_REPORT_SERVER_AUTHWIN = "rsaw";

        /// <summary>
        /// External-database options; ParseArgument reads them only when esn carries a non-empty
        /// value.
        /// </summary>
        protected const string PARAM_EXT_SERVER = "esn";
        protected const string PARAM_EXT_SERVER_DB_NAME = "esdn";
        protected const string PARAM_EXT_SERVER_DB_USER = "esdu";
        protected const string PARAM_EXT_SERVER_DB_USERPLAIN = "esdup";
        protected const string PARAM_EXT_SERVER_DB_PASS = "esdp";
        protected const string PARAM_EXT_SERVER_DB_PASS_PLAIN = "esdpp";
        protected const string PARAM_EXT_DATASOURCE = "eds";
        protected const string PARAM_EXT_SERVER_AUTHWIN = "esaw";

        public string BFDRootPath { get; protected set; }
        public string WizardDir { get; protected set; }
        public string DesignDir { get; protected set; }
        public string PrinterDir { get; protected set; }

        /// <summary>
        /// Format strings from the constructor: SetInvalid fills {0} with the option name and {1}
        /// with the rejected value, and SetNotSpecified fills only {0}.
        /// </summary>
        protected string InvalidMsgFormat { get; set; }

        protected string NotSpecifiedMsgFormat { get; set; }

        /// <summary>
        /// Keyed by option name, or by a label such as LoadConf: for configuration errors. Nothing
        /// here clears it, so messages from earlier calls remain.
        /// </summary>
        public Dictionary<string, string> ErrorMessages { get; protected set; }

        //license
        public List<LicenseInfo> LicenceKeys { get; set; }

        /// <summary>
        /// licenseKey
        /// </summary>
        public string LicenceKey { get; set; }

        /// <summary>
        /// 有効なlicense
        /// </summary>
        public LicenseInfo EnableLicenceInfo { get; set; }

        /// <summary>
        /// エラーメッセージを出さない
        /// </summary>
        public bool IsSilent { get; set; }

        /// <summary>
        /// 作成FRXを１つに
        /// </summary>
        public bool IsAggregateDesign { get; set; }

        /// <summary>
        /// Defaults to PDF. ParseArgument replaces it only when m parses, and ToPrinterCommandLine
        /// writes it as the enum name, such as PDF.
        /// </summary>
        public OUTPUTMODE Mode { get; set; }

        public bool InstanceAll { get; set; }

        public int InstanceSetupId { get; set; }
        /// <summary>
        /// Setup IDs to process, each mapped to a sub-folder name under OutPath. ParseArgument adds
        /// IDs with an empty name, which Path.Combine turns into OutPath itself.
        /// </summary>
        public Dictionary<int, string> InstanceSetupIds { get; set; }

        /// <summary>
        /// 0 counts as not given: ParseArgument reports hid as missing while it is still 0.
        /// </summary>
        public int HistoryId { get; set; }

        /// <summary>
        /// 直接指定
        /// </summary>
        public List<string> FrxPaths { get; set; }

        /// <summary>
        /// 出力
        /// </summary>
        public string OutPath { get; set; }

        /// <summary>
        /// レポートサーバ
        /// </summary>
        public DbConnectInfo RDB { get; set; }

        /// <summary>
        /// 外部データベース
        /// </summary>
        public DbConnectInfo EXTDB { get; set; }

        #endregion フィールド

        #region Constructor
        /// <summary>
        /// The two format strings set the wording of every message made by SetInvalid and
        /// SetNotSpecified.
        /// </summary>
        public Property(string invalid, string notSpecified)
        {
            this.InvalidMsgFormat = invalid;
            this.NotSpecifiedMsgFormat = notSpecified;

            this.IsSilent = false;
            this.IsAggregateDesign = false;

            this.LicenceKeys = new List<LicenseInfo>();
            this.ErrorMessages = new Dictionary<string, string>();

            this.InstanceAll = false;
            this.InstanceSetupId = Int32.MinValue;
            this.InstanceSetupIds = new Dictionary<int, string>();

            this.HistoryId = 0;
            this.FrxPaths = new List<string>();

            this.OutPath = string.Empty;

            this.Mode = OUTPUTMODE.PDF;

            this.RDB = new DbConnectInfo("Bom6Report");
            this.EXTDB = new DbConnectInfo("ExtraUserDB");

        }
        #endregion Constructor

        #region Method

        /// <summary>
        /// コマンドライン作成
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public bool ToPrinterCommandLine(ref string cmd, int index = 0)
        {

            // Builds the options through the CommandLine overload and turns them into a string.
            // The inner call returns true, so cmd is always replaced, and this method always
            // returns true.
            var commandLine = new CommandLine();
            if (this.ToPrinterCommandLine(ref commandLine, index))
            {
                cmd = commandLine.CreateCommandLine();
            }

            return true;
        }

        public bool ToPrinterCommandLine(ref CommandLine cmd, int index = 0)
        {
            // Writes the options for a single setup ID. Flags s and ad, and the windows-auth
            // flags, are written only when true.
            var isid = 0;
            var commandLine = new CommandLine();

            if (IsSilent)
            {
                commandLine.AddParam(PARAM_IS_SILENT);
            }

            commandLine.AddParam(PARAM_OUTPUTMODE, Mode.ToString());
            commandLine.AddParam(PARAM_HISTORY_ID, this.HistoryId.ToString());  // 履歴ID
            // index 0 or below takes the first key in the dictionary's key order, so
            // InstanceSetupIds needs at least one entry and index must be below its count.
            // Example: keys 10 and 20 with index 1 give iid 20.
            if (index <= 0)
            {
                isid = InstanceSetupIds.Keys.ToList()[0];
            }
            else
            {
                isid = InstanceSetupIds.Keys.ToList()[index];
            }

            if (IsAggregateDesign)
            {
                commandLine.AddParam(PARAM_IS_AGGREGATEDESIGN);      // 集約設計書作成
            }

            if (this.EnableLicenceInfo != null)
            {
                commandLine.AddParam(PARAM_LICENSE_KEY, this.EnableLicenceInfo.LicenseKey);   //ライセンスキー
            }

            commandLine.AddParam(PARAM_INSTANCE_SETUP_ID, isid.ToString());

            // Each setup ID gets its own output under OutPath. With the empty name that
            // ParseArgument stores, the result is OutPath unchanged.
            var outPath = Path.Combine(this.OutPath, InstanceSetupIds[isid]);

            commandLine.AddParam(PARAM_OUT_PATH, outPath);  // 出力先
            // Removes DesignDir plus a backslash wherever it appears, undoing the Path.Combine in
            // ParseArgument. Example: DesignDir D:\design and D:\design\a.frx give frx a.frx; a
            // path outside DesignDir is written in full.
            foreach (var frx in this.FrxPaths.Select(r => r.Replace(this.DesignDir + "\\", "")))
            {
                commandLine.AddParam(PARAM_FRX_PATH, frx);    // FRXﾊﾟｽ
            }

            // Report Server
            if (this.RDB.IsEnable)
            {
                // This block is written only when RDB.IsEnable, which ParseArgument sets from a
                // non-empty server name. Windows authentication replaces user and password rather
                // than adding to them.
                commandLine.AddParam(PARAM_REPORT_SERVER, this.RDB.Server);   // サーバ名
                commandLine.AddParam(PARAM_REPORT_SERVER_DB_NAME, this.RDB.Name); // DB名
                if (this.RDB.AuthWindows)
                {
                    commandLine.AddParam(PARAM_REPORT_SERVER_AUTHWIN);
                }
                else
                {
                    commandLine.AddParam(PARAM_REPORT_SERVER_DB_USER, this.RDB.User); // ユーザID
                    commandLine.AddParam(PARAM_REPORT_SERVER_DB_PASS, this.RDB.Pass);// パス
                }
                commandLine.AddParam(PARAM_REPORT_DATASOURCE, this.RDB.DesignDataSource); // レポートデータ格納元
            }

            // External
            if (this.EXTDB.IsEnable)
            {
                // Same layout as the report server, under the e-prefixed option names.
                commandLine.AddParam(PARAM_EXT_SERVER, this.EXTDB.Server);   // サーバ名
                commandLine.AddParam(PARAM_EXT_SERVER_DB_NAME, this.EXTDB.Name); // DB名
                if (this.EXTDB.AuthWindows)
                {
                    commandLine.AddParam(PARAM_EXT_SERVER_AUTHWIN);
                }
                else
                {
                    commandLine.AddParam(PARAM_EXT_SERVER_DB_USER, this.EXTDB.User); // ユーザID
                    commandLine.AddParam(PARAM_EXT_SERVER_DB_PASS, this.EXTDB.Pass);// パス
                }
                commandLine.AddParam(PARAM_EXT_DATASOURCE, this.EXTDB.DesignDataSource); // 追加データ格納元
            }

            // The list is built in a local and assigned at the end, so the caller's object is
            // replaced rather than added to.
            cmd = commandLine;


            return true;
        }




        /// <summary>
        /// 指定引数のオプションを取得
        /// </summary>
        /// <param name="args"></param>
        public virtual bool ParseArgument(string[] args)
        {
            // Checks run in a fixed order and record errors in ErrorMessages as they go. Each
            // option name is reported at most once per parse: the first error for it is kept.
            var cmd = new CommandLine(args);

            // Starts true and is only ever set to false, so the return value is the AND of every
            // check below.
            var result = true;

            if (cmd.HasParam(PARAM_LICENSE_KEY))
            {
                // ライセンスキー
                this.LicenceKey = cmd.GetValue(PARAM_LICENSE_KEY);
            }
            else
            {
                // A missing l always makes the result false. The not-specified message is recorded
                // only when LoadConf found no active licence.
                result = false;
            }

            if (!result && EnableLicenceInfo == null)
            {
                this.SetNotSpecified(PARAM_LICENSE_KEY);
                result = false;
            }

            if (cmd.HasParam(PARAM_IS_SILENT))
            {
                // メッセージ表示しない
                this.IsSilent = true;
            }

            if (cmd.HasParam(PARAM_IS_AGGREGATEDESIGN))
            {
                // 集約作成
                this.IsAggregateDesign = true;
            }

            if (cmd.HasParam(PARAM_OUTPUTMODE))
            {
                // 出力モードOUTPUTMODE
                var setMode = OUTPUTMODE.INVALID;
                var optValue = cmd.GetValue(PARAM_OUTPUTMODE);

                // An unparsable m is reported with its raw text and leaves Mode at its previous
                // value.
                if (optValue.TryParse(out setMode))
                {
                    this.Mode = setMode;
                }
                else
                {
                    this.SetInvalid(PARAM_OUTPUTMODE, optValue);
                    result = false;
                }
            }

            if (cmd.HasParam(PARAM_INSTANCE_SETUP_ID))
            {
                // 編成ID
                foreach (var optValue in cmd.GetValueList(PARAM_INSTANCE_SETUP_ID))
                {
                    // Values are taken in order. Duplicates are ignored, and a non-number is
                    // reported and skipped. -1 selects all setups, drops IDs already collected and
                    // ends the loop, so later values are not read. Example: 5, 7, -1, x gives
                    // InstanceAll with no IDs and no error for x.
                    var isid = Int32.MinValue;
                    if (Int32.TryParse(optValue, out isid))
                    {
                        if (isid.Equals(-1))
                        {
                            InstanceAll = true;
                            InstanceSetupIds.Clear();
                            break;
                        }
                        else
                        {
                            if (!InstanceSetupIds.ContainsKey(isid))
                            {
                                InstanceSetupIds.Add(isid, "");
                            }
                        }

                    }
                    else
                    {
                        // 数値に変換できない
                        this.SetInvalid(PARAM_INSTANCE_SETUP_ID, optValue);
                        result = false;
                    }
                }
            }

            // When -1 was given, an empty list is accepted; otherwise at least one valid ID is
            // required.
            if (!InstanceAll)
            {
                if (InstanceSetupIds.Count.Equals(0))
                {
                    this.SetNotSpecified(PARAM_INSTANCE_SETUP_ID);
                    result = false;
                }
            }

            if (cmd.HasParam(PARAM_HISTORY_ID))
            {
                // 履歴ID
                var hisId = Int32.MinValue;
                var optValue = cmd.GetValue(PARAM_HISTORY_ID);
                if (Int32.TryParse(optValue, out hisId))
                {
                    this.HistoryId = hisId;
                }
                else
                {
                    // 数値に変換できない
                    this.SetInvalid(PARAM_HISTORY_ID, optValue);
                    result = false;
                }
            }

            // The not-specified checks for hid, frx and out run only while result is still true,
            // so they are recorded only when nothing earlier failed. Example: a missing l hides a
            // missing hid.
            if (result)
            {
                if (HistoryId.Equals(0))
                {
                    this.SetNotSpecified(PARAM_HISTORY_ID);
                    result = false;
                }
            }

            // Each frx value is resolved against DesignDir, so DesignDir must be set first by
            // LoadConf. A missing file is reported and skipped while the remaining paths are still
            // checked. Only the first missing file is reported.
            if (cmd.HasParam(PARAM_FRX_PATH))
            {
                // frxパス
                foreach (var frxPath in cmd.GetValueList(PARAM_FRX_PATH)
                                            .Select(r=>Path.Combine(this.DesignDir,r)).ToList())
                {
                    // 存在チェック
                    if (!File.Exists(frxPath))
                    {
                        // The message shows the combined full path, not the value as typed.
                        this.SetInvalid(PARAM_FRX_PATH, frxPath);
                        result = false;
                        continue;
                    }

                    this.FrxPaths.Add(frxPath);
                }
            }

            if (result)
            {
                if (FrxPaths.Count.Equals(0))
                {
                    this.SetNotSpecified(PARAM_FRX_PATH);
                    result = false;
                }
            }


            // The parent folder is created, and any existing file at OutPath is deleted up front
            // so a fresh output is written. When both steps fail, the first error is reported.
            if (cmd.HasParam(PARAM_OUT_PATH))
            {
                // 出力パス                
                this.OutPath = cmd.GetValue(PARAM_OUT_PATH);
                // Example: out C:\r\a.pdf gives dir C:\r, which is created if absent, and any
                // existing C:\r\a.pdf is deleted.
                var dir = Path.GetDirectoryName(this.OutPath);
                // A bare file name has no folder to create: it is written to the current folder.
                if (dir != "" && !Directory.Exists(dir))
                {
                    try
                    {
                        Directory.CreateDirectory(dir);
                    }
                    catch (Exception ex)
                    {
                        this.SetException(PARAM_OUT_PATH, string.Format("CreateDirectory{0}[{1}]", PARAM_OUT_PATH, ex.Message));
                        result = false;
                    }
                }

                // Deletion is tried even when creating the folder failed. In that case File.Exists
                // is false for a file in the missing folder.
                if (File.Exists(this.OutPath))
                {
                    try
                    {
                        File.Delete(this.OutPath);
                    }
                    catch (Exception ex)
                    {
                        this.SetException(PARAM_OUT_PATH, string.Format("FileDelete{0}[{1}]", PARAM_OUT_PATH, ex.Message));
                        result = false;
                    }
                }
            }

            // Reached with OutPath empty when out is absent, because the constructor sets it to an
            // empty string.
            if (result)
            {
                if (string.IsNullOrEmpty(OutPath))
                {
                    this.SetNotSpecified(PARAM_OUT_PATH);
                    result = false;
                }
            }

            //report server
            if (cmd.HasParam(PARAM_REPORT_SERVER))
            {
                // レポートサーバ名                
                this.RDB.Server = cmd.GetValue(PARAM_REPORT_SERVER);
            }

            // IsEnable depends on RDB.Server, whether that value came from rsn or was already held
            // by RDB before parsing.
            if (!string.IsNullOrEmpty(this.RDB.Server))
            {
                this.RDB.IsEnable = true;
            }

            if (cmd.HasParam(PARAM_REPORT_SERVER_DB_NAME))
            {
                // レポートサーバデータベース名
                this.RDB.Name = cmd.GetValue(PARAM_REPORT_SERVER_DB_NAME);
            }
            // When both rsdu and rsdup are given, rsdu wins and rsdup is ignored; rsdp wins over
            // rsdpp the same way. User and password are read even when rsaw is given.
            if (cmd.HasParam(PARAM_REPORT_SERVER_DB_USER))
            {
                // レポートサーバデータベースﾕｰｻﾞ
                this.RDB.User = cmd.GetValue(PARAM_REPORT_SERVER_DB_USER);
            }
            else if (cmd.HasParam(PARAM_REPORT_SERVER_DB_USERPLAIN))
            {
                // レポートサーバデータベースﾕｰｻﾞ
                this.RDB.UserPlain = cmd.GetValue(PARAM_REPORT_SERVER_DB_USERPLAIN);
            }
            if (cmd.HasParam(PARAM_REPORT_SERVER_DB_PASS))
            {
                // レポートサーバデータベースpass
                this.RDB.Pass = cmd.GetValue(PARAM_REPORT_SERVER_DB_PASS);
            }
            else if (cmd.HasParam(PARAM_REPORT_SERVER_DB_PASSPLAIN))
            {
                // レポートサーバデータベースpass
                this.RDB.PassPlain = cmd.GetValue(PARAM_REPORT_SERVER_DB_PASSPLAIN);
            }

            if (cmd.HasParam(PARAM_REPORT_SERVER_AUTHWIN))
            {
                this.RDB.AuthWindows = true;
            }


            if (cmd.HasParam(PARAM_REPORT_DATASOURCE))
            {
                this.RDB.DesignDataSource = cmd.GetValue(PARAM_REPORT_DATASOURCE);
            }

            // A report data source is required even when no server name is present. A value RDB
            // already holds satisfies the check.
            if (string.IsNullOrEmpty(this.RDB.DesignDataSource))
            {
                this.SetNotSpecified(PARAM_REPORT_DATASOURCE);
                result = false;
            }

            //external
            if (cmd.HasParam(PARAM_EXT_SERVER))
            {
                // The external database is optional: an absent or empty esn skips every e-prefixed
                // option and leaves EXTDB as it was. Once esn is non-empty, esdn and eds become
                // required, and an empty value counts as missing.
                if (!string.IsNullOrEmpty(cmd.GetValue(PARAM_EXT_SERVER)))
                {
                    this.EXTDB.IsEnable = true;
                    // 外部サーバ名                
                    this.EXTDB.Server = cmd.GetValue(PARAM_EXT_SERVER);

                    if (cmd.HasParam(PARAM_EXT_SERVER_DB_NAME) && !string.IsNullOrEmpty(cmd.GetValue(PARAM_EXT_SERVER_DB_NAME)))
                    {
                        // 外部サーバデータベース名
                        this.EXTDB.Name = cmd.GetValue(PARAM_EXT_SERVER_DB_NAME);
                    }
                    else
                    {
                        this.SetNotSpecified(PARAM_EXT_SERVER_DB_NAME);
                        result = false;
                    }


                    // Unlike the report server, Windows authentication here skips reading user and
                    // password entirely.
                    if (cmd.HasParam(PARAM_EXT_SERVER_AUTHWIN))
                    {
                        this.EXTDB.AuthWindows = true;
                    }
                    else 
                    {
                        if (cmd.HasParam(PARAM_EXT_SERVER_DB_USER))
                        {
                            // 外部サーバデータベースﾕｰｻﾞ
                            this.EXTDB.User = cmd.GetValue(PARAM_EXT_SERVER_DB_USER);
                        }
                        else if (cmd.HasParam(PARAM_EXT_SERVER_DB_USERPLAIN))
                        {
                            // 外部サーバデータベースﾕｰｻﾞ
                            this.EXTDB.UserPlain = cmd.GetValue(PARAM_EXT_SERVER_DB_USERPLAIN);
                        }
                        if (cmd.HasParam(PARAM_EXT_SERVER_DB_PASS))
                        {
                            // 外部サーバデータベースpass
                            this.EXTDB.Pass = cmd.GetValue(PARAM_EXT_SERVER_DB_PASS);
                        }
                        else if (cmd.HasParam(PARAM_EXT_SERVER_DB_PASS_PLAIN))
                        {
                            // 外部サーバデータベースpass
                            this.EXTDB.PassPlain = cmd.GetValue(PARAM_EXT_SERVER_DB_PASS_PLAIN);
                        }
                    }

                    if (cmd.HasParam(PARAM_EXT_DATASOURCE) && !string.IsNullOrEmpty(cmd.GetValue(PARAM_EXT_DATASOURCE)))
                    {
                        this.EXTDB.DesignDataSource = cmd.GetValue(PARAM_EXT_DATASOURCE);
                    }

                    if (string.IsNullOrEmpty(this.EXTDB.DesignDataSource))
                    {
                        this.SetNotSpecified(PARAM_EXT_DATASOURCE);
                        result = false;
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// 編成、license情報の読込
        /// </summary>
        public virtual bool LoadConf()
        {
            // Returns true when the configuration loads. IsSilent, read at call time, decides how
            // a KeyNotFoundException is treated: when false the method returns true, and when true
            // it records the error and returns false.
            var result = false;
            BomETLConfigure conf = null;

            try
            {
                conf = new BomETLConfigure();

                if (conf.Load())
                {
                    Loading reportDB;
                    if (conf.TryGetLoading(out reportDB))
                    {
                        // RDB is replaced, not updated, so report-server values parsed before this
                        // call are lost. With no loading entry, an empty Loading is used.
                        this.RDB = new DbConnectInfo(reportDB);
                    }
                    else
                    {
                        this.RDB = new DbConnectInfo(new Loading());
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (KeyNotFoundException ex)
            {
                if (!this.IsSilent)
                {
                    result = true;  // ダイアログ表示があるので先に進める
                }
                else
                {
                    this.SetException("LoadConf:", ex.Message);
                }
            }
            catch (Exception ex)
            {
                this.SetException("LoadConf:", ex.Message);
                result = false;
            }

            // Runs whenever the object was constructed, whether loading succeeded, failed or
            // threw, so DesignDir and the licence data can be set even on failure. If the
            // constructor threw, they keep their earlier values.
            if (conf != null)
            {
                this.LicenceKeys = conf.GetLicenseList();
                this.EnableLicenceInfo = conf.GetActiveLicense();
                this.BFDRootPath = conf.BFDConfRoot;
                this.DesignDir = conf.DesignerRoot;
                this.WizardDir = conf.WizardRoot;
                this.PrinterDir = conf.PrinterRoot;
            }

            return result;
        }

        /// <summary>
        /// licenseの有効化
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual bool ActivateLicense(string key)
        {
            // Returns true only when activation succeeds, and EnableLicenceInfo is refreshed only
            // then. A KeyNotFoundException leads to one more activation attempt on the same
            // object, and an exception from that attempt leaves the method.
            var result = false;

            BomETLConfigure conf = null;

            try
            {
                conf = new BomETLConfigure();

                if (conf.Load())
                {
                    result = conf.ActivateLicenseKey(key);
                    if (result)
                    {
                        this.EnableLicenceInfo = conf.GetActiveLicense();
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch (KeyNotFoundException)
            {
                if (conf != null)
                {
                    result = conf.ActivateLicenseKey(key);
                    if (result)
                    {
                        this.EnableLicenceInfo = conf.GetActiveLicense();
                    }
                }
            }
            catch (Exception ex)
            {
                // Recorded under LoadConf without the colon, a different key from the one LoadConf
                // uses, so both messages can be present.
                this.SetException("LoadConf", ex.Message);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Each error is keyed by option name; a second error with the same key is not added.
        /// </summary>
        protected void SetInvalid(string key, string value)
        {
            var msg = string.Format(this.InvalidMsgFormat, key, value);
            this.SetException(key, msg);
        }

        protected void SetNotSpecified(string key)
        {
            var msg = string.Format(this.NotSpecifiedMsgFormat, key);
            this.SetException(key, msg);
        }

        protected void SetException(string key, string msg)
        {
            if (!this.ErrorMessages.ContainsKey(key))
            {
                this.ErrorMessages.Add(key, msg);
            }
        }
        #endregion Method

        /// <summary>
        /// 出力モード
        /// </summary>
        public enum OUTPUTMODE
        {
            /// <summary>
            /// INVALID only seeds the parse in ParseArgument; the constructor default is PDF.
            /// </summary>
            INVALID = -1,
            MHTML = 0,
            EXCELX = 1,
            PDF = 2,
        }

    }
}
