/*
 * Runs PowerShell text through the ConfigBase Exec contract and stores the combined output in
 * Data. Exec loads the files named by the "script" parameter into one prefix. It then runs each
 * "check" entry with that prefix and returns false unless the output is 1 or true; check results
 * are cached in CheckResultList by the check text. Each "command" entry is then run with the same
 * prefix, and the outputs are joined. ExeCommand builds a PowerShell for each call and reuses
 * PSRunspace when one is set, while Run executes it asynchronously with a timeout and turns a
 * timeout or any error-stream output into a RuntimeException.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Text;
using System.Xml.Serialization;
using TorvaTra.RALTALIX.Properties;
using TorvaTra.RALTALIX.Util;

namespace TorvaTra.RALTALIX.Config
{
    /// <summary>
	/// コマンドを実行して結果を出力するクラス
	/// </summary>
	public class PowerShellCommandConfigEx : ConfigBase
    {
        /// <summary>
        /// 実行に使用する Runspace
        /// </summary>
        internal Runspace PSRunspace { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="timeout"></param>
        public PowerShellCommandConfigEx(Logger logger, Int32 timeout)
            : base(logger, timeout)
        {
        }

        /// <summary>
        /// 指定したコマンドを実行して結果を出力します。
        /// </summary>
        /// <param name="data">チェック、スクリプト、実行する PowerShell のコマンドを保持するオブジェクト。</param>
        /// <returns>コマンドの実行に成功したら true，それ以外は false 。</returns>
        public override bool Exec(ExecData data)
        {
            // A null argument throws rather than returning false, so the caller sees it as an
            // exception.
            if (data == null)
            {
                throw new ArgumentException("引数がNULLです。");
            }

            // パラメータ取得
            String[] check = data.GetParams("check");// チェックメソッド
            String[] script = data.GetParams("script");// スクリプトファイルPath
            String[] command = data.GetParams("command");// 実行したいコマンド

            // スクリプト読込
            String scriptText = String.Empty;
            try
            {
                // The script text is prepended to every check and command, so definitions in the
                // files are visible to each one.
                scriptText = ReadScript(script);
            }
            catch
            {
                throw;
            }

            // Commands are required; a missing or empty list is an argument error, raised only
            // after the script files have been read.
            if (null == command)
            {
                throw new ArgumentException("引数がNULLです。");
            }
            if (command.Length < 1)
            {
                throw new ArgumentException("引数が足りません。");
            }

            // コマンド結果:判定
            foreach (String param in check)
            {
                var checkResult = "false";
                var checkScript = scriptText + param;

                // 取得済かを評価
                if (CheckResultList.ContainsKey(param))
                {
                    // The cache key is the check text alone, not the prefixed script, so a check
                    // already evaluated returns its first result without running again.
                    checkResult = CheckResultList[param];
                }
                else
                {
                    // 初回はコマンド実行
                    var result = ExeCommand(checkScript, Timeout);
                    // If no result comes back, the check is recorded as "false", and that value is
                    // cached too.
                    if (result != null)
                    {
                        checkResult = result.Item1.TrimCRLF();
                    }

                    CheckResultList.Add(param, checkResult);
                }

                // 判定
                if (checkResult != "1" && checkResult.ToLower(new CultureInfo("en-US")) != "true")
                {
                    // A check passes only on "1" or on "true" in any letter case, compared under
                    // the en-US culture; for example "TRUE" passes, while "yes" or "0" ends Exec
                    // with false before any command runs.
                    return false;
                }
            }

            // コマンド実行
            var retString = String.Empty;
            foreach (String commandText in command)
            {
                // Every command runs in its own PowerShell call with the script prefix added
                // again.
                var commandString = scriptText + commandText;
                var ret = ExeCommand(commandString, Timeout);
                if (ret == null)
                {
                    // A null result stops Exec with false and leaves Data unchanged.
                    return false;
                }
                // Outputs are appended with no separator, after NUL characters are removed and
                // TrimCRLF is applied to each one.
                retString += ret.Item1.Replace('\0'.ToString(), String.Empty).TrimCRLF();
            }

            // Data is written only on this path, after every command has run.
            Data = retString;
            return true;
        }

        /// <summary>
        /// スクリプトファイル読込
        /// </summary>
        /// <param name="scripts">スクリプトファイルPath</param>
        /// <returns></returns>
        private static String ReadScript(String[] scripts)
        {
            String retString = String.Empty;
            foreach (String script in scripts)
            {
                // Each file is read as UTF-8 and followed by a newline, so two files, or the last
                // file and the appended command, never run together on one line.
                retString += CommonUtil.ReadTextFile(
                    script, Encoding.UTF8) + "\n";
            }
            return retString;
        }

        /// <summary>
        /// コマンドを実行
        /// </summary>
        /// <param name="command"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        private Tuple<String, String> ExeCommand(String command, Int32 timeout)
        {
            using (PowerShell ps = PowerShell.Create())
            {
                // StepPostProcessDataからRunspaceを使用する事ある
                if (null != PSRunspace)
                {
                    // With a shared runspace, variables and functions left by one call stay
                    // visible to the next check or command.
                    ps.Runspace = PSRunspace;
                }
                ps.AddScript(command);
                return Run(ps, timeout);
            }
        }

        /// <summary>
        /// スクリプトを実行する
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="timeout"></param>
        private static Tuple<String, String> Run(PowerShell ps, Int32 timeout)
        {
            // 標準エラー出力用
            var stderr = new StringBuilder();
            // Error records are drained from the stream as they arrive and kept as text; any text
            // here makes Run throw after the call ends, so non-terminating errors also fail the
            // command.
            ps.Streams.Error.DataAdded += (sender, e) =>
            {
                // RecordAdded イベントの流用。
                var ss = sender as PSDataCollection<ErrorRecord>;
                if (ss != null)
                {
                    Collection<ErrorRecord> collection = ss.ReadAll();
                    foreach (ErrorRecord record in collection)
                    {
                        if (record != null)
                        {
                            stderr.AppendLine(record.ToString());
                        }
                    }
                }
            };

            // 出力結果
            using (var stdout = new PSDataCollection<PSObject>())
            {
                var stdoutString = new StringBuilder();
                stdout.DataAdded += (sender, e) =>
                {
                    // RecordAdded イベントの流用。
                    var ss = sender as PSDataCollection<PSObject>;
                    if (ss != null)
                    {
                        // ReadAll empties the collection, so each record is appended once and the
                        // collection does not keep growing.
                        Collection<PSObject> collection = ss.ReadAll();
                        foreach (PSObject record in collection)
                        {
                            if (record != null)
                            {
                                stdoutString.AppendLine(record.ToString());
                            }
                        }
                    }
                };

                // 処理待ち
                var limit = TimeSpan.FromSeconds(timeout);

                // 実行開始
                var invocation = ps.BeginInvoke<PSObject, PSObject>(null, stdout);

                // 処理終了を待つ
                try
                {
                    // WaitOne blocks for at most timeout seconds; with a timeout of 0 it returns
                    // at once, and an unfinished call is then stopped and reported as a timeout.
                    invocation.AsyncWaitHandle.WaitOne(limit);

                    // タイムアウト判定
                    if (!invocation.IsCompleted)
                    {
                        ps.Stop();
                        throw new RuntimeException(
                            String.Format(Resources.Msg_Err_ExcecuteTimeout, timeout));
                    }
                }
                finally
                {
                    // This runs on both the normal and the timeout path; a call that was not
                    // stopped is ended, and its wait handle is closed.
                    if (ps.InvocationStateInfo.State != PSInvocationState.Stopped)
                    {
                        // EndInvoke waits for the call and rethrows a terminating error raised by
                        // the script.
                        ps.EndInvoke(invocation);
                    }
                    invocation.AsyncWaitHandle.Close();
                }
                if (!String.IsNullOrEmpty(stderr.ToString()))
                {
                    throw new RuntimeException(stderr.ToString());
                }

                // 結果出力
                return new Tuple<string, string>(stdoutString.ToString(), stderr.ToString());
            }
        }
    }
}
