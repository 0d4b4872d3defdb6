/*
 * Runs external programs and collects their output, and provides general helpers: OS version
 * checks, an administrator check, byte-size formatting, CR/LF trimming and text file loading.
 * CmdExecute wraps a command line for the interpreter named by ComSpec and hands it to Execute.
 * Execute reads stdout and stderr asynchronously, enforces a timeout and kills a still-running
 * process. Anything written to stderr becomes an ExternalProgramException. ReadTextFile first
 * looks for a file beside the executing assembly and then for an embedded resource with the
 * matching name. UtilBase only carries an optional Logger for derived utility classes.
 */
using Microsoft.Win32;
using TorvaTra.RALTALIX.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace TorvaTra.RALTALIX.Util
{
    public static class ProcessUtil
    {
        /// <summary>
        /// /Q turns echo off and /C makes the interpreter run the quoted command and then exit.
        /// </summary>
        private const string CmdParameter = "/Q /C \"{0}\"";

        /// <summary>
        /// The ArgumentNullException text takes its method name from stack frame 0, which is
        /// CmdExecute itself.
        /// </summary>
        public static string CmdExecute(string cmd, int timeout)
        {
            string parameter;
            if (cmd == null)
            {
                StackTrace stackTrace = new StackTrace();
                StackFrame frame = stackTrace.GetFrame(0);

                throw new ArgumentNullException(
                    string.Format(Resources.Msg_Err_NullParameter, frame.GetMethod().Name, "cmd"));
            }

            // Inner quotes are doubled before wrapping, so echo "hi" becomes /Q /C "echo ""hi""".
            cmd = cmd.Replace("\"", "\"\"");
            parameter = string.Format(CmdParameter, cmd);

            return Execute(Environment.GetEnvironmentVariable("ComSpec"), parameter, timeout);
        }

        /// <summary>
        /// path is environment-expanded, e.g. %SystemRoot%\x.exe, and timeout is in milliseconds as
        /// WaitForExit expects.
        /// </summary>
        public static string Execute(string path, string pargs, int timeout)
        {
            string fullpath = Environment.ExpandEnvironmentVariables(path);

            StringBuilder sb = new StringBuilder();
            StringBuilder error = new StringBuilder();

            using (Process process = new Process())
            {
                bool started = false;
                try
                {
                    process.StartInfo.FileName = fullpath;
                    process.StartInfo.Arguments = pargs;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.RedirectStandardInput = false;
                    process.StartInfo.CreateNoWindow = true;

                    // Each line is appended with a leading newline, so only the first newline has
                    // to be stripped later to join the lines.
                    process.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {
                            sb.Append(Environment.NewLine + e.Data);
                        }
                    };

                    process.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {
                            error.Append(Environment.NewLine + e.Data);
                        }
                    };

                    // started is set only after Start succeeds, so the finally block never queries
                    // HasExited on a process that never ran.
                    process.Start();
                    started = true;
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    // A timeout throws here; the first catch rethrows it and the finally block
                    // kills the process.
                    if (!process.WaitForExit(timeout))
                    {
                        string errMsg = string.Format(Resources.Msg_Err_ProcessTimeout, timeout, path);
                        throw new TimeoutException(errMsg);
                    }

                    // http://msdn.microsoft.com/zh-tw/library/system.diagnostics.process.waitforexit(v=vs.110).aspx
                    process.WaitForExit();

                    // Any stderr text fails the call even when the exit code is zero. The message
                    // holds the exit code followed by the stderr lines.
                    if (error.Length > 0)
                    {
                        error.Remove(0, Environment.NewLine.Length);
                        string msg = string.Format(Resources.Msg_Err_ProccessError, fullpath, process.ExitCode) + "\r\n" + error.ToString();
                        throw new ExternalProgramException(msg);
                    }

                    string retval = string.Empty;
                    if (sb.Length > 0)
                    {
                        sb.Remove(0, Environment.NewLine.Length);
                        // Collapses doubled carriage returns so each line ends in a single CRLF.
                        retval = sb.ToString().Replace("\r\r\n", "\r\n");
                    }

                    return retval;
                }
                catch (TimeoutException)
                {
                    // Rethrown unchanged so callers can tell a timeout from other failures.
                    throw;
                }
                catch (Exception ex)
                {
                    // Wraps start failures and every other exception, including the stderr
                    // ExternalProgramException above, which reaches callers as the inner exception
                    // of a second ExternalProgramException.
                    string msg = string.Format(Resources.Msg_Err_ProccessError, fullpath, ex.Message);
                    throw new ExternalProgramException(msg, ex);
                }
                finally
                {
                    // Kills the child on a timeout or any other exception, so no interpreter or
                    // program is left running after the method returns.
                    if (started && !process.HasExited)
                    {
                        process.Kill();
                    }
                }
            }
        }

        private static Encoding OutputEncoding = new UTF8Encoding(false);
    }

    public class CommonUtil : UtilBase
    {
        /// <summary>
        /// Captured once, when the type is initialised.
        /// </summary>
        public static readonly Version MyVersion = Environment.OSVersion.Version;

        /// <summary>
        /// Powers of 1024 are exact in a double, so the decimal conversions are exact.
        /// </summary>
        public static readonly decimal KiloByte = Convert.ToDecimal(Math.Pow(1024, 1));

        public static readonly decimal MegaByte = Convert.ToDecimal(Math.Pow(1024, 2));

        public static readonly decimal GigaByte = Convert.ToDecimal(Math.Pow(1024, 3));

        public static readonly decimal TeraByte = Convert.ToDecimal(Math.Pow(1024, 4));

        public static readonly decimal PetaByte = Convert.ToDecimal(Math.Pow(1024, 5));

        /// <summary>
        /// True when the OS is at or above major.minor: on 6.1, (6,1) and (5,9) give true while
        /// (6,2) gives false.
        /// </summary>
        public static bool OSVersionOver(int major, int minor)
        {
            return (MyVersion.Major > major || (MyVersion.Major == major && !(MyVersion.Minor < minor)));
        }

        /// <summary>
        /// Checks the current Windows identity for membership in the built-in Administrators group.
        /// </summary>
        public static bool IsLocalAdmin()
        {
            System.Security.Principal.SecurityIdentifier localAdminSID = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid, null);
            System.Security.Principal.WindowsPrincipal p = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());

            return (p != null && p.IsInRole(localAdminSID)) ? true : false;
        }

        /// <summary>
        /// 500 gives "500B". 1536 is at least KiloByte and below MegaByte, so 1536/1024 gives
        /// "1.5KB". Null returns an empty string.
        /// </summary>
        public static string ByteToFormatSize(object size)
        {
            string result = string.Empty;
            if (size == null) return result;

            // Convert.ToUInt64 throws for negative numbers or non-numeric text.
            ulong _size = Convert.ToUInt64(size);
            if ((decimal)_size < KiloByte)
            {
                result = string.Format("{0:#,##0.##}B", _size);
            }
            else if ((decimal)_size < MegaByte)
            {
                result = string.Format("{0:#,##0.##}KB", ((decimal)_size / KiloByte));
            }
            else if ((decimal)_size < GigaByte)
            {
                result = string.Format("{0:#,##0.##}MB", ((decimal)_size / MegaByte));
            }
            else if ((decimal)_size < TeraByte)
            {
                result = string.Format("{0:#,##0.##}GB", ((decimal)_size / GigaByte));
            }
            else if ((decimal)_size < PetaByte)
            {
                result = string.Format("{0:#,##0.##}TB", ((decimal)_size / TeraByte));
            }
            else
            {
                result = string.Format("{0:#,##0.##}PB", ((decimal)_size / PetaByte));
            }

            return result;
        }

        /// <summary>
        /// Removes any run of CR and LF characters from both ends only; inner line breaks stay, and
        /// null or empty is returned as is.
        /// </summary>
        public static string TrimCRLF(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Trim(new char[] { '\r', '\n' });
        }

        public static string ReadTextFile(string path)
        {
            return ReadTextFile(path, new UTF8Encoding(false));
        }

        public static string ReadTextFile(string path, Encoding encoding)
        {
            string data = string.Empty;
            if (string.IsNullOrEmpty(path))
            {
                return data;
            }
            // A relative path is resolved against the assembly's folder; Path.Combine returns an
            // absolute path unchanged.
            string path2 = Path.Combine(Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString(), path);
            if (File.Exists(path2))
            {
                using (StreamReader sr = new StreamReader(path2, encoding))
                {
                    data = sr.ReadToEnd();
                }
            }
            else
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                var resourceNames = new List<string>(assembly.GetManifestResourceNames());
                // Manifest resource names use dots where the folder path has separators, so
                // a\b.txt is looked up as TorvaTra.RALTALIX.a.b.txt.
                path = path.Replace("\\", ".");

                // Matches the assembly-prefixed name case-insensitively. With no file and no
                // resource, the method returns an empty string.
                var resPath = resourceNames.FirstOrDefault(r => r.Equals("TorvaTra.RALTALIX." + path, StringComparison.CurrentCultureIgnoreCase));
                if (!string.IsNullOrEmpty(resPath))
                {
                    using (StreamReader sr = new StreamReader(assembly.GetManifestResourceStream(resPath), encoding))
                    {
                        data = sr.ReadToEnd();
                    }
                }
            }

            return data;
        }
    }

    /// <summary>
    /// Logger stays null when a derived class uses the parameterless constructor, so derived code
    /// must allow for that.
    /// </summary>
    public abstract class UtilBase
    {
        public Logger Logger { get; protected set; }

        protected UtilBase() { }

        protected UtilBase(Logger logger)
        {
            this.Logger = logger;
        }
    }
}
