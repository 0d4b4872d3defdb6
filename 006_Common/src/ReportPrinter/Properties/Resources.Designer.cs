namespace ReportPrinter.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動的に生成されました。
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ReportPrinter.Properties.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   [%1]帳票の[%2]が取得出来ませんでした。
        ///設定通りの出力がされない可能性があります。
        ///
        ///帳票ファイルを確認してください。
        /// に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsgErrDesignParameterNotFound {
            get {
                return ResourceManager.GetString("MsgErrDesignParameterNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   予期しないエラーが発生しました。
        /// </summary>
        internal static string MsgErrFATAL {
            get {
                return ResourceManager.GetString("MsgErrFATAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証エラー
        ///ライセンス認証に失敗しました。
        /// に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsgErrLicenseKeyInvalid {
            get {
                return ResourceManager.GetString("MsgErrLicenseKeyInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [%1]をダイジェスト帳票に出力に失敗しました。
        ///理由：[%2]
        /// に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsgOutputException {
            get {
                return ResourceManager.GetString("MsgOutputException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [%1]をダイジェスト帳票に出力しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsgOutputSuccess {
            get {
                return ResourceManager.GetString("MsgOutputSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データを[%1]で構成しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsgPrepareSuccess {
            get {
                return ResourceManager.GetString("MsgPrepareSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   引数エラー：パラメータ名が不正です。
        ///原因：引数エラー
        ///対処：パラメータに指定している引数を見直してください。
        /// に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PARAMETER_INVALID {
            get {
                return ResourceManager.GetString("PARAMETER_INVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   引数エラー：[%1]が複数指定されています。
        ///原因：引数エラー
        ///対処：引数を見直してください
        /// に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PARAMETER_MULTIPLE {
            get {
                return ResourceManager.GetString("PARAMETER_MULTIPLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   引数エラー：[%1]の指定が不足しています。
        ///原因：必要な引数が指定されていません。
        ///対処：必要な引数を追加して実行してください。
        /// に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PARAMETER_NOT_SPECIFIED {
            get {
                return ResourceManager.GetString("PARAMETER_NOT_SPECIFIED", resourceCulture);
            }
        }
    }
}
