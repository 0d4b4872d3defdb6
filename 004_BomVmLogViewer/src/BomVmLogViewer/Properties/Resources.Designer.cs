namespace BomVmLogViewer.Properties {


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
                    resourceMan = new global::System.Resources.ResourceManager("BomVmLogViewer.Properties.Resources", typeof(Resources).Assembly);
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

        internal static global::System.Drawing.Bitmap Image_Host {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_Host", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Image_GuestStart {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_GuestStart", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Image_GuestSuspend {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_GuestSuspend", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Image_GusetStop {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Image_GusetStop", resourceCulture))); }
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
    }
}
