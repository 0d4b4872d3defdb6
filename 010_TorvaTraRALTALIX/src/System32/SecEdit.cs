/*
 * Runs secedit.exe to export the local security configuration into a temporary file and then
 * parses that file's key=value lines into Data, either from the whole file or from one named
 * section. Exec must run before Data holds anything, and it fills Temp and Log with fresh
 * temporary file paths when the caller has not set them. Dispose, or the finalizer, deletes both
 * files. Data is never cleared, so the instance is meant for one export.
 */
namespace TorvaTra.RALTALIX.System32
{
    #region [ Usings ]

    using TorvaTra.RALTALIX.Util;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    #endregion

    public class SecEdit : IDisposable
    {
        #region [ Data Members ]

        /// <summary>
        /// Passed to secedit as the /areas value after all double quotes are removed; null or empty
        /// omits /areas entirely.
        /// </summary>
        private string _areas;
        /// <summary>
        /// Section name without brackets; ReadConf wraps it as "[name]". Null or empty means every
        /// key=value line in the file is read.
        /// </summary>
        private string _section;
        private int _timeout;
        /// <summary>
        /// When true, Exec adds /mergedpolicy to the command line.
        /// </summary>
        private bool _mergedpolicy;

        /// <summary>
        /// Encoding for reading the exported file. The StreamReader overload used still switches
        /// encoding if the file starts with a byte order mark.
        /// </summary>
        private static Encoding OutputEncoding = new UTF8Encoding(false);

        /// <summary>
        /// Set by the first Dispose call so that later calls, including the finalizer, delete
        /// nothing again.
        /// </summary>
        private bool disposed;

        #endregion

        #region [ Properties ]

        public string Temp { get; set; }

        public string Log { get; set; }

        /// <summary>
        /// Keys compare case-insensitively. Because ReadConf uses Add, a repeated key in the file,
        /// or a second Exec on the same instance, throws ArgumentException.
        /// </summary>
        public Dictionary<string, string> Data { get; }

        #endregion

        #region [ Constructors ]

        public SecEdit(string areas, string section, bool mergedpolicy, int timeout)
        {
            this.Data = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            this._areas = areas;
            this._section = section;
            this._mergedpolicy = mergedpolicy;
            this._timeout = timeout;
        }

        ~SecEdit()
        {
            this.Dispose(false);
        }

        #endregion

        #region [Public Functions]

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds the secedit command line from the optional parts. Each optional part ends with a
        /// space so it fits between the fixed parts. With areas SECURITYPOLICY and mergedpolicy
        /// set, the result is /export /areas "SECURITYPOLICY" /cfg "&lt;Temp&gt;" /log
        /// "&lt;Log&gt;" /mergedpolicy /quiet.
        /// </summary>
        public void Exec()
        {
            if (string.IsNullOrEmpty(this.Temp))
            {
                // GetTempFileName creates an empty file, so Temp exists even if secedit writes
                // nothing, and ReadConf then reads no lines.
                this.Temp = Path.GetTempFileName();
            }

            if (string.IsNullOrEmpty(this.Log))
            {
                this.Log = Path.GetTempFileName();
            }

            string areasarg = string.Empty;
            if (!string.IsNullOrEmpty(this._areas))
            {
                // Quotes are stripped so the value cannot end the quoted argument early.
                areasarg = string.Format("/areas \"{0}\" ", this._areas.Replace("\"", string.Empty));
            }

            string mergedpolicyarg = string.Empty;
            if (this._mergedpolicy)
            {
                mergedpolicyarg = "/mergedpolicy ";
            }

            string arg = string.Format("/export {0}/cfg \"{1}\" /log \"{2}\" {3}/quiet", areasarg, this.Temp, this.Log, mergedpolicyarg);
            ProcessUtil.Execute(@"%SystemRoot%\system32\secedit.exe", arg, this._timeout);
            // Parsing starts only after Execute has returned for secedit.
            this.ReadConf();
        }

        public void DeleteTemp()
        {
            if (File.Exists(this.Temp))
            {
                File.Delete(this.Temp);
            }
        }

        public void DeleteLog()
        {
            if (File.Exists(this.Log))
            {
                File.Delete(this.Log);
            }
        }

        #endregion

        #region [Virtual Functions]

        /// <summary>
        /// Both the disposing and finalizer paths delete Temp and Log, because the only things
        /// released are files on disk.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            this.DeleteTemp();
            this.DeleteLog();

            disposed = true;
        }

        #endregion

        #region [Private Function]

        /// <summary>
        /// Fills Data in two passes over one reader. With a section set, the first loop reads lines
        /// until one equals "[section]" ignoring case. That line is compared untrimmed, so
        /// surrounding spaces prevent a match. If no line matches, the loop consumes the whole file
        /// and Data stays empty. The second loop then reads key=value lines until the next
        /// bracketed header. Without a section, headers do not stop the read; they are skipped
        /// because they contain no '='.
        /// </summary>
        private void ReadConf()
        {
            if (string.IsNullOrEmpty(this.Temp))
            {
                return;
            }

            string sectionarg = string.Empty;
            if (!string.IsNullOrEmpty(this._section))
            {
                sectionarg = string.Format("[{0}]", this._section);
            }

            using (var reader = new StreamReader(this.Temp, OutputEncoding))
            {
                if (!string.IsNullOrEmpty(sectionarg))
                {
                    var temp = string.Empty;
                    while (!reader.EndOfStream)
                    {
                        temp = reader.ReadLine();
                        if (sectionarg.Equals(temp, StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                    }
                }

                for (; !reader.EndOfStream;)
                {
                    var line = reader.ReadLine()?.Trim();
                    if (string.IsNullOrEmpty(line))
                    {
                        continue;
                    }

                    // A trimmed line such as "[Registry Values]" counts as a header and ends the
                    // chosen section.
                    if (!string.IsNullOrEmpty(sectionarg) && Regex.IsMatch(line, @"^\[.+\]$", RegexOptions.IgnoreCase))
                    {
                        break;
                    }

                    var temp = line.Split(new[] { '=' });
                    if (temp.Length >= 2)
                    {
                        var key = temp[0].Trim();
                        // The parts after the first '=' are joined with no separator. For example,
                        // "Name = a=b" splits into "Name ", " a" and "b", which gives key "Name"
                        // and value "ab".
                        var value = string.Join(string.Empty, temp, 1, temp.Length - 1).Trim();
                        this.Data.Add(key, value);
                    }
                }
            }
        }

        #endregion
    }
}
