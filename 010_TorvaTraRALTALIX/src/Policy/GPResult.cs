/*
 * Runs gpresult.exe through ProcessUtil for computer-scope results, either as verbose text or as
 * XML. Both methods parse the timeout string first and throw ArgumentException with a resource
 * message when it is not an integer. The XML path has gpresult write to a file in the temp folder,
 * reloads that file, saves it into memory with a UTF-8 declaration and returns it as a string. The
 * temp file is deleted afterwards.
 */
using TorvaTra.RALTALIX.Properties;
using TorvaTra.RALTALIX.Util;
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace TorvaTra.RALTALIX.Policy
{
    public static class GPResult
    {
        const string GPResultLocation = "gpresult.exe";
        const string CmdGPResultParameter = "/V /SCOPE COMPUTER";
        const string CmdGPXmlResultParameter = "/X \"{0}\" /f";
        /// <summary>
        /// Encoding used by GetXmlResult to read the saved XML bytes back into a string.
        /// </summary>
        static Encoding _encoding = Encoding.Unicode;

        public static string GetResult(string timeoutStr)
        {
            int timeout;
            if (!int.TryParse(timeoutStr, out timeout))
            {
                var message = string.Format(Resources.Msg_Err_InvalidParameter, timeoutStr);
                throw new ArgumentException(message);
            }

            return ProcessUtil.Execute(GPResultLocation, CmdGPResultParameter, timeout);
        }

        public static string GetXmlResult(string timeoutStr)
        {
            int timeout;
            if (!int.TryParse(timeoutStr, out timeout))
            {
                var message = string.Format(Resources.Msg_Err_InvalidParameter, timeoutStr);
                throw new ArgumentException(message);
            }

            // The same file name is used on every call; the finally block deletes the file whether
            // loading succeeds or fails.
            var fileName = Path.Combine(Path.GetTempPath(), "torvatra.gpresult.xml");
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                var parameters = string.Format(CmdGPXmlResultParameter, fileName);
                ProcessUtil.Execute(GPResultLocation, parameters, timeout);

                XDocument doc = XDocument.Load(fileName);
                doc.Declaration.Encoding = "UTF-8";
                SaveOptions options = SaveOptions.None;
                doc.Save(memoryStream, options);

                String content = null;
                memoryStream.Position = 0;
                using (StreamReader reader = new StreamReader(memoryStream, _encoding))
                {
                    content = reader.ReadToEnd();
                }                

                // Disposing the StreamReader above also disposed memoryStream, so setting it to
                // null keeps the finally block from disposing it again. On any earlier failure,
                // the finally block disposes it instead.
                memoryStream = null; //成功後,不用再釋放

                return content;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                    memoryStream = null;
                }
            }
        }
    }
}
