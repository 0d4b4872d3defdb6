/*
 * Loads the connection settings of one monitored instance from an XML file with a MonitorInstance
 * root. Load reads Host, Domain, User, Password and ConType once into fields, and the read-only
 * properties return those copies. Later edits to the file are therefore not seen until Load runs
 * again.
 */
using Libini;
using LibXml;

namespace MonitorBase
{
    public class CInstanceXML
    {
        private readonly string ROOT_XPATH = "MonitorInstance";
        private readonly string HOST_XPATH = "Host";
        private readonly string DOMAIN_XPATH = "Domain";
        private readonly string USER_XPATH = "User";
        private readonly string PASSWORD_XPATH = "Password";
        private readonly string CONTYPE_XPATH = "ConType"; 

        private readonly XmlFile m_objInstanceXml = new XmlFile();

        /// <summary>
        /// These fields are public, so callers can change them directly and bypass the read-only
        /// properties. They hold empty strings until Load runs.
        /// </summary>
        public string m_Host;
        public string m_Domain;
        public string m_User;
        public string m_Password;
        public string m_ConType;

        public string Host { get { return m_Host;} }
        public string Domain { get { return m_Domain;} }
        public string User { get { return m_User;} }
        public string Password { get { return m_Password;} }
        public string ConType { get { return m_ConType; } }

        public CInstanceXML()
        {
            m_Host = "";
            m_Domain = "";
            m_User = "";
            m_Password = "";
            m_ConType = "";
        }


        public void Load(string strInstanceXmlPath)
        {
            //指定したXmlファイルの読み込む
            string[] hostsEntryXPath = { ROOT_XPATH, HOST_XPATH };
            string[] domainEntryXPath = { ROOT_XPATH, DOMAIN_XPATH };
            string[] userEntryXPath = { ROOT_XPATH, USER_XPATH };
            string[] passEntryXPath = { ROOT_XPATH, PASSWORD_XPATH };
            string[] conEntryXPath = { ROOT_XPATH, CONTYPE_XPATH };

            // The file is loaded before any node is read; if the load throws, every field keeps
            // its earlier value.
            m_objInstanceXml.Load(strInstanceXmlPath);
            m_Host = m_objInstanceXml.ReadNodeValue(hostsEntryXPath);
            m_Domain = m_objInstanceXml.ReadNodeValue(domainEntryXPath);
            m_User = m_objInstanceXml.ReadNodeValue(userEntryXPath);
            m_Password = m_objInstanceXml.ReadNodeValue(passEntryXPath);
            m_ConType = m_objInstanceXml.ReadNodeValue(conEntryXPath);

        }
    }
}
