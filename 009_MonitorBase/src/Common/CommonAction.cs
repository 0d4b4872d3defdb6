/*
 * Shared helpers for the installer. File and folder existence checks and file copies log their
 * work and return a bool instead of throwing. Other helpers name numbered temporary monitor files,
 * rewrite counter paths, and run commands through cmd or BomComExec.exe with both output streams
 * captured into the log. FnRunCommandLogReadText and FnEnumPerfInstance both go through
 * FnRunProcessLogReadText, which appends each non-empty stdout line to the caller's list.
 * FnEnumPerfInstance builds its connection switches with FnGetComExecComputerParam and masks the
 * password only in the logged text. TempPathCls supplies a random path under the system temp
 * folder and tries to remove whatever sits there when it is finalized.
 */
using System;
using System.Collections.Generic;

using System.IO;
using Logger;
using MonitorBase;
using System.Diagnostics;

namespace Common
{
    static class CommonAction
    {
        /// <summary>
        /// ファイルが存在するかチェック
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static bool FnFileCheck(string FilePath)
        {
            // File.Exists returns false rather than throwing for a null, empty or malformed path,
            // and also returns false when the path names a directory.
            Logger.Logger.Instance.Trace(FilePath + "ファイルの存在チェック。");
            bool flag = true;
            if (!File.Exists(FilePath))
            {
                flag = false;
                Logger.Logger.Instance.Trace(FilePath + "ファイルが確認出来ませんでした。");
            }
            return flag;
        }
        /// <summary>
        /// フォルダが存在するかチェック
        /// </summary>
        /// <param name="DirPath"></param>
        /// <returns></returns>
        public static bool FnFolderCheck(string DirPath)
        {
            // Directory.Exists returns false for a path that is a file, so FnFileCheck and
            // FnFolderCheck never both return true for the same path.
            Logger.Logger.Instance.Trace(DirPath + "ディレクトリの存在チェック。");
            bool flag = true;
            if (!Directory.Exists(DirPath))
            {
                flag = false;
                Logger.Logger.Instance.Trace(DirPath + "ディレクトリが確認出来ませんでした。");
            }
            return flag;
        }

