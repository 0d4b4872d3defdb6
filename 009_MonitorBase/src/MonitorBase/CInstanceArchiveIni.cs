/*
 * Reads the Startup key of the ARC_XML section from a per-instance ini file. objIni is created
 * only in Load, so Load must run before StartUp is read; before that, objIni is null.
 */
using Libini;

namespace MonitorBase
{
    /// <summary>
    /// インスタンス毎アーカイブサーバの設定を行うiniを操作する。
    /// </summary>
    class CInstanceArchiveIni
    {
        private readonly string SERVICE_SECTION;
        private readonly string SERVISE_KEY_STARTUP;
        private Libini.Inifile objIni;

        /// <summary>
        /// The value is read from the ini on every access, with no caching.
        /// </summary>
        public string StartUp
        {
            get { return objIni.ReadValue(SERVICE_SECTION, SERVISE_KEY_STARTUP); }
        }



        public CInstanceArchiveIni()
        {
            SERVICE_SECTION = "ARC_XML";
            SERVISE_KEY_STARTUP = "Startup";
        }

        /// <summary>
        /// 指定したiniファイルを読み込む。
        /// </summary>
        /// <param name="strArcIniPath"></param>
        public void Load(string strArcIniPath)
        {
            objIni = new Inifile();
            //指定したiniファイルの読み込む
            objIni.Load(strArcIniPath);
        }
    }
}
