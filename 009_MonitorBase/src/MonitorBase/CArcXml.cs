/*
 * Reads and edits the archive XML document, whose settings are child elements under the Archive
 * root. Load parses a file into the one XmlFile the object holds and records its path. Each
 * property then reads or writes the element Archive/<name> directly in that loaded document, so no
 * value is cached in this object and Load must come before any property is used. Edits stay in the
 * XmlFile until Save is called.
 */
using System.Xml.XPath;
using LibXml;

namespace MonitorBase
{
    /// <summary>
    /// アーカイブ設定用XMLを操作するクラス
    /// BOM標準監視はx4xでの使用実績があるため、プロパティはメソッド使用せずx4xで使用したものを継続しました。
    /// </summary>
    public class CArcXml
    {
        /// <summary>
        /// These element names form the two-step path passed to XmlFile. XML names are
        /// case-sensitive, so each must match the document exactly.
        /// </summary>
        private readonly string ROOT_XPATH;
        private readonly string INTERVAL_XPATH;
        private readonly string SERVERNAME_XPATH;
        private readonly string HOST_XPATH;
        private readonly string DOMAIN_XPATH;
        private readonly string BIND_XPATH;
        private readonly string DBNAME_XPATH;

        /// <summary>
        /// One document is shared by all six properties, Load and Save.
        /// </summary>
        private LibXml.XmlFile ObjXml { get; set; }
        public string Path { get; set; }


        public CArcXml()
        {
            ROOT_XPATH = "Archive";
            // Spelled "InterVal" with a capital V, unlike the "Interval" key in the ini file; the
            // path must match the element exactly as it is written in the XML.
            INTERVAL_XPATH = "InterVal";
            SERVERNAME_XPATH = "ServerName";
            HOST_XPATH = "Host";
            DOMAIN_XPATH = "Domain";
            BIND_XPATH = "Bind";
            DBNAME_XPATH = "DbName";
            ObjXml = new LibXml.XmlFile();
        }
        /// <summary>
        /// The value is exposed as text, so callers convert it themselves; the registration code
        /// writes CArcIni.Interval 30 here as "30".
        /// </summary>
        public string Interval
        {
            get
            {
                string[] interval = { ROOT_XPATH, INTERVAL_XPATH };
                return ObjXml.ReadNodeValue(interval);
            }
            set
            {
                string[] interval = { ROOT_XPATH, INTERVAL_XPATH };
                ObjXml.WriteNodeValue(interval, value);
            }
        }
        public string ServerName
        {
            get
            {
                string[] servername = { ROOT_XPATH, SERVERNAME_XPATH };
                return ObjXml.ReadNodeValue(servername);
            }
            set
            {
                string[] servername = { ROOT_XPATH, SERVERNAME_XPATH };
                ObjXml.WriteNodeValue(servername, value);
            }
        }
        public string Host
        {
            get
            {
                string[] host = { ROOT_XPATH, HOST_XPATH };
                return ObjXml.ReadNodeValue(host);
            }
            set
            {
                string[] host = { ROOT_XPATH, HOST_XPATH };
                ObjXml.WriteNodeValue(host, value);
            }
        }
        public string Domain
        {
            get
            {
                string[] domain = { ROOT_XPATH, DOMAIN_XPATH };
                return ObjXml.ReadNodeValue(domain);
            }
            set
            {
                string[] domain = { ROOT_XPATH, DOMAIN_XPATH };
                ObjXml.WriteNodeValue(domain, value);
            }
        }
        public string Bind
        {
            get
            {
                string[] bind = { ROOT_XPATH, BIND_XPATH };
                return ObjXml.ReadNodeValue(bind);
            }
            set
            {
                string[] bind = { ROOT_XPATH, BIND_XPATH };
                ObjXml.WriteNodeValue(bind, value);
            }
        }
        public string DbName
        {
            get
            {
                string[] dbName = { ROOT_XPATH, DBNAME_XPATH };
                return ObjXml.ReadNodeValue(dbName);
            }
            set
            {
                string[] dbName = { ROOT_XPATH, DBNAME_XPATH };
                ObjXml.WriteNodeValue(dbName, value);
            }
        }

        /// <summary>
        /// 指定したXmlファイルの読み込む
        /// </summary>
        /// <param name="xmlPath">XmlファイルPath</param>
        public void Load(string xmlPath)
        {
            ObjXml.Load(xmlPath);
            // If ObjXml.Load throws, Path keeps its previous value, because it is assigned only
            // after the load returns.
            Path = xmlPath;
        }

        /// <summary>
        /// 属性を設定したXmlファイルを保存する
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool Save()
        {
            // Passes back XmlFile's success flag. No path is given here, so XmlFile itself decides
            // which file is written.
            return ObjXml.Save();
        }
    }
}