        /// <summary>
        /// ファイルコピー
        /// </summary>
        /// <param name="SourcePath"></param>
        /// <param name="DestPath"></param>
        /// <param name="OverWrite"></param>
        /// <returns></returns>
        public static bool FnFileCopy(string SourcePath, string DestPath, bool OverWrite)
        {
            Logger.Logger.Instance.Trace(SourcePath + "から" + DestPath + " へのファイルコピーを開始します。");
            bool flag = true;
            // Any failure, such as a missing source or an existing destination when OverWrite is
            // false, is logged and reported as false, and the caller decides whether to go on.
            try
            {
                File.Copy(SourcePath, DestPath, OverWrite);
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.Exception("ファイルコピーに失敗しました。[" + e + "]");
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 一時的な監視設定ファイルパスをString.Format("0000.xml") で作成
        /// </summary>
        /// <param name="tempPath"></param>
        /// <param name="monCount"></param>
        /// <returns></returns>
        public static string FnMakeTempMonFilePath(string tempPath, int monCount)
        {
            // PadLeft only widens, so 7 gives "0007.xml" while 12345 stays "12345.xml"; the number
            // is not range-checked.
            return Path.Combine(tempPath, monCount.ToString().PadLeft(4, '0') + ".xml");
        }

        /// <summary>
        /// カウンターパスのインスタンス文字列を指定されたインスタンスに置き換え
        /// </summary>
        /// <param name="CounterPath"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static string FnMakeCounterPath(string CounterPath, string instance)
        {
            // The bracketed instance before the last backslash is replaced. For example, with
            // instance "D:", "\\LogicalDisk(C:)\\% Free Space" becomes "\\LogicalDisk(D:)\\% Free Space".
            string targetStr = @"\(.*\)\\";
            string replacementStr = @"(" + instance + @")\";
            // A path with no bracketed part followed by a backslash comes back unchanged.
            return System.Text.RegularExpressions.Regex.Replace(CounterPath, targetStr, replacementStr);
        }

        //Process UsingのDisposeを行うと子プロセスが起動したままDisposeまで戻らず処理が停止する
        /// <summary>
        /// 指定された引数のコマンドを実行しログを出力
        /// </summary>
        /// <param name="command">
        /// 実行するコマンド
        /// </param>
        /// <returns>指定したコマンドのリターンコード</returns>
        public static int FnCommandLog(string command)
        {
            // Redirecting the streams requires UseShellExecute to be false, and running through
            // cmd /c lets the command use shell syntax such as pipes and redirection.
            ProcessStartInfo pStartInfo = new ProcessStartInfo()
            {
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                FileName = "cmd",
            };

            // /c オプションを付加（実行後にコマンドプロンプトを終了）
            pStartInfo.Arguments = "/c " + command;
            Logger.Logger.Instance.Trace("■[" + command + "]を実行します。");

            // Both pipes are read while the process runs (stderr in the background), so a child
            // that writes more than a pipe holds is not blocked.
            Process p = Process.Start(pStartInfo);
            var stdErrRead = p.StandardError.ReadToEndAsync();
            string stdOutresults = p.StandardOutput.ReadToEnd();
            // Result blocks until the background stderr read has reached end of stream.
            string stdErrresults = stdErrRead.Result;
            p.WaitForExit();
            int ret = p.ExitCode;
            if (!string.IsNullOrWhiteSpace(stdOutresults))
                Logger.Logger.Instance.Trace("[StdOut]\n" + stdOutresults);
            // Unlike FnRunProcessLogReadText, this method logs any stderr text at error level;
            // only the exit code is returned, and the output text is not kept.
            if (!string.IsNullOrWhiteSpace(stdErrresults))
                Logger.Logger.Instance.Error("[StdErr]\n" + stdErrresults);

            Logger.Logger.Instance.Trace("戻り値[" + ret + "]で終了しました。");
            Logger.Logger.Instance.Debug("■[" + command + "]を実行しました。");

            // Close frees the process handle after ExitCode has been read; ExitCode can no longer
            // be read once Close has run.
            p.Close();
            return ret;
        }

        /// <summary>
        /// 指定された引数のコマンドを実行する やりかた微妙に違うが良いやり方
        /// </summary>
        /// <param name="command"></param>
        /// <param name="readText">標準出力が格納される</param>
        /// <returns></returns>
        public static int FnRunCommandLogReadText(string command,ref List<string> readText)
        {
            // With /s, cmd strips only the outermost pair of quotes added here, so the command may
            // carry its own quoted paths; the command as given is what gets logged.
            return FnRunProcessLogReadText("cmd", "/s /c \"" + command + "\"", command, ref readText);
        }

        /// <summary>
        /// 指定された実行ファイルを引数付きで実行し、標準出力を格納する
        /// </summary>
        /// <param name="fileName">実行ファイル</param>
        /// <param name="arguments">引数</param>
        /// <param name="logText">ログに出力するコマンド文字列</param>
        /// <param name="readText">標準出力が格納される</param>
        /// <returns></returns>
        private static int FnRunProcessLogReadText(string fileName, string arguments, string logText, ref List<string> readText)
        {
            // logText is logged in place of the real arguments, which lets a caller hide values
            // that the arguments carry.
            var processInfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                FileName = fileName,
                Arguments = arguments,
            };

            Logger.Logger.Instance.Trace("■[" + logText + "]を実行します。");
            var process = Process.Start(processInfo);
            // Both pipes are read while the process runs, so large output does not block the child.
            var stdErrRead = process.StandardError.ReadToEndAsync();
            string stdOutresults = process.StandardOutput.ReadToEnd();
            string stdErrresults = stdErrRead.Result;
            process.WaitForExit();
            int ret = process.ExitCode;
            // Splitting on both '\r' and '\n' leaves empty pieces between CRLF pairs and for blank
            // lines, and the loop below drops them; for example, "a\r\n\r\nb" adds "a" and "b".
            string[] lines = stdOutresults.Split(Environment.NewLine.ToCharArray());

            foreach(var text in lines)
            {
                if (!String.IsNullOrEmpty(text))
                {
                    // Lines are appended, and whatever readText already holds is kept.
                    readText.Add(text);
                }
            }

            if (!string.IsNullOrWhiteSpace(stdOutresults))
                Logger.Logger.Instance.Trace("[StdOut]\n" + stdOutresults);
            if (!string.IsNullOrWhiteSpace(stdErrresults))
                Logger.Logger.Instance.Trace("[StdErr]\n" + stdErrresults);

            Logger.Logger.Instance.Trace("戻り値[" + ret + "]で終了しました。");
            Logger.Logger.Instance.Debug("■[" + logText + "]を実行しました。");
            return ret;
        }
        /// <summary>
        /// Appends each line of the file to lines and returns true only when the whole file was
        /// read. A missing file returns false with lines untouched. A read error returns false but
        /// keeps any lines added before it.
        /// </summary>
        public static bool FnFileReadLines(string filePath,ref List<string> lines)
        {
            bool flag = false;
            if (FnFileCheck(filePath))
            {
                Logger.Logger.Instance.Debug("読み込みファイルパス"+ filePath);
                try
                {
                    // StreamReader with no encoding argument detects a byte-order mark and
                    // otherwise reads the file as UTF-8.
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        int i = 0;
                        while (!sr.EndOfStream)
                        {
                            //　1行ずつ読み込み
                            lines.Add(sr.ReadLine());
                            Logger.Logger.Instance.Debug($"Line_{i}" + " : " + lines[i]);
                            ++i;
                        }
                        flag = true;
                    }
                }

                catch (Exception e)
                {
                    Logger.Logger.Instance.Exception(filePath + " ファイルのオープンに失敗しました[" + e + "]");
                }

          
                    
            }
            else
            {
                Logger.Logger.Instance.Trace(filePath + " ファイルが見つかりません。");
            }
            return flag;
        }

