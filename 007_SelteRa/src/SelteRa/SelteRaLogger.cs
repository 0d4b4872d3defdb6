/*
 * Writes timestamped lines to a Shift-JIS log file whose folder, name parts, line format and
 * retention count come from an IBomLogForm. The constructor copies the form's Valid flag and opens
 * the file through SetLogFile. SetLogFile builds the path in CreateLogFile and then prunes old
 * files with DeleteOldLogFiles. WriteLog and WriteErrorList do nothing while Valid is false,
 * reopen the file if the writer has been released, and flush after every line.
 */
using System;
using System.Diagnostics; // for System.Diagnostics.StackTrace
using System.IO;
using System.Linq;
using System.Text;
/// <summary>
/// 23.12.ADD
/// </summary>
namespace SelteRa
{
    /// <summary>
    ///  ログ出力サービスファシリティ
    /// </summary>
    public class SelteRaLogger : IDisposable
    {
        /// <summary>
        /// ログ出力が有効な時はtrue
        /// </summary>
        public bool Valid { get; set; }//240311

        private StreamWriter _writer;     //出力ストリーム
        private IBomLogForm _logForm;

        /// <summary>
        /// ファイルパスを取得
        /// </summary>
        public string FilePath { get; set; }


        public SelteRaLogger(IBomLogForm form)
        {
            _logForm = form;
            // Valid gates all file work; when it is false at construction, no file is created or
            // opened.
            Valid = _logForm.Valid;//240311
            SetLogFile();
        }

        public void Dispose()
        {
            if (_writer != null)
            {
                _writer.Flush();
                _writer.Close();
                // Clearing the writer means a later WriteLog goes through SetLogFile again and
                // opens a new file rather than using a closed stream.
                _writer = null;
            }
        }
        /// <summary>
        /// ログの出力
        /// </summary>
        /// <param name="message">出力メッセージ</param>
        /// <param name="args">出力に使用する引数</param>
        public void WriteLog(string message, params object[] args)
        {
            try
            {
                if (!Valid) return;  //240313
                if (_writer == null) SetLogFile();

                // Args are applied only when given, so a message containing braces with no args is
                // written as is.
                string str = (args == null || args.Count() == 0) ? message : string.Format(message, args);

                //エラー発生場所取得
                var st = new StackFrame(1, true);
                st.GetFileName();

                // LogLineForm receives the timestamp as {0} and the message as {1}.
                _writer.WriteLine(string.Format(_logForm.LogLineForm, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), str));
                _writer.Flush();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 異常時の例外情報をログ出力
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public void WriteErrorList(string name, string message, params object[] args)
        {
            try
            {
                if (!Valid) return;  //240313
                if (_writer == null) SetLogFile();

                string str = (args == null || args.Count() == 0) ? message : string.Format(message, args);

                //エラー発生場所取得
                var st = new StackFrame(1, true);
                st.GetFileName();

                // Here the same LogLineForm gets the caller's name in place of the timestamp.
                _writer.WriteLine(string.Format(_logForm.LogLineForm, name, str));
                _writer.Flush();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// パスとログファイル名を取得
        /// </summary>
        /// <exception cref="SystemException"></exception>
        private void SetLogFile()
        {
            if (!Valid) return;  //240313

            string path = _logForm.LogFileDirPath;
            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    CreateLogFile(path);
                    _writer = new StreamWriter(this.FilePath, false, Encoding.GetEncoding("shift-jis"));
                }
            }
            catch
            {
                // Marking the logger invalid before rethrowing turns later write calls into no-ops
                // instead of repeated failures.
                Valid = false;    //240313
                throw;
            }
            // Pruning runs after the new file exists, so the current file counts toward the
            // retained number.
            if (!string.IsNullOrEmpty(path)) DeleteOldLogFiles(path);
        }

        /// <summary>
        /// ログファイルを作成
        /// </summary>
        /// <param name="path">ログファイルパス</param>
        private void CreateLogFile(string path)
        {
            try
            {
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                //ファイルパス取得
                this.FilePath = path;
                // With directory C:\log, prefix app, delimiter _ and extension log, the path
                // becomes C:\log\app_ followed by the current time in the configured format and
                // .log.
                this.FilePath = this.FilePath + (!path.EndsWith(@"\") ? @"\" : "");
                this.FilePath = this.FilePath + _logForm.LogFileName_Prefix + _logForm.LogFileName_Delim + DateTime.Now.ToString(_logForm.LogFileName_DateTime) + "." + _logForm.LogFileName_Extension;
                //ファイル作成
                using (var fs = File.Create(this.FilePath))
                {
                    if (fs != null) fs.Close();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 古いログファイルを削除
        /// </summary>
        private void DeleteOldLogFiles(string path)
        {
            try
            {
                var di = new DirectoryInfo(path);
                FileInfo[] files = di.GetFiles(_logForm.LogFileName_Prefix + _logForm.LogFileName_Delim + "*" + "." + _logForm.LogFileName_Extension, SearchOption.TopDirectoryOnly);
                // Fewer files than LogFileCount means nothing to delete; with LogFileCount 5 and 7
                // matching files, sorting newest first and skipping 5 leaves the 2 oldest to
                // delete.
                if (files.Length < _logForm.LogFileCount) return;

                //新しい LastWriteTime をもつログファイルを設定値の数だけ残す
                files = files.OrderByDescending(o => o.LastWriteTime).Skip(_logForm.LogFileCount).ToArray();
                foreach (FileInfo f in files)
                {
                    f.Delete();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
