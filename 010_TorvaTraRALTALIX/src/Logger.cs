using System;
using System.IO;
using System.Linq;
using System.Text;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// For the logging of messages in a file.
    /// </summary>
    public class Logger : Output, IDisposable
    {
        /// <summary>
        /// Writer
        /// </summary>
        private StreamWriter writer;
        /// <summary>
        /// Standard Output before change
        /// </summary>
        private TextWriter defaultOut;

        /// <summary>
        /// Full path of log file
        /// </summary>
        private string fullpath;
        /// <summary>
        /// Whether to append the log file
        /// </summary>
        private bool append;
        /// <summary>
        /// Encoding of logfile
        /// </summary>
        private Encoding encoding;
        /// <summary>
        /// Log enabled
        /// </summary>
        private bool enabled;



        /// <summary>
        /// Get the enabled flag
        /// </summary>
        public bool Enabled
        {
            // While true, Console.Out points at the log file, so every Message and Error line goes
            // to the file instead of the console.
            get
            {
                return enabled;
            }
            set
            {
                // Setting the current value again does nothing, so the writer is not reopened and
                // Console.Out is not reassigned.
                if (enabled == value)
                {
                    return;
                }
                enabled = value;
                if (enabled)
                {
                    // The writer is created lazily and kept after logging is disabled, so enabling
                    // again reuses the same open file.
                    SetStreamWriter();
                    Console.SetOut(writer);
                }
                else
                {
                    // Restores the Console.Out captured in the constructor.
                    Console.SetOut(defaultOut);
                }
            }
        }




        /// <summary>
        /// Constructor of logger class
        /// </summary>
        /// <param name="filePath">Path of log file</param>
        public Logger(string filePath) : this(filePath, false)
        {
        }
        /// <summary>
        /// Constructor of logger class
        /// </summary>
        /// <param name="filePath">Path of log file</param>
        /// <param name="append">Whether append log file or not</param>
        public Logger(string filePath, bool append) : this(filePath, append, new UTF8Encoding(false))
        {
        }

        /// <summary>
        /// Constructor of logger class
        /// </summary>
        /// <param name="filePath">Path of log file</param>
        /// <param name="append">Whether append log file or not</param>
        /// <param name="encoding">Encoding of log file</param>
        public Logger(string filePath, bool append, Encoding encoding)
        {
            // Resolved once against the current directory, so later changes of the working
            // directory do not move the log.
            this.fullpath = System.IO.Path.GetFullPath(filePath);
            this.append = append;
            this.encoding = encoding;
            this.enabled = false;
            // Captured here so that disabling and disposing can return the console to what it was
            // when the logger was built.
            defaultOut = Console.Out;
        }



        /// <summary>
        /// Unmanaged resource release process.
        /// </summary>
        /// <param name="disposing">Whether or not you are disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (this.writer!=null){
                    if (disposing)
                    {
                        this.writer.Flush();
                        this.writer.Dispose();
                    }
                   this.writer = null;
                }
                // Console.Out must not keep pointing at the writer released above.
                if (Console.Out != defaultOut)
                {
                    Console.SetOut(defaultOut);
                }
                this.disposedValue = true;
            }
        }
        /// <summary>
        /// Release the unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// For the logging of messages.
        /// </summary>
        /// <param name="text">Error text.</param>
        /// <param name="ex">Exceptin object. Nullable.</param>
        public void Error(string text, Exception ex)
        {
            Error(null, text, ex);
        }
        /// <summary>
        /// For the logging of messages.
        /// </summary>
        /// <param name="idx">Index of process number</param>
        /// <param name="text">Error text.</param>
        /// <param name="ex">Exceptin object. Nullable.</param>
        public void Error(int idx, string text, Exception ex)
        {
            Error(idx.ToString(), text, ex);
        }
        /// <summary>
        /// For the logging of messages.
        /// </summary>
        /// <param name="idx">Index of process number</param>
        /// <param name="msg">Error text.</param>
        /// <param name="ex">Exceptin object. Nullable.</param>
        public void Error(string idx,  string msg, Exception ex)
        {
            if (ex != null)
            {
                msg = FormattedExceptionText(msg, ex);
            }
            Error(idx, msg);
        }

        /// <summary>
        /// Write text to Standard Output.
        ///  If Logger.Enabled is true, the Standard Output has been redirect to log file.
        /// </summary>
        /// <param name="line">String to be output to the standard output</param>
        protected override void WriteLine(string line)
        {
            base.WriteLine(line);
        }
        /// <summary>
        /// Output the error message to standard output.
        /// If Logger.Enabled is false, the error message is also written to the log file.
        /// </summary>
        /// <param name="line">Output error message to log file</param>
        protected override void WriteLineErr(string line)
        {
            // When enabled, Console.Out already is the log file. The extra write below happens
            // only when disabled, so no line appears twice in the file.
            base.WriteLine(line);
            if (!enabled) {
                // The log file is opened on the first error even while logging is disabled.
                SetStreamWriter();
                writer.WriteLine(line);
            }
        }

        /// <summary>
        /// Generate the message including the exception messages.
        /// </summary>
        /// <param name="text">Message</param>
        /// <param name="ex">Exception object</param>
        /// <returns>Generated formatted message</returns>
        private static string FormattedExceptionText(string text, Exception ex)
        {
            if (ex != null)
            {
                // Only the exception's Message is kept. The stack trace and inner exceptions are
                // not written.
                return text + "\r\n" + ex.Message;
            }
            return text;
        }

        /// <summary>
        /// Assign a value from the file of the value StreamWriter.
        /// </summary>
        private void SetStreamWriter()
        {
            if (writer == null)
            {
                // If the specified directory does not exist, you create.
                string dir = Path.GetDirectoryName(fullpath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // With append false an existing file is truncated, but only on this first open,
                // because the writer is reused afterwards.
                writer = new StreamWriter(fullpath, append, encoding);
                // Every line reaches the file as soon as it is written, so the log is complete up
                // to the last line even if the process ends abruptly.
                writer.AutoFlush = true;
            }
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        #endregion
    }
}
