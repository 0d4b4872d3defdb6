/*
 * Parses the command line into report settings: connection mode and credentials, reporting period,
 * output folder, sampling interval, sheet and filter lists, and four summary counter IDs.
 * ParseArgument checks the arguments in a fixed order and stops at the first missing or invalid
 * one, leaving a formatted message in LastErrorMessage. Properties set before that point keep
 * their values. The password is stored either encrypted (w) or plain (wd), and the Password and
 * PasswordPlain getters convert between the two on each read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BomVmReportCreater
{
    /// <summary>
    /// コマンドライン引数で指定されたレポート作成の設定
    /// 接続の引数（c, i, h, p, s, u, w, wd）はビューアー (BomVmLogViewer) と同じ。
    /// </summary>
    class Property
    {
        /// <summary>
        /// Null until ParseArgument fails; after that it holds the message for the first failing
        /// argument.
        /// </summary>
        public string LastErrorMessage { get; private set; } = null;

        /// <summary>
        /// CM_NONE is the value before a successful parse; the other three match the c values
        /// Local, Remote and Archive.
        /// </summary>
        public enum ConnectionType
        {
            CM_NONE = 0,
            CM_LOCAL_HELPER,
            CM_REMOTE_HELPER,
            CM_ARCHIVE_SERVER
        }

        public ConnectionType ConnectionMode { get; private set; } = ConnectionType.CM_NONE;

        public string BomInstanceId { get; private set; } = null;

        public string Server { get; private set; } = null;

        /// <summary>
        /// Stays INVALID_PORT (-1) unless Remote mode sets it from p.
        /// </summary>
        public int HelperPort { get; private set; } = INVALID_PORT;

        public string SourceComputer { get; private set; } = null;

        /// <summary>
        /// Set only in Remote and Archive modes. Remote accepts just the three class names, while
        /// Archive stores any value.
        /// </summary>
        public string User { get; private set; } = null;

        /// <summary>
        /// ユーザー種別 ExclusiveClass / SharedClass / SpecialClass を 0 / 1 / 2 にする。それ以外は -1。
        /// </summary>
        public int UserMode
        {
            get
            {
                // A null or unrecognised User, as in Local mode or with other Archive values,
                // gives -1.
                switch (User)
                {
                    case VALUE_USER_ADMINISTRATOR:
                        return 0;
                    case VALUE_USER_LIMITATION:
                        return 1;
                    case VALUE_USER_SPECIAL:
                        return 2;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// 暗号化されたパスワード。平文だけが指定された場合は暗号化して返す。
        /// </summary>
        public string Password
        {
            get
            {
                // The encrypted form takes precedence. Otherwise the plain text is encrypted on
                // every read, and a failed encryption yields null.
                if (_Password != null)
                {
                    return _Password;
                }
                else if ((_PasswordPlain != null) && BomVmCommon.ArchiveDb.EncryptString(_PasswordPlain, out string pwd))
                {
                    return pwd;
                }
                return null;
            }
        }

        /// <summary>
        /// 平文のパスワード。暗号化されたパスワードが指定された場合は復号して返す。
        /// </summary>
        public string PasswordPlain
        {
            get
            {
                // Decrypts w on every read, and a failed decryption gives null. wd is not tried
                // then, because it is stored only when w is absent.
                if (_Password != null)
                {
                    if (BomVmCommon.ArchiveDb.DecryptString(_Password, out string pwd))
                    {
                        return pwd;
                    }
                }
                else if (_PasswordPlain != null)
                {
                    return _PasswordPlain;
                }
                return null;
            }
        }

        /// <summary>
        /// SQLコマンドタイムアウト[sec]（ビューアーの設定の既定値と同じ）
        /// </summary>
        public int SqlCommandTimeout { get; private set; } = 3600;

        /// <summary>
        /// 出力するシート名（Summary, VmList, System, Hardware, Performance）。null の場合は、すべて
        /// </summary>
        public List<string> SheetList { get; private set; } = null;

        /// <summary>
        /// パフォーマンスのシートを出力する仮想マシン名。null の場合は、すべて
        /// </summary>
        public List<string> VmNameList { get; private set; } = null;

        /// <summary>
        /// パフォーマンスのシートに出力するカウンターグループ。null の場合は、すべて
        /// </summary>
        public List<string> CounterGroupList { get; private set; } = null;

        /// <summary>
        /// コメントテンプレートファイル。実行ファイルと同じフォルダーの CommentTemplate.ini
        /// </summary>
        public string CommentTemplateFile { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommentTemplate.ini");

        /// <summary>
        /// 抜き取り間隔[sec]。0 の場合は、期間から決める
        /// </summary>
        public int SamplingInterval { get; private set; } = 0;

        /// <summary>
        /// 期間の開始（開始日の 0:00:00）
        /// </summary>
        public DateTime PeriodBegin { get; private set; }

        /// <summary>
        /// 期間の終了（終了日の 23:59:59）
        /// </summary>
        public DateTime PeriodEnd { get; private set; }

        /// <summary>
        /// Taken as given from outdir; ParseArgument does not check that the folder exists.
        /// </summary>
        public string OutputDirectory { get; private set; } = null;

        /// <summary>
        /// サマリのグラフのパフォーマンスカウンターID（CPU、メモリ、ディスク、ネットワーク）
        /// </summary>
        public ulong CpuId { get; private set; } = 0;

        /// <summary>
        /// Each counter ID stays 0 when its argument is absent.
        /// </summary>
        public ulong MemoryId { get; private set; } = 0;

        public ulong DiskId { get; private set; } = 0;

        public ulong NetworkId { get; private set; } = 0;

        /// <summary>
        /// At most one of these is set, by a Remote or Archive parse, with w taking precedence;
        /// both stay null in Local mode.
        /// </summary>
        string _Password = null;
        string _PasswordPlain = null;

        /// <summary>
        /// Argument names looked up through BomVmCommon.CommandLine.
        /// </summary>
        private const string PARAM_CONNECTION_MODE = "c";
        private const string PARAM_INSTANCE_ID = "i";
        private const string PARAM_SERVER = "h";
        private const string PARAM_PORT = "p";
        private const string PARAM_SOURCE_COMPUTER = "s";
        private const string PARAM_USER = "u";
        private const string PARAM_PASSWORD = "w";
        private const string PARAM_PASSWORD_PLAIN = "wd";
        private const string PARAM_BEGIN = "begin";
        private const string PARAM_END = "end";
        private const string PARAM_OUTPUT_DIRECTORY = "outdir";
        private const string PARAM_SAMPLING = "sampling";
        private const string PARAM_SHEET = "sheet";
        private const string PARAM_VM = "vm";
        private const string PARAM_GROUP = "group";
        private const string PARAM_CPU_ID = "cpuid";
        private const string PARAM_MEMORY_ID = "memoryid";
        private const string PARAM_DISK_ID = "diskid";
        private const string PARAM_NETWORK_ID = "networkid";

        private const string VALUE_CONNECTION_MODE_LOCAL = "Local";
        private const string VALUE_CONNECTION_MODE_REMOTE = "Remote";
        private const string VALUE_CONNECTION_MODE_ARCHIVE = "Archive";
        /// <summary>
        /// Accepted u values; UserMode maps them to 0, 1 and 2 in this order.
        /// </summary>
        private const string VALUE_USER_ADMINISTRATOR = "ExclusiveClass";
        private const string VALUE_USER_LIMITATION = "SharedClass";
        private const string VALUE_USER_SPECIAL = "SpecialClass";
        /// <summary>
        /// Dates are eight digits (year, month, day), parsed with the invariant culture.
        /// </summary>
        private const string VALUE_DATE_FORMAT = "yyyyMMdd";

        private const int INVALID_PORT = -1;

        /// <summary>
        /// コマンドライン引数を読み込む。最初の不足または不正な引数で LastErrorMessage を設定し、false を返す。
        /// 必須：c, i, begin, end, outdir（Remote は p, u, h, パスワード、Archive は s, u, h, パスワードも）
        /// </summary>
        public bool ParseArgument(string[] args)
        {
            // Missing-argument errors pass an empty first argument, leaving the {0} prefix of the
            // resource format blank, and the argument name as {1}. Invalid-value errors also pass
            // the value as {2}.
            BomVmCommon.CommandLine cl = new BomVmCommon.CommandLine(args);

            string param = PARAM_CONNECTION_MODE;
            if (!cl.HasParam(param))
            {
                //必須のパラメータが指定されていない場合、エラーとする。
                LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                return false;
            }
            // Values are matched case-sensitively against Local, Remote and Archive.
            switch (cl.GetValue(param))
            {
                case VALUE_CONNECTION_MODE_LOCAL:
                    ConnectionMode = ConnectionType.CM_LOCAL_HELPER;
                    break;
                case VALUE_CONNECTION_MODE_REMOTE:
                    ConnectionMode = ConnectionType.CM_REMOTE_HELPER;
                    break;
                case VALUE_CONNECTION_MODE_ARCHIVE:
                    ConnectionMode = ConnectionType.CM_ARCHIVE_SERVER;
                    break;
                default:
                    //不正なパラメータ値が指定されている場合、エラーとする。
                    LastErrorMessage = string.Format(Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                    return false;
            }

            param = PARAM_INSTANCE_ID;
            if (!cl.HasParam(param))
            {
                LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                return false;
            }
            BomInstanceId = cl.GetValue(param);

            // Local mode needs nothing beyond c and i. Remote needs p and u, Archive needs s and
            // u, and both then need h and a password.
            switch (ConnectionMode)
            {
                case ConnectionType.CM_REMOTE_HELPER:
                    param = PARAM_PORT;
                    if (!cl.HasParam(param))
                    {
                        LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    // Parsing as ushort limits the port to 0–65535, so a negative or larger number
                    // is reported as invalid.
                    if (!ushort.TryParse(cl.GetValue(param), out ushort port))
                    {
                        LastErrorMessage = string.Format(Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                        return false;
                    }
                    HelperPort = port;

                    param = PARAM_USER;
                    if (!cl.HasParam(param))
                    {
                        LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    switch (cl.GetValue(param))
                    {
                        case VALUE_USER_ADMINISTRATOR:
                        case VALUE_USER_LIMITATION:
                        case VALUE_USER_SPECIAL:
                            User = cl.GetValue(param);
                            break;
                        default:
                            LastErrorMessage = string.Format(Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                            return false;
                    }
                    break;
                case ConnectionType.CM_ARCHIVE_SERVER:
                    param = PARAM_SOURCE_COMPUTER;
                    if (!cl.HasParam(param))
                    {
                        LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    SourceComputer = cl.GetValue(param);

                    param = PARAM_USER;
                    if (!cl.HasParam(param))
                    {
                        LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    // Unlike Remote mode, the user value is not matched against the three class
                    // names here.
                    User = cl.GetValue(param);
                    break;
            }
            switch (ConnectionMode)
            {
                case ConnectionType.CM_REMOTE_HELPER:
                case ConnectionType.CM_ARCHIVE_SERVER:
                    param = PARAM_SERVER;
                    if (!cl.HasParam(param))
                    {
                        LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                        return false;
                    }
                    Server = cl.GetValue(param);

                    // 暗号化されたパスワード w を優先し、ない場合に平文のパスワード wd を読む。
                    param = PARAM_PASSWORD;
                    if (!cl.HasParam(param))
                    {
                        if (!cl.HasParam(PARAM_PASSWORD_PLAIN))
                        {
                            // When neither w nor wd is given, the error names w.
                            LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                            return false;
                        }
                        _PasswordPlain = cl.GetValue(PARAM_PASSWORD_PLAIN);
                    }
                    else
                    {
                        //暗号化の確認
                        if (!BomVmCommon.ArchiveDb.DecryptString(cl.GetValue(param), out string result))
                        {
                            LastErrorMessage = string.Format(Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                            return false;
                        }
                        _Password = cl.GetValue(param);
                    }
                    break;
            }

            // 期間は日付で指定され、開始日の 0:00:00 から終了日の 23:59:59 までとする。
            foreach (string paramDate in new string[] { PARAM_BEGIN, PARAM_END })
            {
                // begin is checked before end, so a missing begin is reported first.
                param = paramDate;
                if (!cl.HasParam(param))
                {
                    LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                    return false;
                }
                if (!DateTime.TryParseExact(cl.GetValue(param), VALUE_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                {
                    LastErrorMessage = string.Format(Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                    return false;
                }
                if (param == PARAM_BEGIN)
                {
                    PeriodBegin = date;
                }
                else
                {
                    // An end day D becomes D + 1 day − 1 second, which is 23:59:59 of D, so the
                    // whole end day is included; begin keeps 0:00:00 of its day.
                    PeriodEnd = date.AddDays(1).AddSeconds(-1);
                }
            }

            param = PARAM_OUTPUT_DIRECTORY;
            if (!cl.HasParam(param))
            {
                LastErrorMessage = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", param);
                return false;
            }
            OutputDirectory = cl.GetValue(param);

            param = PARAM_SAMPLING;
            if (cl.HasParam(param))
            {
                // Any integer is accepted here, including zero and negative values.
                if (!int.TryParse(cl.GetValue(param), out int sampling))
                {
                    LastErrorMessage = string.Format(Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                    return false;
                }
                SamplingInterval = sampling;
            }

            // These three lists are optional and stored exactly as GetValueList returns them.
            SheetList = cl.GetValueList(PARAM_SHEET);
            VmNameList = cl.GetValueList(PARAM_VM);
            CounterGroupList = cl.GetValueList(PARAM_GROUP);

            ulong[] counterIds = new ulong[4];
            string[] counterParams = { PARAM_CPU_ID, PARAM_MEMORY_ID, PARAM_DISK_ID, PARAM_NETWORK_ID };
            for (int i = 0; i < counterParams.Length; i++)
            {
                param = counterParams[i];
                // An absent ID leaves its array slot at 0. The array order matches the parameter
                // names and the four properties set below.
                if (cl.HasParam(param) && !ulong.TryParse(cl.GetValue(param), out counterIds[i]))
                {
                    LastErrorMessage = string.Format(Properties.Resources.ERROR_INVALID_PARAM, "", param, cl.GetValue(param));
                    return false;
                }
            }
            CpuId = counterIds[0];
            MemoryId = counterIds[1];
            DiskId = counterIds[2];
            NetworkId = counterIds[3];

            // Reaching this point means every argument required for the chosen mode was present
            // and valid.
            return true;
        }
    }
}
