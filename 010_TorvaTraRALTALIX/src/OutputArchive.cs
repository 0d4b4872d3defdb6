using TorvaTra.RALTALIX.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// To the ZIP file output
    /// </summary>
    public class OutputArchive : IDisposable
    {
        /// <summary>
        /// Encoding
        /// </summary>
        private readonly Encoding _encoding;
        /// <summary>
        /// Storage destination of zip file 
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// COntext of ZipArchive
        /// </summary>
        private ZipArchive _zipArc;
        /// <summary>
        /// MemoryStream of ZipArchive
        /// </summary>
        private MemoryStream _ms;

        /// <summary>
        /// Constructor of OutputArchive class
        /// </summary>
        /// <param name="path">Storage destination of zip file</param>
        public OutputArchive(string path) : this(path, new UTF8Encoding(false)){}
        /// <summary>
        /// Constructor of OutputArchive class
        /// </summary>
        /// <param name="path">Storage destination of zip file</param>
        /// <param name="encoding">Character encoding in the zip file</param>
        public OutputArchive(string path, Encoding encoding)
        {
            // Nothing is opened here. The in-memory archive is created on first use and written to
            // disk only by SaveArchive.
            this._path = path;
            this._encoding = encoding;
        }

        /// <summary>
        /// Create a Zip context
        /// </summary>
        public void CreateZipArchive()
        {
            try
            {
                // Idempotent, because AddDirectory and AddFile call it before every entry.
                if (_zipArc != null)
                {
                    return;
                }
                _ms = new MemoryStream();
                // leaveOpen is true so that disposing the archive writes the ZIP central directory
                // into _ms without closing it, which lets SaveArchive copy the finished bytes.
                _zipArc = new ZipArchive(_ms, ZipArchiveMode.Update, true);
            }
            catch (Exception ex)
            {
                string message = Resources.Msg_Err_CreateZipFailed;
                throw new ZipArchiveException(message, ex);
            }
        }

        /// <summary>
        /// Save ZipContext to the file.
        /// </summary>
        public void SaveArchive()
        {
            try {
                if (_ms == null)
                {
                    return;
                }
                if (_zipArc != null)
                {
                    // The archive must be disposed before copying. Until then _ms does not hold a
                    // complete ZIP file.
                    _zipArc.Dispose();
                    _zipArc = null;
                }
                if (!Directory.Exists(Directory.GetParent(_path).FullName))
                {
                    Directory.CreateDirectory(Directory.GetParent(_path).FullName);
                }
                // FileMode.Create overwrites an existing file at the destination.
                using (FileStream fs = new FileStream(_path, FileMode.Create))
                {
                    // Disposing the archive leaves the stream position at the end, so it is
                    // rewound before copying.
                    _ms.Seek(0, SeekOrigin.Begin);
                    _ms.CopyTo(fs);
                }

            } catch (Exception ex) {
                string message = Resources.Msg_Err_SaveArchiveFailed;
                throw new ZipArchiveException(message, ex);
            } 
        }

        /// <summary>
        /// Add a folder in Zip.
        /// </summary>
        /// <param name="path">Path of the folder to add</param>
        public void AddDirectory(string path)
        {
            if (path == null)
            {
                StackTrace st = new StackTrace();
                StackFrame sf = st.GetFrame(0);
                // Frame 0 is the current method, so the message names AddDirectory or AddFile.
                throw new ArgumentNullException(string.Format(Resources.Msg_Err_NullParameter, sf.GetMethod().Name, "path"));
            }
            CreateZipArchive();
            try
            {
                // Leading slashes are removed so that entry names are relative, and the trailing
                // slash marks the entry as a folder; for example "/logs" becomes "logs/".
                string name = path.TrimStart('/');
                if (!name.EndsWith("/", StringComparison.OrdinalIgnoreCase))
                {
                    name += "/";
                }
                _zipArc.CreateEntry(name);
            }
            catch (Exception ex)
            {
                string errMesFormat = string.Format(Resources.Msg_Err_SaveEntryInZip, path);
                string message = errMesFormat + Environment.NewLine + ex.Message;
                throw new ZipArchiveException(message, ex);
            }
        }
        /// <summary>
        /// Add a file in Zip.
        /// </summary>
        /// <param name="content">Contents of the files to add</param>
        /// <param name="path">Path of the file to add</param>
        public void AddFile(byte[] content, string path)
        {
            if (path == null)
            {
                StackTrace st = new StackTrace();
                StackFrame sf = st.GetFrame(0);
                throw new ArgumentNullException(string.Format(Resources.Msg_Err_NullParameter, sf.GetMethod().Name, "path"));
            }
            CreateZipArchive();
            try
            {
                string name = path.TrimStart('/');
                // CreateEntry does not replace an existing entry, so adding the same path twice
                // stores two entries.
                ZipArchiveEntry entry = _zipArc.CreateEntry(name);
                // A null content array throws here, and the exception is reported as a
                // ZipArchiveException.
                using (MemoryStream ms = new MemoryStream(content))
                {
                    // The bytes are copied unchanged into the entry stream: a StreamWriter would
                    // add its encoding's byte-order mark after them.
                    using (Stream writer = entry.Open())
                    {
                        ms.WriteTo(writer);
                        writer.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                string errMesFormat = string.Format(Resources.Msg_Err_SaveEntryInZip, path);
                string message = errMesFormat + Environment.NewLine + ex.Message;
                throw new ZipArchiveException(message, ex);
            }

        }

        #region IDisposable Support
        /// <summary>
        /// To detect redundant calls
        /// </summary>
        private bool disposedValue = false; 

        /// <summary>
        ///  Unmanaged resource release process.
        /// </summary>
        /// <param name="disposing">Whether or not you are disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (_zipArc != null) {
                        _zipArc.Dispose();
                    }
                    if (_ms != null)
                    {
                        _ms.Dispose();
                    }
                }
                _zipArc = null;
                _ms = null;
                disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizer releasing the unmanaged resources.
        /// </summary>
        ~OutputArchive()
        {
            // Passes false so the managed streams are not touched, since they may already have
            // been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Release the unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
