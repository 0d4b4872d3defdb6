/*
 * Collects files in memory and writes them as one multipart/related MHTML archive. Add reads each
 * file's bytes at once. Save puts the HTML parts first, then writes a MIME header and each part as
 * base64 with a location built from its file name, so file-name references in the HTML resolve to
 * the embedded parts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BomVmReportCreater
{
    /// <summary>
    /// MHTML (multipart/related) 形式のレポートファイル
    /// 追加したファイルは、ファイル名（パスなし）でレポートから参照する。
    /// 各部分の Content-Location は CONTENT_LOCATION + ファイル名（ブラウザーは file: の部分を読まないため http: にする）。
    /// </summary>
    class MhtmlFile
    {
        /// <summary>
        /// レポートの一部分
        /// </summary>
        private struct Part
        {
            public string Name;
            public string MimeType;
            public byte[] Data;
        }

        private const string CONTENT_LOCATION = "http://localhost/";

        /// <summary>
        /// Parts in the order they were added; Save reorders only a copy of this list.
        /// </summary>
        private List<Part> _PartList = new List<Part>();

        /// <summary>
        /// ファイルを追加する。内容はこの時点で読み込むので、呼び出し後にファイルを消してよい。
        /// </summary>
        /// <param name="filePath">追加するファイル</param>
        /// <param name="mimeType">MIMEタイプ</param>
        public void Add(string filePath, string mimeType)
        {
            // Only the file name is kept, so two files with the same name from different folders
            // get the same Content-Location.
            _PartList.Add(new Part { Name = Path.GetFileName(filePath), MimeType = mimeType, Data = File.ReadAllBytes(filePath) });
        }

        /// <summary>
        /// MHTML ファイルとして保存する。HTML の部分をアーカイブの最初（ルート）に置く。
        /// </summary>
        /// <param name="path">保存先</param>
        public void Save(string path)
        {
            // A new GUID in "N" form (32 hex digits) gives each save its own boundary string.
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            // FindAll keeps insertion order, so several HTML parts stay in their added order ahead
            // of the rest, and the first of them becomes the root.
            List<Part> partList = _PartList.FindAll(part => part.MimeType == "text/html");
            partList.AddRange(_PartList.FindAll(part => part.MimeType != "text/html"));
            // Writes UTF-8 without a byte-order mark, with the CRLF line ends that MIME headers
            // use.
            using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                writer.NewLine = "\r\n";
                writer.WriteLine("MIME-Version: 1.0");
                writer.WriteLine("Content-Type: multipart/related; type=\"text/html\"; boundary=\"" + boundary + "\"");
                foreach (Part part in partList)
                {
                    writer.WriteLine();
                    writer.WriteLine("--" + boundary);
                    writer.WriteLine("Content-Type: " + part.MimeType + (part.MimeType.StartsWith("text/") ? "; charset=\"utf-8\"" : ""));
                    writer.WriteLine("Content-Transfer-Encoding: base64");
                    writer.WriteLine("Content-Location: " + CONTENT_LOCATION + part.Name);
                    writer.WriteLine();
                    // InsertLineBreaks splits the base64 text every 76 characters.
                    writer.WriteLine(Convert.ToBase64String(part.Data, Base64FormattingOptions.InsertLineBreaks));
                }
                writer.WriteLine();
                writer.WriteLine("--" + boundary + "--");
            }
        }

        /// <summary>
        /// HTML に埋め込むための文字列に変換する（&amp; &lt; &gt; &quot; &#39;）
        /// </summary>
        public static string ToEscapeString(string text)
        {
            // "&" is replaced first so the ampersands of the entities added afterwards are not
            // escaped again. For example a<b becomes a&lt;b, and null becomes an empty string.
            return (text == null) ? "" : text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }
    }
}
