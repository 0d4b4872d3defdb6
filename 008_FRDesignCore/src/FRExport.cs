/*
 * Wraps a FastReport export object chosen by output format. The constructor stores the format and
 * the WYSIWYG and page-break choices, then builds the matching export with those options and with
 * progress display turned off. Callers use Export and must dispose the wrapper, which disposes the
 * export and clears the property.
 */
using System;

using FastReport;
using FastReport.Export;
using FastReport.Export.Mht;
using FastReport.Export.OoXML;
using FastReport.Export.Pdf;

using FRDesignCore.Properties;

namespace FRDesignCore
{
    /// <summary>
    /// レポート拡張クラス
    /// </summary>
    public class FRExport : IDisposable
    {

        /// <summary>
        /// Fixed at construction and read only by CreateExport, so changing options needs a new
        /// instance.
        /// </summary>
        private readonly EXPORT_TYPE _exportType;
        private readonly bool _wysiwyg;
        private readonly bool _pageBreaks;

        #region "public propety"

        /// <summary>
        /// 出力インスタンス
        /// </summary>
        public ExportBase Export { get; private set; }

        #endregion

        /// <summary>
        /// 出力形式列挙
        /// </summary>
        public enum EXPORT_TYPE
        {
            /// <summary>
            /// PDF
            /// </summary>
            PDF,
            /// <summary>
            /// MHT
            /// </summary>
            MHT,
            /// <summary>
            /// XLSX
            /// </summary>
            XLSX,
            /// <summary>
            /// DOCX
            /// </summary>
            DOCX,
            /// <summary>
            /// PPTX
            /// </summary>
            PPTX,
        }

        #region "constructor"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type"></param>
        /// <param name="wysiwyg"></param>
        /// <param name="pageBreaks"></param>
        public FRExport(EXPORT_TYPE type,bool wysiwyg, bool pageBreaks)
        {
            _exportType = type;
            _wysiwyg = wysiwyg;
            _pageBreaks = pageBreaks;
            // Must run after the fields are assigned, because CreateExport reads them to configure
            // the export.
            this.CreateExport();
        }

        #endregion

        #region "private function"

        private void CreateExport()
        {
            // PDF is the default branch, so any unlisted value gives PDF. WYSIWYG is applied to
            // MHT, XLSX and DOCX only, and page breaks to XLSX only; PPTX and PDF ignore both
            // flags.
            switch(_exportType)
            {
                case EXPORT_TYPE.MHT:
                    var mhtExp = new MHTExport();
                    mhtExp.Wysiwyg = _wysiwyg;
                    Export = mhtExp;
                    break;
                case EXPORT_TYPE.XLSX:
                    var xlsxExp = new Excel2007Export();
                    xlsxExp.Wysiwyg = _wysiwyg;
                    xlsxExp.PageBreaks = _pageBreaks;
                    Export = xlsxExp;
                    break;
                case EXPORT_TYPE.PPTX:
                    var pptxExp = new PowerPoint2007Export();
                    Export = pptxExp;
                    break;
                case EXPORT_TYPE.DOCX:
                    var docxExp = new Word2007Export();
                    docxExp.Wysiwyg = _wysiwyg;
                    Export = docxExp;
                    break;
                default:
                    var pdfExp = new PDFExport();
                    Export = pdfExp;
                    break;
            }
            // Applies to every format, since each branch assigns Export before the switch ends.
            this.Export.ShowProgress = false;
        }

        #endregion "private function"



        #region Dispose

        // To detect redundant calls
        private bool disposedValue = false;

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose a no-op, so the export, already cleared by then, is
            // not touched again.
            if (!disposedValue)
            {
                if (disposing)
                {
                    this.Export.Dispose();
                    this.Export = null;
                }
                disposedValue = true;
            }
        }

        //This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

    }
}
