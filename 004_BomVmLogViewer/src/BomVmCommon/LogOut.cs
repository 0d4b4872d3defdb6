/*
 * Writes timestamped lines, each tagged with the calling source file and line, to a Shift-JIS log
 * file that is created or overwritten when the object is built. Dispose closes the file and keeps
 * it, while SuccesQuit closes it and deletes it. A log therefore survives only when SuccesQuit is
 * not reached.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace BomVmCommon
{
    /// <summary>
    /// ログファイルの作成を行います
    /// </summary>
    public class LogOut : IDisposable
    {
        string filePath = null;
        StreamWriter writer = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filepath">ログファイルのパス</param>
        public LogOut(string filepath)
        {
            try
            {
                filePath = filepath;
                // A failure to open the file is swallowed and leaves writer null, after which
                // every Format call returns true.
                writer = new StreamWriter(filePath, false, Encoding.GetEncoding("shift-jis"));
            }
            catch
            {

            }
        }

        /// <summary>
        /// メモリ上に展開されたオブジェクトを破棄します
        /// </summary>
        public void Dispose()
        {
            if (writer != null)
            {
                writer.Flush();
                writer.Close();
                writer = null;
            }
        }

        /// <summary>
        /// 指定された書き込みを行います
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="args">引数リスト</param>
        /// <returns>成功:false, 失敗:true</returns>
        public bool Format(string format, params object[] args)
        {
            bool ret = false;
            try
            {
                DateTime dt = DateTime.Now;
                // Frame 1 is the method that called Format, so each line records where logging was
                // requested, not this method.
                StackFrame callStack = new StackFrame(1, true);
                string filename = callStack.GetFileName();
                int line = callStack.GetFileLineNumber();
                writer.WriteLine(String.Format("[{0}] {1} [{2}:{3}]", dt.ToString(), String.Format(format, args), filename, line));
            }
            catch
            {
                // The result is inverted: true means the line was not written, as with a bad
                // format string or a missing writer.
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 正常終了を通知して、ログファイルを削除します
        /// </summary>
        public void SuccesQuit()
        {
            if (writer != null)
            {
                writer.Flush();
                writer.Close();
                writer = null;
            }
            File.Delete(filePath);
        }
    }
}
