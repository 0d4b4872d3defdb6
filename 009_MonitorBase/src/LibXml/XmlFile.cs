/*
 * Wraps one XML document held in memory as an XElement. Load reads it only if the file exists;
 * node values can then be read and written by a path of child element names and saved back to the
 * same file or to another one. Until a Load succeeds, reads return an empty string, writes do
 * nothing and both saves return false.
 */
using MonitorBase;
using System.Xml.Linq;

namespace LibXml
{
    class XmlFile
    {
        private bool m_FileLoaded;

        public bool FileLoaded
        {
            get { return m_FileLoaded; }
        }

        private string m_strFilePath;

        public string FilePath
        {
            get { return m_strFilePath; }
        }

        private XElement XEle;

        public void Load(string strFileName)
        {
            if (Common.CommonAction.FnFileCheck(strFileName))
            {

                // XElement.Load throws on malformed XML, leaving FileLoaded and FilePath as they
                // were.
                XEle = XElement.Load(strFileName);
                m_FileLoaded = true;
                m_strFilePath = strFileName;
            }

        }
        public bool Save()
        {
            bool boolRet = false;
            if (FileLoaded)
            {

                XEle.Save(FilePath);
                boolRet = true;
            }
            return boolRet;
        }
        public bool SaveAs(string strFilePath)
        {
            bool boolRet = false;
            if (FileLoaded)
            {

                XEle.Save(strFilePath);
                boolRet = true;
            }
            return boolRet;

        }

        public string ReadNodeValue(string[] strXPathNode)
        {
            string strRet = "";
            if (m_FileLoaded)
            {
                XElement XEleWk = XEle;

                // A name with no matching child is skipped and the walk goes on from the current
                // element. With path {"A","X","B"} and no X, the value of A/B is returned; if no
                // step matches, the root's text is returned.
                for (int i = 0; i < strXPathNode.Length; i++)
                {
                    if (XEleWk.Element(strXPathNode[i]) != null)
                    {
                        XEleWk = XEleWk.Element(strXPathNode[i]);
                    }

                }
                strRet = XEleWk.Value;


            }

            return strRet;
        }

        public void WriteNodeValue(string[] strXPathNode, string value)
        {
            if (m_FileLoaded)
            {
                XElement XEleWk = XEle;
                var iLoop = 0;
                for (; iLoop < strXPathNode.Length - 1; iLoop++)
                {
                    if (XEleWk.Element(strXPathNode[iLoop]) != null)
                    {
                        XEleWk = XEleWk.Element(strXPathNode[iLoop]);
                    }
                }

                // Setting null removes the first child of that name, and the second call adds it
                // anew. The element therefore ends up last among its siblings, with any attributes
                // or child elements dropped.
                XEleWk.SetElementValue(strXPathNode[iLoop], null);
                XEleWk.SetElementValue(strXPathNode[iLoop], value);
            }
        }
    }
}
