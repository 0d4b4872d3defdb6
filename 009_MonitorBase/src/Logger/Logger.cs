/*
 * Writes leveled log lines to the console and, once a file path is set, appends them to that file
 * in Shift-JIS. A single Logger is created lazily through Instance, and Init sets the static level
 * and file; until Init runs, the level is Warn and output goes only to the console. Each level
 * method checks the level, may add a tag, and passes its caller's stack frame to Output, which
 * formats the line and writes it under locks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Logger
{
    static class Extensions
    {
        /// <summary>
        /// Maps an exact, case-sensitive level name such as "Warn" to its Level; any other string,
        /// null included, throws NotImplementedException.
        /// </summary>
        public static Logger.Level Parse(this string lvs)
        {
            var lv = Logger.Level.None;
            if (Logger.Level.Error.ToString().Equals(lvs))
            {
                lv = Logger.Level.Error;
            }
            else if (Logger.Level.Warn.ToString().Equals(lvs))
            {
                lv = Logger.Level.Warn;
            }
            else if (Logger.Level.Trace.ToString().Equals(lvs))
            {
                lv = Logger.Level.Trace;
            }
            else if (Logger.Level.Info.ToString().Equals(lvs))
            {
                lv = Logger.Level.Info;
            }
            else if (Logger.Level.Debug.ToString().Equals(lvs))
            {
                lv = Logger.Level.Debug;
            }
            else if (Logger.Level.None.ToString().Equals(lvs))
            {
                lv = Logger.Level.None;
            }
            else
            {
                throw new NotImplementedException(lvs);
            }

            return lv;
        }
    }

    public class Logger
    {
        /// <summary>
        /// The numbers run from Debug, the most verbose, to None, which silences everything, but
        /// the level methods test explicit case lists rather than comparing these values.
        /// </summary>
        public enum Level
        {
            Debug = -1,
            Trace = 0,
            Info = 1,
            Warn = 2,
            Error = 3,
            None = 4,
        }

        private static string file;

        /// <summary>
        /// Static and shared by every caller; the constructor sets it to Warn and Init overwrites
        /// it.
        /// </summary>
        public static Level lv { get; private set; }

        /// <summary>
        /// Guards both the one-time creation of the instance and each console write.
        /// </summary>
        private static object syncRoot = new object();
        /// <summary>
        /// Only the writer side is taken, so file appends from different threads run one at a time.
        /// </summary>
        private static ReaderWriterLock rwl = new ReaderWriterLock();

        private static Logger instance;
        private Logger()
        {
            lv = Level.Warn;
        }

        public static Logger Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once the instance exists, and the
                // inner one stops two racing threads from both constructing it.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new Logger();
                        }
                    }
                }

                return instance;
            }
        }

        public void Init(string logLv, string logFile)
        {
            // Parse throws before file is assigned, so a bad level name leaves both settings
            // unchanged.
            lv = logLv.Parse();
            file = logFile;
        }

        /// <summary>
        /// Logs at every level except None, the same gate as Error; the [Exception] tag is added
        /// only at Debug.
        /// </summary>
        public void Exception(string msg = "")
        {
            switch (lv)
            {
                case Level.None:
                    return;
                default:
                    break;
            }

            string outputLog = string.Empty;
            if (lv == Level.Debug)
            {
                outputLog = "[Exception]:" + msg;
            }
            else
            {
                outputLog = msg;
            }

            // StackFrame(1) is the frame of whoever called this method, so Output reports the
            // caller's class and method, not the logger's.
            Output(new StackFrame(1), outputLog);
        }

        public void Error(string msg = "")
        {
            switch (lv)
            {
                case Level.None:
                    return;
                default:
                    break;
            }

            string outputLog = string.Empty;
            if (lv == Level.Debug)
            {
                outputLog = "[Error]:" + msg;
            }
            else
            {
                outputLog = msg;
            }

            Output(new StackFrame(1), outputLog);
        }

        /// <summary>
        /// Logs when the level is Warn, Info, Trace or Debug and is skipped at Error or None.
        /// </summary>
        public void Warn(string msg = "")
        {
            switch (lv)
            {
                case Level.Warn:
                case Level.Info:
                case Level.Trace:
                case Level.Debug:
                    break;
                default:
                    return;
            }

            string outputLog = string.Empty;
            if (lv == Level.Debug)
            {
                outputLog = "[Warn]:" + msg;
            }
            else
            {
                outputLog = msg;
            }

            Output(new StackFrame(1), outputLog);
        }

        public void Info(string msg = "")
        {
            switch (lv)
            {
                case Level.Info:
                case Level.Trace:
                case Level.Debug:
                    break;
                default:
                    return;
            }

            string outputLog = string.Empty;
            if (lv == Level.Debug)
            {
                outputLog = "[Info]:" + msg;
            }
            else
            {
                outputLog = msg;
            }

            Output(new StackFrame(1), outputLog);
        }

        /// <summary>
        /// Logs at Trace or Debug and always adds the tag, unlike the methods above.
        /// </summary>
        public void Trace(string msg = "")
        {
            switch (lv)
            {
                case Level.Trace:
                case Level.Debug:
                    break;
                default:
                    return;
            }

            Output(new StackFrame(1), "[Trace]:" + msg);
        }

        public void Debug(string msg = "")
        {
            if (lv != Level.Debug)
            {
                return;
            }

            Output(new StackFrame(1), "[Debug]:" + msg);
        }


        /// <summary>
        /// Builds the line from thread id, local time to the millisecond and message; at Debug or
        /// Trace the caller's class and method names are inserted, so thread 5 in Foo.Bar logging x
        /// gives "[5] &lt;time&gt; Foo Bar x" instead of "[5] &lt;time&gt; x".
        /// </summary>
        public void Output(StackFrame sf, string msg = "")
        {
            int thId = Thread.CurrentThread.ManagedThreadId;
            string moduleName = sf.GetMethod().Module.Name;
            string className = sf.GetMethod().DeclaringType.Name;
            string methodName = sf.GetMethod().Name;
            string now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            string outputStrConsole = string.Format("[{0}] {1} {2}", thId, now, msg);

            string outputStr = string.Format("[{0}] {1} {2} {3} {4}", thId, now, className, methodName, msg);

            string log = string.Empty;
            if (lv == Level.Debug || lv == Level.Trace)
            {
                log = outputStr;
            }
            else
            {
                log = outputStrConsole;
            }


            // Console writes are serialized on syncRoot, the same lock used when creating the
            // instance.
            lock (syncRoot)
            {
                //コンソール表示
                Console.WriteLine(log);
            }

            // A null or empty path means console output only.
            if (!string.IsNullOrEmpty(file))
            {
                // Each line opens the file in append mode, creating it if absent, writes one
                // Shift-JIS line and closes it; the finally block frees the writer lock even if
                // opening or writing throws.
                rwl.AcquireWriterLock(Timeout.Infinite);
                try
                {
                    // ファイルストリーム作る
                    using (var fs = File.Open(file, FileMode.Append))
                    {
                        // ストリームライター作る
                        using (var writer = new StreamWriter(fs, Encoding.GetEncoding("shift-jis")))
                        {
                            // ファイル書き出し
                            writer.WriteLine(log);
                        }
                    }
                }
                finally
                {
                    // ロックを解放
                    rwl.ReleaseWriterLock();
                }
            }
        }
    }
}
