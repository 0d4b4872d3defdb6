namespace BomEasySettingInstaller
{
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスにより自動生成されました
    // (これは ResGen または Visual Studio などのツールを使用して .resx ファイルから自動生成されます)。
    // メンバーを追加または削除する必要がある場合は、.ResX ファイルを編集し、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class controlvalue
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal controlvalue()
        {
        }

        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BomEasySettingInstaller.controlvalue", typeof(controlvalue).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Arcエージェント動作モードINIファイルパスホルダー値を検索します。
        /// </summary>
        internal static string cARC_INI
        {
            get
            {
                return ResourceManager.GetString("cARC_INI", resourceCulture);
            }
        }

        /// <summary>
        ///   Arcエージェント動作モードINIファイルキー値を検索します。
        /// </summary>
        internal static string cARCHIVE_INI
        {
            get
            {
                return ResourceManager.GetString("cARCHIVE_INI", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMArcSettings.xmlファイルを検索します。
        /// </summary>
        internal static string cBOM_ARC_XML
        {
            get
            {
                return ResourceManager.GetString("cBOM_ARC_XML", resourceCulture);
            }
        }

        /// <summary>
        ///   cBOM_COMEXEC の値を検索します。
        /// </summary>
        internal static string cBOM_COMEXEC
        {
            get
            {
                return ResourceManager.GetString("cBOM_COMEXEC", resourceCulture);
            }
        }

        /// <summary>
        ///   BomCommonOptionフォルダのパスを検索します。
        /// </summary>
        internal static string cBOM_COMMON_OPTION
        {
            get
            {
                return ResourceManager.GetString("cBOM_COMMON_OPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   group.Templateのnameの値 : 自動作成グループを検索します。
        /// </summary>
        internal static string cBOM_GRP_PREFIX
        {
            get
            {
                return ResourceManager.GetString("cBOM_GRP_PREFIX", resourceCulture);
            }
        }

        /// <summary>
        ///   BOM監視テンプレートファイル名を検索します。
        /// </summary>
        internal static string cBOM_GRP_XML
        {
            get
            {
                return ResourceManager.GetString("cBOM_GRP_XML", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインスタンスモニタパスを検索します。
        /// </summary>
        internal static string cBOM_INSTANCE_MONITOR_PATH
        {
            get
            {
                return ResourceManager.GetString("cBOM_INSTANCE_MONITOR_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインスタンスパスを検索します。
        /// </summary>
        internal static string cBOM_INSTANCE_PATH
        {
            get
            {
                return ResourceManager.GetString("cBOM_INSTANCE_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインスタンス情報XMLを検索します。
        /// </summary>
        internal static string cBOM_INSTANCE_XML
        {
            get
            {
                return ResourceManager.GetString("cBOM_INSTANCE_XML", resourceCulture);
            }
        }

        /// <summary>
        ///   BomMajorVersionの数値を検索します。
        /// </summary>
        internal static string cBOM_MAJOR_VERSION
        {
            get
            {
                return ResourceManager.GetString("cBOM_MAJOR_VERSION", resourceCulture);
            }
        }

        /// <summary>
        ///   BOM_MSI_PATHを検索します。
        /// </summary>
        internal static string cBOM_MSI
        {
            get
            {
                return ResourceManager.GetString("cBOM_MSI", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMレジストリのパスを検索します。
        /// </summary>
        internal static string cBOM_REG
        {
            get
            {
                return ResourceManager.GetString("cBOM_REG", resourceCulture);
            }
        }

        /// <summary>
        ///   レジストリからBINパスを取得するキーを検索します。
        /// </summary>
        internal static string cBOM_REG_BIN
        {
            get
            {
                return ResourceManager.GetString("cBOM_REG_BIN", resourceCulture);
            }
        }

        /// <summary>
        ///   レジストリからデータフォルダパスを取得するキーを検索します。
        /// </summary>
        internal static string cBOM_REG_DATADIR
        {
            get
            {
                return ResourceManager.GetString("cBOM_REG_DATADIR", resourceCulture);
            }
        }

        /// <summary>
        ///   レジストリからインストールフォルダパスを取得するキーを検索します。
        /// </summary>
        internal static string cBOM_REG_INSTALL
        {
            get
            {
                return ResourceManager.GetString("cBOM_REG_INSTALL", resourceCulture);
            }
        }

        /// <summary>
        ///   レジストリのパスのキーを検索します。
        /// </summary>
        internal static string cBOM_REG_KEY
        {
            get
            {
                return ResourceManager.GetString("cBOM_REG_KEY", resourceCulture);
            }
        }

        /// <summary>
        ///   BomServiceのArcエージェントのヘッダー値を検索します。
        /// </summary>
        internal static string cBOM_SERVICE_AGENT_HEADER
        {
            get
            {
                return ResourceManager.GetString("cBOM_SERVICE_AGENT_HEADER", resourceCulture);
            }
        }

        /// <summary>
        ///   BomServiceのArcエージェントアーカイブのヘッダー値を検索します。
        /// </summary>
        internal static string cBOM_SERVICE_ARCHIVE_HEADER
        {
            get
            {
                return ResourceManager.GetString("cBOM_SERVICE_ARCHIVE_HEADER", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインスタンスキー値を検索します。
        /// </summary>
        internal static string cBOMCMDINSTANCE_KEY_PARAMETER
        {
            get
            {
                return ResourceManager.GetString("cBOMCMDINSTANCE_KEY_PARAMETER", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインスタンスセクション値を検索します。
        /// </summary>
        internal static string cBOMCMDINSTANCE_SECTION
        {
            get
            {
                return ResourceManager.GetString("cBOMCMDINSTANCE_SECTION", resourceCulture);
            }
        }

        /// <summary>
        ///   データフォルダから辿る会社名の初期値を検索します。
        /// </summary>
        internal static string cINSTALL_DIR_COMPANY_NAME
        {
            get
            {
                return ResourceManager.GetString("cINSTALL_DIR_COMPANY_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMアーカイブインスタンスの空き容量 500MB以上を検索します。
        /// </summary>
        internal static string cINSTALL_FREE_SPACE_MB
        {
            get
            {
                return ResourceManager.GetString("cINSTALL_FREE_SPACE_MB", resourceCulture);
            }
        }

        /// <summary>
        ///   BomArcインストールツールパスを検索します。
        /// </summary>
        internal static string cINSTALL_TOOL_PATH
        {
            get
            {
                return ResourceManager.GetString("cINSTALL_TOOL_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインスタンスINIファイルパスを検索します。
        /// </summary>
        internal static string cINSTANCE_INI
        {
            get
            {
                return ResourceManager.GetString("cINSTANCE_INI", resourceCulture);
            }
        }

        /// <summary>
        ///   ローカルホスト値を検索します。
        /// </summary>
        internal static string cINSTANCE_LOCALHOST
        {
            get
            {
                return ResourceManager.GetString("cINSTANCE_LOCALHOST", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインスタンスINIファイルキー値を検索します。
        /// </summary>
        internal static string cINSTANCES_INI
        {
            get
            {
                return ResourceManager.GetString("cINSTANCES_INI", resourceCulture);
            }
        }

        /// <summary>
        ///   モニターオートメーク値を検索します。
        /// </summary>
        internal static string cINSTANCES_KEY_MONAUTOMAKE
        {
            get
            {
                return ResourceManager.GetString("cINSTANCES_KEY_MONAUTOMAKE", resourceCulture);
            }
        }

        /// <summary>
        ///   サービスの「自動開始」チェック値を検索します。
        /// </summary>
        internal static string cINSTANCES_KEY_NOSERVICESTART
        {
            get
            {
                return ResourceManager.GetString("cINSTANCES_KEY_NOSERVICESTART", resourceCulture);
            }
        }

        /// <summary>
        ///   ini値プレフィックス番号を検索します。
        /// </summary>
        internal static string cINSTANCES_SECTION
        {
            get
            {
                return ResourceManager.GetString("cINSTANCES_SECTION", resourceCulture);
            }
        }

        /// <summary>
        ///   ライセンスキー値を検索します。
        /// </summary>
        internal static string cLICENSE_KEY
        {
            get
            {
                return ResourceManager.GetString("cLICENSE_KEY", resourceCulture);
            }
        }

        /// <summary>
        ///   ライセンス番号値を検索します。
        /// </summary>
        internal static string cLICENSE_NUM
        {
            get
            {
                return ResourceManager.GetString("cLICENSE_NUM", resourceCulture);
            }
        }

        /// <summary>
        ///   ライセンス番号値を検索します。
        /// </summary>
        internal static string cLICENSE_SECTION
        {
            get
            {
                return ResourceManager.GetString("cLICENSE_SECTION", resourceCulture);
            }
        }
        /// <summary>
        ///   複数インストールをスキップするためのキー名を検索します。
        /// </summary>
        internal static string cMutexName
        {
            get
            {
                return ResourceManager.GetString("cMutexName", resourceCulture);
            }
        }

        /// <summary>
        ///   滑定タイプキー値を検索します。
        /// </summary>
        internal static string cSERVICE_KEY_STARTUP
        {
            get
            {
                return ResourceManager.GetString("cSERVICE_KEY_STARTUP", resourceCulture);
            }
        }

        /// <summary>
        ///   ini値ヘッダー番号を検索します。
        /// </summary>
        internal static string cSERVICE_SECTION
        {
            get
            {
                return ResourceManager.GetString("cSERVICE_SECTION", resourceCulture);
            }
        }

        /// <summary>
        ///   BomConfigIni取得パスを検索します。
        /// </summary>
        internal static string cSETUP_PATH_ENV_CONFIG
        {
            get
            {
                return ResourceManager.GetString("cSETUP_PATH_ENV_CONFIG", resourceCulture);
            }
        }

        /// <summary>
        ///   セットアップEnvインスタンスパスを検索します。
        /// </summary>
        internal static string cSETUP_PATH_ENV_INSTANCE
        {
            get
            {
                return ResourceManager.GetString("cSETUP_PATH_ENV_INSTANCE", resourceCulture);
            }
        }

        /// <summary>
        ///   BOMインストーラの格納先のパスを検索します。
        /// </summary>
        internal static string cSETUP_PATH_INSTALLER
        {
            get
            {
                return ResourceManager.GetString("cSETUP_PATH_INSTALLER", resourceCulture);
            }
        }

        /// <summary>
        ///   ライセンスのパスを検索します。
        /// </summary>
        internal static string cSETUP_PATH_LICENSE
        {
            get
            {
                return ResourceManager.GetString("cSETUP_PATH_LICENSE", resourceCulture);
            }
        }
    }
}
