// Stand-in for the FastReport exports (not served): each writes the pages of a prepared report to
// the named file in its own format (PDF, Office Open XML, MHTML), one text line per layout text.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using FastReport.Utils;

namespace FastReport.Export
{
    public abstract class ExportBase : IDisposable
    {
        /// <summary>
        /// Never read by the exports here, which show no progress; in the library, true shows a
        /// progress window while exporting.
        /// </summary>
        public bool ShowProgress { get; set; } = true;

        internal void Export(Report report, string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                Write(report.PreparedPages, stream);
            }
        }

        protected abstract void Write(List<List<string>> pages, Stream stream);

        public void Dispose()
        {
        }
    }
}

namespace FastReport.Export.Pdf
{
    public class PDFExport : ExportBase
    {
        protected override void Write(List<List<string>> pages, Stream stream)
        {
            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content stream per page.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + i * 2) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            foreach (List<string> page in pages)
            {
                // Each page gets a fixed A4 MediaBox, with one unwrapped line of 11-point
                // Helvetica per text, starting from the top left; the library places each object
                // at its layout position in its own font.
                var text = new StringBuilder("BT /F1 11 Tf 50 790 Td 14 TL");
                foreach (string line in page)
                {
                    text.Append(" (").Append(TextPages.PdfString(line)).Append(") '");
                }
                text.Append(" ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace FastReport.Export.OoXML
{
    public class Excel2007Export : ExportBase
    {
        /// <summary>
        /// Stored only and never changes the output here, unlike the library, where it asks for a
        /// layout closer to the printed report.
        /// </summary>
        public bool Wysiwyg { get; set; }
        public bool PageBreaks { get; set; }

        protected override void Write(List<List<string>> pages, Stream stream)
        {
            // One sheet; each text is a row, and with PageBreaks a break follows each page.
            var rows = new StringBuilder();
            var breaks = new List<int>();
            int r = 0;
            foreach (List<string> page in pages)
            {
                foreach (string line in page)
                {
                    r++;
                    rows.Append("<row r=\"" + r + "\"><c r=\"A" + r + "\" t=\"inlineStr\"><is><t>" + SecurityElement.Escape(line) + "</t></is></c></row>");
                }
                breaks.Add(r);
            }
            string rowBreaks = PageBreaks && breaks.Count > 1
                ? "<rowBreaks count=\"" + (breaks.Count - 1) + "\">" + string.Concat(breaks.Take(breaks.Count - 1).Select(b => "<brk id=\"" + b + "\" max=\"16383\" man=\"1\"/>")) + "</rowBreaks>"
                : "";
            TextPages.WritePackage(stream, "xl/workbook.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml",
                "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + TextPages.RelNs + "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
                new[] { new[] { "xl/worksheets/sheet1.xml", "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet",
                    "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + rows + "</sheetData>" + rowBreaks + "</worksheet>" } });
        }
    }

    public class Word2007Export : ExportBase
    {
        /// <summary>
        /// As in Excel2007Export, stored only and never read.
        /// </summary>
        public bool Wysiwyg { get; set; }

        protected override void Write(List<List<string>> pages, Stream stream)
        {
            string body = string.Join("<w:p><w:r><w:br w:type=\"page\"/></w:r></w:p>", pages.Select(p =>
                string.Concat(p.Select(line => "<w:p><w:r><w:t xml:space=\"preserve\">" + SecurityElement.Escape(line) + "</w:t></w:r></w:p>"))));
            TextPages.WritePackage(stream, "word/document.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml",
                "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>",
                new string[0][]);
        }
    }

    public class PowerPoint2007Export : ExportBase
    {
        protected override void Write(List<List<string>> pages, Stream stream)
        {
            // One slide per page, its texts as paragraphs of one text box.
            var slides = pages.Select((p, i) => new[] { "ppt/slides/slide" + (i + 1) + ".xml", "application/vnd.openxmlformats-officedocument.presentationml.slide+xml",
                "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slide",
                "<p:sld xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><p:cSld><p:spTree>"
                + "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>"
                + "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"Text\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr><p:spPr/><p:txBody><a:bodyPr/>"
                + string.Concat(p.Select(line => "<a:p><a:r><a:t>" + SecurityElement.Escape(line) + "</a:t></a:r></a:p>"))
                + "</p:txBody></p:sp></p:spTree></p:cSld></p:sld>" }).ToArray();
            TextPages.WritePackage(stream, "ppt/presentation.xml", "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml",
                "<p:presentation xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\" xmlns:r=\"" + TextPages.RelNs + "\"><p:sldIdLst>"
                + string.Concat(slides.Select((s, i) => "<p:sldId id=\"" + (256 + i) + "\" r:id=\"rId" + (i + 1) + "\"/>"))
                + "</p:sldIdLst><p:sldSz cx=\"9144000\" cy=\"6858000\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>",
                slides);
        }
    }
}

namespace FastReport.Export.Mht
{
    public class MHTExport : ExportBase
    {
        /// <summary>
        /// As in Excel2007Export, stored only and never read.
        /// </summary>
        public bool Wysiwyg { get; set; }

        protected override void Write(List<List<string>> pages, Stream stream)
        {
            string html = "<html><head><meta charset=\"utf-8\"></head><body>"
                + string.Join("<hr/>", pages.Select(p => string.Concat(p.Select(line => "<p>" + SecurityElement.Escape(line) + "</p>"))))
                + "</body></html>";
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            string mht = "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"" + boundary + "\"; type=\"text/html\"\r\n\r\n"
                + "--" + boundary + "\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: base64\r\nContent-Location: index.html\r\n\r\n"
                + Convert.ToBase64String(Encoding.UTF8.GetBytes(html), Base64FormattingOptions.InsertLineBreaks) + "\r\n--" + boundary + "--\r\n";
            byte[] bytes = Encoding.ASCII.GetBytes(mht);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace FastReport.Utils
{
    /// <summary>Helpers of the exports.</summary>
    public static class TextPages
    {
        internal const string RelNs = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        /// <summary>A PDF string literal; characters outside Latin-1 print as '?'.</summary>
        internal static string PdfString(string s)
        {
            return new string(s.Select(c => c > 255 ? '?' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }

        /// <summary>
        /// Writes an Office Open XML package: the main part and its related parts
        /// (each { path, content type, relationship type, xml }).
        /// </summary>
        internal static void WritePackage(Stream stream, string mainPath, string mainType, string mainXml, string[][] parts)
        {
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                Action<string, string> add = (path, xml) =>
                {
                    using (var w = new StreamWriter(zip.CreateEntry(path).Open(), new UTF8Encoding(false)))
                    {
                        w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
                    }
                };
                add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/" + mainPath + "\" ContentType=\"" + mainType + "\"/>"
                    + string.Concat(parts.Select(p => "<Override PartName=\"/" + p[0] + "\" ContentType=\"" + p[1] + "\"/>")) + "</Types>");
                add("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + RelNs + "/officeDocument\" Target=\"" + mainPath + "\"/></Relationships>");
                string dir = Path.GetDirectoryName(mainPath);
                add(dir + "/_rels/" + Path.GetFileName(mainPath) + ".rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + string.Concat(parts.Select((p, i) => "<Relationship Id=\"rId" + (i + 1) + "\" Type=\"" + p[2] + "\" Target=\"" + p[0].Substring(dir.Length + 1) + "\"/>")) + "</Relationships>");
                add(mainPath, mainXml);
                foreach (string[] p in parts)
                {
                    add(p[0], p[3]);
                }
            }
        }
    }
}
