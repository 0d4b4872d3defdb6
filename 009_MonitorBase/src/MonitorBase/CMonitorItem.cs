/*
 * Represents one monitor definition stored as an XML file with a MonitorItem root. Load remembers
 * the path and parses the file, and the Type, Name, ObjectName and Enabled properties then read
 * and write their elements directly in the loaded document. Save writes changes back to the file,
 * while SaveAs writes the same document to another path. This lets the performance-counter creator
 * use one loaded monitor as a template for several new files.
 */
using System;
using LibXml;

namespace MonitorBase
{
    /// <summary>
    /// 作成対象となる監視の親
    /// BOM標準監視はx4xでの使用実績があるため、プロパティはメソッド使用せずx4xで使用したものを継続しました。
    /// </summary>
    public class CMonitorItem
    {
        private readonly string ROOT_XPATH = "MonitorItem";
        private readonly string TYPE_XPATH = "Type";
        private readonly string OBJECTNAME_XPATH = "ObjectName";
        private readonly string NAME_XPATH = "Name";
        private readonly string ENABLED_XPATH = "Enabled";

        /// <summary>
        /// One document is shared by the four properties and both save methods.
        /// </summary>
        private readonly LibXml.XmlFile m_objXml= new LibXml.XmlFile();

        //ロードしたファイルパス保存用
        private string  m_Path;
        public string FilePath { get { return m_Path; } }

        public string Type
        {
            get
            {
                string[] typeXpath = { ROOT_XPATH, TYPE_XPATH };
                return m_objXml.ReadNodeValue(typeXpath);
            }
            set
            {
                string[] typeXpath = { ROOT_XPATH, TYPE_XPATH };
                m_objXml.WriteNodeValue(typeXpath, value);
            }
        }

        public string Name
        {
            get
            {
                string[] nameXpath = { ROOT_XPATH, NAME_XPATH };
                return m_objXml.ReadNodeValue(nameXpath);
            }
            set
            {
                string[] nameXpath = { ROOT_XPATH, NAME_XPATH };
                m_objXml.WriteNodeValue(nameXpath, value);
            }
        }
        public string ObjectName
        {
            get
            {
                string[] objectNameXpath = { ROOT_XPATH, OBJECTNAME_XPATH };
                return m_objXml.ReadNodeValue(objectNameXpath);
            }
            set
            {
                string[] objectNameXpath = { ROOT_XPATH, OBJECTNAME_XPATH };
                m_objXml.WriteNodeValue(objectNameXpath, value);
            }
        }
        /// <summary>
        /// Kept as text; callers set "true" or "false".
        /// </summary>
        public string Enabled
        {
            get
            {
                string[] enabledXpath = { ROOT_XPATH, ENABLED_XPATH };
                return m_objXml.ReadNodeValue(enabledXpath);
            }
            set
            {
                string[] enabledXpath = { ROOT_XPATH, ENABLED_XPATH };
                m_objXml.WriteNodeValue(enabledXpath, value);
            }
        }

        public CMonitorItem()
        {

        }


        public void Load(string monitorXmlPath)
        {
            // The path is stored before loading, so FilePath names the file even when the load
            // throws.
            m_Path = monitorXmlPath;
            m_objXml.Load(monitorXmlPath);
        }

        /// <summary>
        /// Writes the current in-memory document, with any edits, to strFilePath and returns
        /// XmlFile's success flag.
        /// </summary>
        public bool SaveAs(string strFilePath)
        {
            return m_objXml.SaveAs(strFilePath);
        }
        public bool Save()
        {
            return m_objXml.Save();
        }

        /// <summary>
        /// Builds a summary of type, name and object name, each on its own line and ending with a
        /// newline. Every value is read live from the XML.
        /// </summary>
        public string CMonTostring()
        {
            string copyText = $"監視種別:{Type}" +
                    $"\n監視項目名:{ Name}" +
                    $"\nオブジェクト名:{ ObjectName}" +
                    $"\n";
            return copyText;
        }
    }
}
