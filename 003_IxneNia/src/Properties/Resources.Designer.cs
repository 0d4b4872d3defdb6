namespace IxneNia.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IxneNia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        
        internal static string DESCRIPTION_HELP_TOP {
            get {
                return ResourceManager.GetString("DESCRIPTION_HELP_TOP", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_ACCESSKEYID {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_ACCESSKEYID", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_BUCKET {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_BUCKET", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_FILENAME {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_FILENAME", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_FROMFILE {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_FROMFILE", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_FROMFOLDER {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_FROMFOLDER", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_HELP {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_HELP", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_LOGDIR {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_LOGDIR", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_LOGNUMBER {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_LOGNUMBER", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_OVERWRITE {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_OVERWRITE", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_PROXYHOST {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYHOST", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_PROXYPORT {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYPORT", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_PROXYPW {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYPW", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_PROXYUSER {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_PROXYUSER", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_READWRITETIMEOUT {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_READWRITETIMEOUT", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_REGION {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_REGION", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_RETRYTIME {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_RETRYTIME", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_SEACRETKEY {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_SEACRETKEY", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_TIMEOUT {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_TIMEOUT", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION_PARAM_TO {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAM_TO", resourceCulture);
            }
        }
        
        internal static string ERROR_ALREADY_EXIST_UPLOADED {
            get {
                return ResourceManager.GetString("ERROR_ALREADY_EXIST_UPLOADED", resourceCulture);
            }
        }
        
        internal static string ERROR_CREATE_S3_FOLDER {
            get {
                return ResourceManager.GetString("ERROR_CREATE_S3_FOLDER", resourceCulture);
            }
        }
        
        internal static string ERROR_INVALID_PARAM {
            get {
                return ResourceManager.GetString("ERROR_INVALID_PARAM", resourceCulture);
            }
        }
        
        internal static string ERROR_INVALID_PARAM_S3_FOLDER {
            get {
                return ResourceManager.GetString("ERROR_INVALID_PARAM_S3_FOLDER", resourceCulture);
            }
        }
        
        internal static string ERROR_NO_INDISPENSABLE_PARAM {
            get {
                return ResourceManager.GetString("ERROR_NO_INDISPENSABLE_PARAM", resourceCulture);
            }
        }
        
        internal static string ERROR_NOTFOUND_BUCKET {
            get {
                return ResourceManager.GetString("ERROR_NOTFOUND_BUCKET", resourceCulture);
            }
        }
        
        internal static string ERROR_UPLOAD_FAILED {
            get {
                return ResourceManager.GetString("ERROR_UPLOAD_FAILED", resourceCulture);
            }
        }
        
        internal static string ERROR_UPLOAD_FAILED_STREAM {
            get {
                return ResourceManager.GetString("ERROR_UPLOAD_FAILED_STREAM", resourceCulture);
            }
        }
    }
}
