/*
 * Gathers the fixed strings and numbers the monitor runs on: the command-line parameter names and
 * accepted values that Main looks up through SelteRa.Parameter, the log-file naming pieces that
 * LogForm copies in its constructor, the exit codes Main returns, and the delimiter, retry,
 * file-name and help-layout settings. Every field is a const, so each value is fixed at compile
 * time and read through the class name. getDescription is the only method, and it builds one
 * parameter's entry for the help text.
 */
namespace TeltaTroMon
{
    /// <summary>
    /// Where the code compares against these values with == or switch, the match is exact and
    /// case-sensitive. Main takes the inventory path only when gettype equals "inventory" and sends
    /// every other value to the request path. getConvertSizeUnit converts only for "KB", "MB", "GB"
    /// and "TB", so "kb" or "byte" leave the size in bytes. DEFAULT_LOGFILECOUNT is a string:
    /// LogForm turns it into 30 with int.Parse, and the lognumber help line shows it as text. Main
    /// hands back the return codes 0 to 5 as the process exit code, with 0 for a help request or a
    /// printed value.
    /// </summary>
    class Constants
    {
        /***************************************
          パラメータ定義
        ***************************************/
        // 種類
        public const string PARAM_NAME_TYPE = "type";
        // アクセスキーID
        public const string PARAM_NAME_ACCESSKEYID = "id";
        // シークレットキー
        public const string PARAM_NAME_SEACRETKEY = "key";
        // リージョン
        public const string PARAM_NAME_REGION = "region";
        // 取得種類
        public const string PARAM_NAME_GETTYPE = "gettype";
        // 容量単位
        public const string PARAM_NAME_UNIT = "unit";
        // プロキシユーザ
        public const string PARAM_NAME_PROXYUSER = "proxyuser";
        // プロキシパスワード
        public const string PARAM_NAME_PROXYPW = "proxypassword";
        // プロキシホスト
        public const string PARAM_NAME_PROXYHOST = "proxyhost";
        // プロキシポート
        public const string PARAM_NAME_PROXYPORT = "proxyport";
        // 出力先パス
        public const string PARAM_NAME_OUTDIR = "out";
        // バケット名
        public const string PARAM_NAME_BUCKET = "bucket";
        // ログ出力先
        public const string PARAM_NAME_LOGDIR = "log";
        // オブジェクトキー名
        public const string PARAM_NAME_OBJECTKEY = "objectkey";
        // インベントリID
        public const string PARAM_NAME_INVENTORYID = "inventoryid";
        // インベントリルートディレクトリ
        public const string PARAM_NAME_INVENTORYROOTDIR = "inventoryroot";
        // ダウンロードディレクトリ
        public const string PARAM_NAME_DOWNLOADDIR = "downloadpath";
        // 計測タイプ
        public const string PARAM_NAME_COUNTER = "counter";
        // インベントリ履歴数
        public const string PARAM_NAME_INVENTORYNUMBER = "inventorynumber";
        // ログファイル履歴数
        public const string PARAM_NAME_LOGNUMBER = "lognumber";
        // ヘルプ
        public const string PARAM_NAME_HELP = "?";

        /***************************************
          パラメータの値定義
        ***************************************/
        // 計測タイプ_数
        public const string COUNTER_TYPE_NUMBER = "number";
        // 計測タイプ_サイズ
        public const string COUNTER_TYPE_SIZE = "size";
        // 単位_Byte
        public const string COUNTER_UNIT_BYTE = "byte";
        // 単位_KB
        public const string COUNTER_UNIT_KB = "KB";
        // 単位_MB
        public const string COUNTER_UNIT_MB = "MB";
        // 単位_GB
        public const string COUNTER_UNIT_GB = "GB";
        // 単位_TB
        public const string COUNTER_UNIT_TB = "TB";

        /***************************************
          ログファイル出力定義
        ***************************************/
        // ログファイル名接頭辞
        public const string LOGFILENAME_PREFIX = "TeltaTroMon";
        // ログファイル名の年月日時分秒形式
        public const string LOGFILENAME_DATETIME = "yyyyMMddHHmmss";
        // ログファイル名の年月日と拡張子を結ぶ記号
        public const string LOGFILENAME_DELIM = "_";
        // ログファイル名の拡張子
        public const string LOGFILENAME_EXTENSION = "log";
        // ログ出力内容の形式
        public const string LOGLINEFORM = "[{0}] {1}";
        // デフォルトログファイル出力数
        public const string DEFAULT_LOGFILECOUNT = "30";

