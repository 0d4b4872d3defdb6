/*
 * Holds the settings handed to SelteRa.SelteRaLogger: file-name parts, line format, retention
 * count, directory and an on/off flag. The constructor fills them from Constants, and Main then
 * adjusts the count, the directory and Valid.
 */
namespace TeltaTroMon
{
    class LogForm : SelteRa.IBomLogForm
    {
        public string LogFileName_Prefix { get; set; }

        public string LogFileName_DateTime { get; set; }

        public string LogFileName_Delim { get; set; }

        public string LogFileName_Extension { get; set; }

        public string LogLineForm { get; set; }

        public int LogFileCount { get; set; }

        public string LogFileDirPath { get; set; }

        public bool Valid { get; set; }

        public LogForm()
        {
            this.LogFileName_Prefix = Constants.LOGFILENAME_PREFIX;
            this.LogFileName_DateTime = Constants.LOGFILENAME_DATETIME;
            this.LogFileName_Delim = Constants.LOGFILENAME_DELIM;
            this.LogFileName_Extension = Constants.LOGFILENAME_EXTENSION;
            this.LogLineForm = Constants.LOGLINEFORM;
            // int.Parse turns the string default into 30.
            this.LogFileCount = int.Parse(Constants.DEFAULT_LOGFILECOUNT);
            this.LogFileDirPath = "";
            this.Valid = false;
        }
    }
}
