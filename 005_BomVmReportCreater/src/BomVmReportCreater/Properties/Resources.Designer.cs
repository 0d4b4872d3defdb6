namespace BomVmReportCreater.Properties {

    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BomVmReportCreater.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   {0}パラメータ {1} の値 {2} が不正です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERROR_INVALID_PARAM {
            get { return ResourceManager.GetString("ERROR_INVALID_PARAM", resourceCulture); }
        }

        /// <summary>
        ///   {0}必須のパラメータ {1} が指定されていません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERROR_NO_INDISPENSABLE_PARAM {
            get { return ResourceManager.GetString("ERROR_NO_INDISPENSABLE_PARAM", resourceCulture); }
        }

        /// <summary>
        ///   対象マシンの情報がありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ERROR_NO_DATA {
            get { return ResourceManager.GetString("ERROR_NO_DATA", resourceCulture); }
        }

        /// <summary>
        ///   データベースに接続しています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG_TASK_CONNECT_DB {
            get { return ResourceManager.GetString("MSG_TASK_CONNECT_DB", resourceCulture); }
        }

        /// <summary>
        ///   コメントテンプレートを読み込んでいます。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG_TASK_LOAD_FILE {
            get { return ResourceManager.GetString("MSG_TASK_LOAD_FILE", resourceCulture); }
        }

        /// <summary>
        ///   {0} のデータを取得しています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG_TASK_SHEET_PREPROCESSING {
            get { return ResourceManager.GetString("MSG_TASK_SHEET_PREPROCESSING", resourceCulture); }
        }

        /// <summary>
        ///   {0} を作成しています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG_TASK_SHEET_MAINPROCESSING {
            get { return ResourceManager.GetString("MSG_TASK_SHEET_MAINPROCESSING", resourceCulture); }
        }

        /// <summary>
        ///   {0} を仕上げています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG_TASK_SHEET_POSTPROCESSING {
            get { return ResourceManager.GetString("MSG_TASK_SHEET_POSTPROCESSING", resourceCulture); }
        }

        /// <summary>
        ///   レポートを保存しています。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MSG_TASK_SAVE_REPORT {
            get { return ResourceManager.GetString("MSG_TASK_SAVE_REPORT", resourceCulture); }
        }

        internal static string template_main {
            get { return ResourceManager.GetString("template_main", resourceCulture); }
        }

        internal static string template_style {
            get { return ResourceManager.GetString("template_style", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap Image_Normal {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_Normal", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Image_Warning {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_Warning", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Image_Error {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_Error", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Image_Unknown {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_Unknown", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Image_Transparency {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_Transparency", resourceCulture))); }
        }
    }
}