        /***************************************
          レターンコード定義
        ***************************************/
        //  0:正常終了
        public const int RTNCODE_SUCCESS = 0;
        //  1:起動パラメータ異常
        public const int RTNCODE_BOOTPARAM_ERROR = 1;
        //  2:AWS S3バケット取得できず
        public const int RTNCODE_NOTFOUND_BUCKET_ERROR = 2;
        //  3:AWS S3インベントリ取得できず
        public const int RTNCODE_NOTFOUND_INVENTORY_ERROR = 3;
        //  4:AWS S3処理にてエラー
        public const int RTNCODE_AWS_S3_ERROR = 4;
        //  5:システムエラー
        public const int RTNCODE_SYSTEM_ERROR = 5;

        /***************************************
          ダウンロードディレクトリ定義
        ***************************************/
        // ダウンロード基本ルートパス
        public const string DOWNLOAD_DIR_ROOT = "";
        // AWS_S3_INVENTORY基本ルート
        public const string DOWNLOAD_DIR_S3_INVENTORY_ROOT = @"AWS_S3_INVENTORY\";
        // AWS_S3_INVENTORY日付フォルダ形式
        public const string DOWNLOAD_DIR_S3_INVENTORY_FOLDER_FORM = "yyyyMMdd";
        // デフォルトインベントリ処理対象数
        public const string DEFAULT_INVENTORYCOUNT = "30";

        /***************************************
          オブジェクトキーリスト定義
        ***************************************/
        // オブジェクトキーリスト出力ルートパス
        public const string OBJECT_LIST_ROOT = "";
        // オブジェクトキーリストファイル名形式
        public const string OBJECT_LIST_FILE_NAME_FORM = "LIST_{0}_{1}_{2}.csv";
        // オブジェクトキーリストファイル名の日時形式
        public const string OBJECT_LIST_FILE_NAME_FORM_DATETIME = "yyyyMMddHHmmss";
        // オブジェクトキーリスト_ファイル毎_最大レコード数
        public const int OBJECT_LIST_FILE_MAX_COUNT = 10000;
        // オブジェクトキーリスト_先頭レコード
        public const string OBJECT_LIST_TITLE_ROW = "\"KEY\",\"SIZE\"";
        // オブジェクトキーリスト_レコード形式
        public const string OBJECT_LIST_ROW_FORM = "\"{0}\",\"{1}\"";


        /***************************************
          取得種類定義
        ***************************************/
        // 取得種類_インベントリファイル
        public const string SUM_VIA_INVENTORY_FILE = "inventory";
        // 取得種類_リクエスト
        public const string SUM_VIA_GET_REQUEST = "request";


        /***************************************
          区切り文字定義
        ***************************************/
        // パラメータ_バケット名
        public const char DELIMITER_PARAM_BUCKET = ',';
        // パラメータ_インベントリID
        public const char DELIMITER_PARAM_INVENTORYID = ',';
        // パラメータ_インベントリルートディレクトリ
        public const char DELIMITER_PARAM_INVENTORYROOTDIR = ',';

        /***************************************
          リトライ定義
        ***************************************/
        // 回数_インベントリファイル
        public const int RETRY_COUNT_READ_INVENTORY_FILE = 5;
        // ウェイト時間(ms)_インベントリファイル
        public const int RETRY_TIMESPAN_READ_INVENTORY_FILE = 3000;

        /***************************************
          失敗ファイル接尾辞定義
        ***************************************/
        // ダウンロード失敗ファイル接尾辞
        public const string FAILED_DOWNLOAD_FILE_FLG = "_FAILED";
        // 圧縮解除失敗ファイル接尾辞
        public const string FAILED_DECOMPRESS_FILE_FLG = "_FAILED";

        /***************************************
          ヘルプのパラメータ説明出力のための定義
        ***************************************/
        // パラメータ名記載部の文字数
        private const int HELP_PARAM_NAME_PADRIGHT_SIZE = 20;
        // パラメータ説明の1行byte数
        private const int HELP_DESCRIPTION_ROW_BYTE_SIZE = 60;

        /// <summary>
        /// パラメータ説明生成
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public static string getDescription(string name, string description)
        {
            // Each entry starts with a CRLF, so dispHelp can concatenate the entries after its
            // header and each one begins on its own line. The name, the description and the two
            // private widths, 20 and 60, go to SelteRa.Common.GetDescription, and its result is
            // returned unchanged after the CRLF. The widths are private, so every help entry gets
            // the same ones, and they can be changed only here. The three delimiter constants
            // above are all ','; Main splits the bucket parameter on it, so "a,b" gives two
            // buckets.
            return "\r\n" + SelteRa.Common.GetDescription(name, description, HELP_PARAM_NAME_PADRIGHT_SIZE, HELP_DESCRIPTION_ROW_BYTE_SIZE);
        }
    }
}