        /// <summary>
        /// FnRunCommandLogReaderでEnumInstance列挙結果を入れて返す
        /// </summary>
        /// <param name="bomBinPath"></param>
        /// <param name="Command"></param>
        /// <param name="objInstanceXml"></param>
        /// <param name="Instances"></param>
        /// <returns></returns>
        public static int FnEnumPerfInstance(string bomBinPath,string Command,ref CInstanceXML objInstanceXml,ref List<string> Instances)
        {
            int ret;
            // The executable is taken from the given bin folder. Its stdout lines are added to
            // Instances even when the exit code is non-zero.
            string bomComExec = Path.Combine(bomBinPath, "BomComExec.exe");
            string Param = Command + " " + FnGetComExecComputerParam(ref objInstanceXml);
            // The logged form quotes the executable path; the real call passes that path as
            // FileName, where no quoting is needed.
            string logParam = "\"" + bomComExec + "\" " + Param;
            if (!string.IsNullOrWhiteSpace(objInstanceXml.Password))
            {
                // For example, with password p1, " -pw:p1" becomes " -pw:****" in the log line
                // only, while Param still carries the real value.
                logParam = logParam.Replace(" -pw:" + objInstanceXml.Password, " -pw:****");
            }

            ret = FnRunProcessLogReadText(bomComExec, Param, logParam, ref Instances);

            if (ret != 0)
            {
                Logger.Logger.Instance.Warn("列挙に失敗しました");
            }
            return ret;
        }
        /// <summary>
        /// Each connection field that is null, empty or whitespace is left out. For example, Host h
        /// and User u give " -host:h -user:u " with a leading and a trailing space. With all four
        /// fields empty the result is a single space.
        /// </summary>
        public static string FnGetComExecComputerParam(ref CInstanceXML objInstanceXml)
        {
            string extParam = "";
            if (!string.IsNullOrWhiteSpace(objInstanceXml.Host))
            {
                extParam += " -host:" + objInstanceXml.Host;
            }
            if (!string.IsNullOrWhiteSpace(objInstanceXml.User))
            {
                extParam += " -user:" + objInstanceXml.User;
            }
            if (!string.IsNullOrWhiteSpace(objInstanceXml.Password))
            {
                extParam += " -pw:" + objInstanceXml.Password;
            }
            if (!string.IsNullOrWhiteSpace(objInstanceXml.Domain))
            {
                extParam += " -domain:" + objInstanceXml.Domain;
            }
            return extParam + " ";
        }
    }
    class TempPathCls
    {
        public string TempPath
        {
            get { return tempPath; }
        }
        /// <summary>
        /// Only a path is made here; nothing is created on disk until a caller uses it.
        /// </summary>
        private readonly string tempPath = "";
        public TempPathCls()
        {
            tempPath = System.IO.Path.GetTempPath();
            // GetRandomFileName returns a random name without creating anything, unlike
            // GetTempFileName.
            tempPath = System.IO.Path.Combine(tempPath, System.IO.Path.GetRandomFileName());
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so the time of cleanup is not
        /// fixed. A file at the path is deleted; otherwise a directory there is deleted with all
        /// its contents.
        /// </summary>
        ~TempPathCls()
        {
            // A file still in use is left behind: an exception escaping a finalizer ends the process.
            try
            {
                if (CommonAction.FnFileCheck(tempPath))
                {
                    File.Delete(tempPath);
                }
                else if (CommonAction.FnFolderCheck(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
