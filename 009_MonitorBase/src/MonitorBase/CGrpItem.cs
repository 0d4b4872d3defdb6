/*
 * Wraps a monitor-group XML document and exposes its MonitorGroup/Name element as a live
 * read-write property. Load fills the document, and Save writes the edited name back through the
 * XmlFile.
 */
using LibXml;

namespace MonitorBase
{
    /// <summary>
    /// 監視グループ用XMLを操作するクラス
    /// BOM標準監視はx4xでの使用実績があるため、プロパティはメソッド使用せずx4xで使用したものを継続しました。
    /// </summary>
    public class CGrpItem
    {
        private readonly string NAME_XPATH = "Name";
        private readonly string ROOT_XPATH = "MonitorGroup";

        private readonly XmlFile objXml = new XmlFile();

         /// <summary>
         /// Reads and writes straight through objXml, so the value is only meaningful after Load.
         /// </summary>
         public string Name
        {
            get
            {
                string[] nameEntryXpath = { ROOT_XPATH, NAME_XPATH };
                return objXml.ReadNodeValue(nameEntryXpath);
            }
            set
            {
                string[] nameEntryXpath = { ROOT_XPATH, NAME_XPATH };
                objXml.WriteNodeValue(nameEntryXpath, value);
            }
        }

        /// <summary>
      /// コンストラクタ
      /// </summary>
        public CGrpItem()
        {
            // Reassigns the values the field initializers already set. Readonly fields may be
            // assigned in a constructor, so this compiles and changes nothing.
            ROOT_XPATH = "MonitorGroup";
            NAME_XPATH = "Name";
        }


        /// <summary>
        /// 指定したXmlファイルの読み込む
        /// </summary>
        /// <param name="monitorXmlPath">XmlファイルPath</param>
        public void Load(string monitorXmlPath)
        {
            objXml.Load(monitorXmlPath);
        }

        /// <summary>
        /// 属性を設定したXmlファイルを保存する
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool Save()
        {
            return objXml.Save();
        }
    }
}
