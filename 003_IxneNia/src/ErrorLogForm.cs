/*
 * Supplies the settings for the error-list logger. Every IBomLogForm setting comes from the ERROR_
 * constants, so the list is a CSV file with two quoted fields per row. Main then sets the
 * directory and the number of kept files.
 */
using System;

namespace IxneNia {
    internal class ErrorLogForm : SelteRa.IBomLogForm {
        #region "プロパティ"
        /// <summary>
        /// ログファイル名 接頭辞
        /// </summary>
        public String LogFileName_Prefix { get; set; }
        /// <summary>
        /// ログファイル名 日時書式
        /// </summary>
        public String LogFileName_DateTime { get; set; }
        /// <summary>
        /// ログファイル名 区切文字
        /// </summary>
        public String LogFileName_Delim { get; set; }
        /// <summary>
        /// ログファイル名 拡張子
        /// </summary>
        public String LogFileName_Extension { get; set; }

        /// <summary>
        /// ログファイル行書式
        /// </summary>
        public String LogLineForm { get; set; }

        /// <summary>
        /// ログファイル世代数
        /// </summary>
        public int LogFileCount { get; set; }

        /// <summary>
        /// ログファイル保管ディレクトリパス
        /// </summary>
        public String LogFileDirPath { get; set; }

        /// <summary>
        /// <para>ログファイル出力の有無</para>
        /// <para>ログファイル保管ディレクトリパスが指定され、かつそのディレクトリにアクセス出来ればTrue</para></summary>
        public bool Valid { get; set; }


        #endregion

        #region "コンストラクタ/デストラクタ"

        public ErrorLogForm() {
            this.LogFileName_Prefix = Constants.ERROR_LOGFILENAME_PREFIX;
            this.LogFileName_DateTime = Constants.ERROR_LOGFILENAME_DATETIME;
            this.LogFileName_Delim = Constants.ERROR_LOGFILENAME_DELIM;
            this.LogFileName_Extension = Constants.ERROR_LOGFILENAME_EXTENSION;

            this.LogLineForm = Constants.ERROR_LOGLINEFORM;

            // Parsed from a string constant. Main replaces it with the lognumber argument when
            // that argument is a non-negative integer.
            this.LogFileCount = Int32.Parse(Constants.DEFAULT_ERROR_LOGFILECOUNT);

            this.LogFileDirPath = "";

            // Main keeps this false until the first failed file or folder put, so a run with no
            // failures writes no error list.
            this.Valid = false;
        }

        #endregion
    }
}
