/*
 * Reads the archive settings from the ARC_XML section of an ini file into five public properties.
 * The constructor fills defaults: interval 30, bind "*" and the other strings empty. Load replaces
 * all five values from the file, so the defaults remain only when Load is never called.
 */
using Libini;
using LibXml;

namespace MonitorBase
{
    /// <summary>
    /// Brh_ARC.iniを操作する
    /// BOM標準監視はx4xでの使用実績があるため、プロパティはメソッド使用せずx4xで使用したものを継続しました。
    /// </summary>
    public class CArcIni
    {
        private readonly string ARCXML_SECTION;
        private readonly string ARCXML_KEY_SERVERNAME;
        private readonly string ARCXML_KEY_INTERVAL;
        private readonly string ARCXML_KEY_BIND;
        private readonly string ARCXML_KEY_FILEOUT;
        private readonly string ARCXML_KEY_STARTUP;

        public string ServerName { get; set; }
        public int Interval { get; set; }
        public string Bind { get; set; }
        public string FileOut { get; set; }
        public string StartupType { get; set; }


        public CArcIni()
        {
            ServerName = "";
            Interval = 30;
            Bind = "*";
            FileOut = "";
            StartupType = "";

            ARCXML_SECTION = "ARC_XML";
            ARCXML_KEY_SERVERNAME = "ServerName";
            ARCXML_KEY_INTERVAL = "Interval";
            ARCXML_KEY_BIND = "Bind";
            ARCXML_KEY_FILEOUT = "FileOut";
            ARCXML_KEY_STARTUP = "Startup";
        }


        /// <summary>
        /// A new Inifile is created on each call, so nothing from an earlier Load is reused.
        /// </summary>
        public void Load(string strArcInipath)
        {
            Inifile objInifile = new Inifile();
            objInifile.Load(strArcInipath);

            //指定したiniファイルの読み込む
            ServerName = objInifile.ReadValue(ARCXML_SECTION, ARCXML_KEY_SERVERNAME);
            // int.Parse throws when the stored text is not a whole number, for example "30s". In
            // that case Load stops before Bind, FileOut and StartupType are read, and they keep
            // their earlier values.
            Interval = int.Parse(objInifile.ReadValue(ARCXML_SECTION, ARCXML_KEY_INTERVAL));
            Bind = objInifile.ReadValue(ARCXML_SECTION, ARCXML_KEY_BIND);
            FileOut = objInifile.ReadValue(ARCXML_SECTION, ARCXML_KEY_FILEOUT);
            StartupType = objInifile.ReadValue(ARCXML_SECTION, ARCXML_KEY_STARTUP);
        }
    }
}
