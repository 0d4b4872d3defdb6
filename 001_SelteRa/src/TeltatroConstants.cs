namespace SelteRa
{
    /// <summary>
    /// S3に関しての取る情報の定数を定義したクラス
    /// </summary>
    public class TeltatroConstants
    {
        /// <summary>
        /// オブジェクトがバケット
        /// </summary>
        public const string OBJECT_TYPE_BUCKET = "bucket";

        /// <summary>
        /// オブジェクトがバケット内のファイル
        /// </summary>
        public const string OBJECT_TYPE_FILE = "file";

        /// <summary>
        /// オブジェクトがバケット内のフォルダ
        /// </summary>
        public const string OBJECT_TYPE_FOLDER = "folder";

        /// <summary>
        /// 指定なし
        /// </summary>
        public const string OBJECT_TYPE_ALL = "all";

        /// <summary>
        /// S3リクエスト時のリトライ回数(デフォルト4回)
        /// </summary>
        public const int DEFAULT_RETRYTIME = 4;

        /// <summary>
        /// Amazon S3 Client 接続時のタイムアウト設定(s)
        /// </summary>
        public const int DEFAULT_TIMEOUT = 100;

        /// <summary>
        /// Amazon S3 Client リード /ライト時のタイムアウト設定(s)
        /// </summary>
        public const int DEFAULT_READWRITETIMEOUT = 300;


        /// <summary>
        /// S3キーの区切り文字
        /// </summary>
        public const string KEY_DELIMITER = "/";


        /// <summary>
        /// S3キーの区切り文字
        /// </summary>
        public const char KEY_DELIMITER_CHAR = '/';


        /// <summary>
        /// ローカルファイルシステム上の区切り文字
        /// </summary>
        public const string FILE_SYSTEM_DIR_DELIMITER = @"\";

        /// <summary>
        /// ローカルファイルシステム上の区切り文字
        /// </summary>
        public const char FILE_SYSTEM_DIR_DELIMITER_CHAR = '\\';

        /// <summary>
        /// インベントリCSVのスキーマ区切り文字
        /// </summary>
        public const char DELIMITER_INVENTORY_FILE_SCHEMA = ',';

        /// <summary>
        /// インベントリCSVにおける区切り文字
        /// </summary>
        public const string DELIMITER_INVENTORY_FILE = ",";

        /// <summary>
        /// インベントリ取得にあたって、格納先ディレクトリごとにある目次ファイル名
        /// </summary>
        public const string S3_INVENTORY_MANIFEST_NAME = "manifest.json";

        /// <summary>
        /// S3インベントリ格納キー名
        /// </summary>
        public const string S3_INVENTORY_ITEM_KEY = "Key";

        /// <summary>
        /// S3インベントリサイズ
        /// </summary>
        public const string S3_INVENTORY_ITEM_SIZE = "Size";

        /// <summary>
        /// S3インベントリオーナー
        /// </summary>
        public const string S3_INVENTORY_ITEM_OWNER = "Owner";

        /// <summary>
        /// S3インベントリ作成日時
        /// </summary>
        public const string S3_INVENTORY_ITEM_LASTMODIFIED = "LastModified";

        /// <summary>
        /// S3インベントリETag(md5)
        /// </summary>
        public const string S3_INVENTORY_ITEM_ETAG = "ETag";

        /// <summary>
        /// S3インベントリ格納ディレクトリ名配製形式１(2016-04-06T02-03Z)(ｃｓ用/)
        /// </summary>
        public const string S3_INVENTORY_MNIFEST_FOLDER_FORM = @"\d{4}-\d{2}-\d{2}T\d{2}-\d{2}Z";


        /// <summary>
        /// S3インベントリ格納ディレクトリ下のdataディレクトリ名
        /// </summary>
        public const string S3_INVENTORY_DATA_FOLDER_NAME = @"data";

        /// <summary>
        /// S3インベントリデータ格納ディレクトリ(解凍版)
        /// </summary>
        public const string S3_INVENTORY_DATA_DECOMPRESS_FOLDER_NAME = @"data_decompress";


        /// <summary>
        /// 設定項目（カウンターの種類：合計容量）
        /// </summary>
        public const string COUNTER_TYPE_SIZE = "size";

        /// <summary>
        /// 設定項目（カウンターの種類）
        /// </summary>
        public const string COUNTER_TYPE_NUMBER = "number";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private TeltatroConstants()
        {

        }
    }
}
