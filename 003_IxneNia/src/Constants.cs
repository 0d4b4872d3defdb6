/*
 * Holds the argument names, log and error-list naming settings, exit codes and upload size limits
 * used by Main and the two log form classes, plus one helper that formats a help entry. The
 * argument names are the keys Main looks up in the parsed command line, and the exit codes are
 * what Main returns to the calling process.
 */
using System;

namespace IxneNia {
    /// <summary>
    /// DEFAULT_LOGFILECOUNT is kept as a string because LogForm parses it with Int32.Parse and
    /// dispHelp formats it into the help text as is.
    /// </summary>
    internal class Constants {
        //IN-PARAMETERS
        //AWS-AUTHORIZATION
        public const String PARAM_NAME_ACCESSKEYID = "id";
        public const String PARAM_NAME_SEACRETKEY = "key";

        //AWS S3
        public const String PARAM_NAME_REGION = "region";
        public const String PARAM_NAME_BUCKET = "bucket";

        //AWS S3 OBJECT
        public const String PARAM_NAME_FROMFILE = "fromfile";
        public const String PARAM_NAME_FROMFOLDER = "fromfolder";
        public const String PARAM_NAME_TO = "to";
        public const String PARAM_NAME_FILENAME = "name";
        public const String PARAM_NAME_OVERWRITE = "overwrite";

        //CONNECT LIMIT
        public const String PARAM_NAME_RETRYTIME = "retrytime";
        public const String PARAM_NAME_TIMEOUT = "timeout";
        /// <summary>
        /// When readwritetimeout is absent, Main uses the timeout value before it falls back to the
        /// built-in default.
        /// </summary>
        public const String PARAM_NAME_READWRITETIMEOUT = "readwritetimeout";

        //PROXY
        public const String PARAM_NAME_PROXYUSER = "proxyuser";
        public const String PARAM_NAME_PROXYPW = "proxypassword";
        public const String PARAM_NAME_PROXYHOST = "proxyhost";
        public const String PARAM_NAME_PROXYPORT = "proxyport";

        //LOG
        public const String PARAM_NAME_LOGDIR = "log";
        public const String PARAM_NAME_LOGNUMBER = "lognumber";

        //HELP
        public const String PARAM_NAME_HELP = "?";

        //COUNTER
        public const String COUNTER_TYPE_UPLOAD = "upload";
        public const String COUNTER_TYPE_DOWNLOAD = "download";

        //LOGFILEFORM
        public const String LOGFILENAME_PREFIX = "IxneNia";
        /// <summary>
        /// A DateTime format that gives 14 digits, from year down to second.
        /// </summary>
        public const String LOGFILENAME_DATETIME = "yyyyMMddHHmmss";
        public const String LOGFILENAME_DELIM = "_";
        public const String LOGFILENAME_EXTENSION = "log";

        //LOGLINEFORM
        public const String LOGLINEFORM = "[{0}] {1}";

        //LOGFILE
        public const String DEFAULT_LOGFILECOUNT = "30";

        //ERRORLOGFILEFORM
        public const String ERROR_LOGFILENAME_PREFIX = "ErrorList_IxneNia";
        public const String ERROR_LOGFILENAME_DATETIME = "yyyyMMddHHmmss";
        public const String ERROR_LOGFILENAME_DELIM = "_";
        /// <summary>
        /// The error list is written as CSV, and each row has two double-quoted fields, so a and b
        /// give "a","b".
        /// </summary>
        public const String ERROR_LOGFILENAME_EXTENSION = "csv";

        //ERRORLOGLINEFORM
        public const String ERROR_LOGLINEFORM = "\"{0}\",\"{1}\"";

        //ERRORLOGFILE
        public const String DEFAULT_ERROR_LOGFILECOUNT = "30";

        //LOG DEFAULT
        public const String DEFAULT_TEMPFOLDER_NAME = "GarleLia\\BOMW8\\logs";

        // RETURN CODE
        public const int RTNCODE_SUCCESS = 0;
        /// <summary>
        /// These are the exit codes Main returns. 1 means a missing or invalid argument, 3 means
        /// some upload failed, 4 means an unhandled service exception and 5 means any other
        /// exception.
        /// </summary>
        public const int RTNCODE_BOOTPARAM_ERROR = 1;
        public const int RTNCODE_NOTFOUND_BUCKET_ERROR = 2;
        public const int RTNCODE_UPLOAD_FAILED = 3;
        public const int RTNCODE_AWS_S3_ERROR = 4;
        public const int RTNCODE_SYSTEM_ERROR = 5;

        //DELIMITER
        public const char DELIMITER_PARAM_FROM = ',';

        //マルチパートのサイズ
        public const int PART_SIZE_MB_DEFAULT = 5;
        /// <summary>
        /// Part sizes are in MiB, and Main multiplies them by 2^20, so 50 gives 52,428,800 bytes
        /// per part. Files up to the 100 MiB limit below are never split.
        /// </summary>
        public const int PART_SIZE_MB_OVER_1GB = 50;
        public const int PART_SIZE_MB_OVER_100GB = 500;
        public const int PART_SIZE_MB_OVER_1TB = 750;

        //マルチパートにする上限ファイルサイズ
        public const int MULTIUPLOAD_SIZE_MB = 100;

        //DISP HELP
        //HELPパラメータ名称表示パディングサイズ
        private const int HELP_PARAM_NAME_PADRIGHT_SIZE = 20;
        //HELP内容文表示横バイトサイズ
        private const int HELP_DESCRIPTION_ROW_BYTE_SIZE = 60;

        /// <summary>
        /// ヘルプ内容取得
        /// </summary>
        /// <param name="name">パラメータ名</param>
        /// <param name="description">パラメータ内容</param>
        /// <returns></returns>
        public static String getDescription(String name, String description) {
            // Starts each help entry on a new line and passes the name padding width and row width
            // above to SelteRa.Common.GetDescription.
            return "\r\n" + SelteRa.Common.GetDescription(name, description, HELP_PARAM_NAME_PADRIGHT_SIZE, HELP_DESCRIPTION_ROW_BYTE_SIZE);
        }
    }
}
