using TorvaTra.RALTALIX.Properties;
using System;
using System.Linq;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Provides the standard output to the Console standard output.
    /// </summary>
    public class Output
    {
        /// <summary>
        /// Output string format
        /// </summary>
        private const string MsgForm = "{0} {1} {2}";
        /// <summary>
        /// Output string format without id
        /// </summary>
        private const string MsgFormWithoutPrefix = "{0} {2}";

        /// <summary>
        /// Shared instance writing to the console
        /// </summary>
        private static Output consoleOutput = new Output();
        /// <summary>
        /// The shared instance writes straight to Console.Out. Logger instances redirect
        /// Console.Out instead of replacing this instance.
        /// </summary>
        public static Output ConsoleOutput => consoleOutput;

        public Output()
        {
        }

        /// <summary>
        /// Write as the "Start" to the standard output.
        /// </summary>
        /// <param name="title">Title of process</param>
        public void Start(string title)
        {
            WriteLine(GetLine(Resources.Msg_Cmd_Start, string.Format(Resources.Msg_Cmd_Prefix_Title, title)));
        }
        /// <summary>
        /// Write as the "End" to the standard output.
        /// </summary>
        /// <param name="title">Title of process</param>
        public void End(string title)
        {
            WriteLine(GetLine(Resources.Msg_Cmd_End, string.Format(Resources.Msg_Cmd_Prefix_Title, title)));
        }
        /// <summary>
        /// Write as the "Error" to the standard output.
        /// </summary>
        /// <param name="msg">Message</param>
        public void Error(string msg)
        {
            // A null id selects the format without a prefix.
            Error(null, msg);
        }
        /// <summary>
        /// Write as the "Error" to the standard output.
        /// </summary>
        /// <param name="idx">Index of process number</param>
        /// <param name="msg">Message</param>
        public void Error(int idx, string msg)
        {
            // The index is formatted with int.ToString, so 3 gives the prefix built from "3".
            Error(idx.ToString(), msg);
        }
        /// <summary>
        /// Write as the "Error" to the standard output.
        /// </summary>
        /// <param name="idx">Index of process number</param>
        /// <param name="msg">Message</param>
        public void Error(string idx, string msg)
        {
            // The message is wrapped in the Msg_Error_Form resource first; the optional id prefix
            // is then placed before it.
            msg = string.Format(Resources.Msg_Error_Form, msg);
            string prefix = null;
            if (idx != null)
            {
                prefix = string.Format(Resources.Msg_Cmd_Prefix_ID, idx);
            }
            WriteLineErr(GetLine(msg, prefix));
        }
        /// <summary>
        /// Write as the "Message" to the standard output.
        /// </summary>
        /// <param name="msg">Message</param>
        public void Message(string msg)
        {
            Message(null, msg);
        }
        /// <summary>
        /// Write as the "Message" to the standard output.
        /// </summary>
        /// <param name="idx">Index of process number</param>
        /// <param name="msg">Message</param>
        public void Message(int idx,string msg)
        {
            Message(idx.ToString(), msg);
        }
        /// <summary>
        /// Write as the "Message" to the standard output.
        /// </summary>
        /// <param name="idx">Index of process number</param>
        /// <param name="msg">Message</param>
        public void Message(string idx, string msg)
        {
            string prefix = null;
            if (idx != null) {
                prefix = string.Format(Resources.Msg_Cmd_Prefix_ID, idx);
            }
            WriteLine(GetLine(msg, prefix));
        }

        /// <summary>
        /// Output the message to standard output.
        /// </summary>
        /// <param name="line">String to be output to the standard output</param>
        protected virtual void WriteLine(string line)
        {
            // Virtual so that Logger can route lines, and in particular copy error lines, to its
            // log file.
            Console.WriteLine(line);
        }
        /// <summary>
        /// Output the error message to standard output.
        /// </summary>
        /// <param name="line">Output error message to standard output</param>
        protected virtual void WriteLineErr(string line)
        {
            Console.WriteLine(line);
        }

        /// <summary>
        /// To get the string of standard output.
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="prefix">Header message</param>
        /// <returns>Standard output string from the target string. </returns>
        private static string GetLine(string msg, string prefix)
        {
            // Local time to the millisecond. In custom format strings "/" and ":" are the current
            // culture's date and time separators, so the output can differ between cultures.
            string date = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            string format = MsgForm;
            if (prefix == null)
            {
                // This format leaves out placeholder {1}, so the null prefix is ignored and no
                // double space appears. With prefix "P" and message "M" the line is "date P M";
                // without a prefix it is "date M".
                format = MsgFormWithoutPrefix;
            }
            var result = string.Format(format, date, prefix, msg);
            return result;
        }
    }
}
