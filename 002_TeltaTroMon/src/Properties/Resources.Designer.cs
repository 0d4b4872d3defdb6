namespace TeltaTroMon.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeltaTroMon.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   type が folder のとき、該当する folder を検索キーに取得した以下に含まれるすべてのオブジェクトを対象に取得します
        /// (なお、DeleteMarker および DeleteMarkerVersion や 共有フォルダゴミ箱は含まれません) を調べます。
        /// </summary>
        internal static string DESCRIPTION_HELP_TOP {
            get {
                return ResourceManager.GetString("DESCRIPTION_HELP_TOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アクセスキー ID を調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_ACCESSKEYID {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_ACCESSKEYID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取得対象とするS3のバケット名を調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_BUCKET {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_BUCKET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取得する値がオブジェクト数(件数)なのか、データサイズ(容量)なのかを判断するための指定です。
        /// 指定可能な値は[ number | size ]で、現在はnumberです。 
        ///デフォルトは、numberです。
        /// </summary>
        internal static string DESCRIPTION_PARAM_COUNTER {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ダウンロード先のディレクトリを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_DOWNLOADDIR {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_DOWNLOADDIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取得方法を指定します。
        /// aws s3 ls の場合はrequest、inventryの場合はinventoryを
        /// 指定してください。デフォルトはrequest
        /// オブジェクト数が多量になることが想定される場合は、
        /// inventoryを指定してください。
        /// 指定可能な値は[ request | inventory ]です。
        /// </summary>
        internal static string DESCRIPTION_PARAM_GETTYPE {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_GETTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘルプを表示します
        /// </summary>
        internal static string DESCRIPTION_PARAM_HELP {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インベントリIDを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_INVENTORYID {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_INVENTORYID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   残しておくインベントリの数を調べます(デフォルトは30)。
        /// </summary>
        internal static string DESCRIPTION_PARAM_INVENTORYNUMBER {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_INVENTORYNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インベントリフォルダのリストを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_INVENTORYROOTDIR {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_INVENTORYROOTDIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ログ出力先のディレクトリを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_LOGDIR {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_LOGDIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ログファイルの最大数を調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_LOGNUMBER {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_LOGNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索条件とするオブジェクトプレフィックス名を調べます（省略時は空欄とみなします）。
        /// export時に指定する範囲を限定する事ができる。
        /// （例：toplevel/secondofall/thirdofchild/）
        /// </summary>
        internal static string DESCRIPTION_PARAM_OBJECTKEY {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_OBJECTKEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オブジェクトリストの出力先のディレクトリを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_OUTDIR {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_OUTDIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシホストを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_PROXYHOST {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYHOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシポートを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_PROXYPORT {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシ認証のパスワードを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_PROXYPW {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシ認証のユーザーを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_PROXYUSER {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYUSER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AWSのリージョン名を調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_REGION {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_REGION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   シークレットキーを調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_SEACRETKEY {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_SEACRETKEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オブジェクト取得の種類の指定です。
        /// 指定可能な値は[folder|file|all]で、現在はfolderのみです。
        /// 
        /// デフォルトは、folderです。
        /// </summary>
        internal static string DESCRIPTION_PARAM_TYPE {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データサイズを表す単位を調べます。
        /// </summary>
        internal static string DESCRIPTION_PARAM_UNIT {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_UNIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   無効なパラメータ「{0}」が指定されました。
        /// </summary>
        internal static string ERROR_INVALID_PARAM {
            get {
                return ResourceManager.GetString("ERROR_INVALID_PARAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取得不可能なフォルダのリンク「{0}」が指定されました。
        /// </summary>
        internal static string ERROR_INVALID_PARAM_S3_FOLDER {
            get {
                return ResourceManager.GetString("ERROR_INVALID_PARAM_S3_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   必須パラメータが足りません。
        /// </summary>
        internal static string ERROR_NO_INDISPENSABLE_PARAM {
            get {
                return ResourceManager.GetString("ERROR_NO_INDISPENSABLE_PARAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バケットが見つかりません。
        /// </summary>
        internal static string ERROR_NOTFOUND_BUCKET {
            get {
                return ResourceManager.GetString("ERROR_NOTFOUND_BUCKET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インベントリが見つかりません。
        /// </summary>
        internal static string ERROR_NOTFOUND_INVENTORY {
            get {
                return ResourceManager.GetString("ERROR_NOTFOUND_INVENTORY", resourceCulture);
            }
        }
    }
}
