namespace FRDesignCore.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、型指定されたリソース クラスです。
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
                    resourceMan = new global::System.Resources.ResourceManager("FRDesignCore.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   ディレクトリのパスが不正です。[{0}]
        /// </summary>
        internal static string Msg_Err_DirIsInvalid {
            get {
                return ResourceManager.GetString("Msg_Err_DirIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ディレクトリが見つかりません。[{0}]
        /// </summary>
        internal static string Msg_Err_DirNotFound {
            get {
                return ResourceManager.GetString("Msg_Err_DirNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   パラメータの指定が不正です。
        /// </summary>
        internal static string Msg_Err_InvalidParameter {
            get {
                return ResourceManager.GetString("Msg_Err_InvalidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データソースの読み込みに失敗しました。[{0}]
        /// </summary>
        internal static string Msg_Err_ReadDataSourceFailed {
            get {
                return ResourceManager.GetString("Msg_Err_ReadDataSourceFailed", resourceCulture);
            }
        }
    }
}
