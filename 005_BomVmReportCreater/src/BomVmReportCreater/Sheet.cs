/*
 * Shared base for report sheets that edit one HTML template string. Each sheet loads data in
 * Preprocessing, writes into the text in Mainprocessing, and may finish in Postprocessing; a sheet
 * that is not output calls Remove to delete its BEGIN/END section instead. Format blocks sit
 * inside HTML comments and values go into CDATA placeholders. MatchFormat finds a block, Fill
 * substitutes escaped values into a copy of it, and the copy is inserted next to the block, so the
 * block stays available for further rows or sheets. AddChart draws a PNG line chart, stores it in
 * the MHTML file and returns the name to put into a placeholder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms.DataVisualization.Charting;
using BomVmCommon;

namespace BomVmReportCreater
{
    /// <summary>
    /// レポートのシート（テンプレートの &lt;!-- 名前_BEGIN --&gt; ～ &lt;!-- 名前_END --&gt; の区画）
    /// 前処理でデータを取得し、本処理で HTML を埋め、後処理で仕上げる。出力しないシートは区画を取り除く。
    /// </summary>
    abstract class Sheet
    {
        /// <summary>
        /// 進捗に表示するシート名
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Subclasses store the period and load their data here, so that Mainprocessing only
        /// formats what was already loaded.
        /// </summary>
        public abstract void Preprocessing(DateTime beginDateTime, DateTime endDateTime);

        public abstract void Mainprocessing(ref string html);

        public virtual void Postprocessing(ref string html)
        {
        }

        public abstract void Remove(ref string html);

        /// <summary>
        /// Line colours taken in series order; AddChart indexes this table modulo its length, so
        /// the ninth series reuses the first colour.
        /// </summary>
        private static readonly Color[] COLOR_TABLE = { Color.FromArgb(71, 99, 194), Color.FromArgb(201, 2, 31), Color.FromArgb(30, 192, 113), Color.FromArgb(195, 35, 195),
                                                        Color.FromArgb(235, 149, 52), Color.FromArgb(36, 198, 227), Color.FromArgb(93, 106, 109), Color.FromArgb(129, 185, 7) };

        /// <summary>
        /// &lt;!-- 名前_BEGIN --&gt; ～ &lt;!-- 名前_END --&gt; の区画を取り除く
        /// </summary>
        protected static void RemoveSection(ref string html, string section)
        {
            // With Singleline, the greedy group crosses newlines and runs from the first BEGIN
            // marker to the last END marker of that name, and everything in between is removed at
            // once; without a pair the text is unchanged.
            Match match = Regex.Match(html, "<!-- " + section + "_BEGIN -->(.*)<!-- " + section + "_END -->", RegexOptions.Singleline);
            if (match.Success)
            {
                html = html.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// 書式 &lt;!-- 名前.Begin 書式 名前.End --&gt; を探す（Groups[1] が書式）
        /// </summary>
        protected static Match MatchFormat(string html, string format)
        {
            // Groups[1] is the reusable block body; the greedy group ends at the last End marker
            // of that name, and the dots in the name act as regex wildcards.
            return Regex.Match(html, "<!-- " + format + ".Begin(.*)" + format + ".End -->", RegexOptions.Singleline);
        }

        /// <summary>
        /// &lt;![CDATA[接頭辞.キー]]&gt; を value(キー) をエスケープした文字列で置き換える。null の場合は、そのまま残す。
        /// </summary>
        protected static string Fill(string format, string prefix, Func<string, string> value)
        {
            // The lazy group stops at the first ]]>, so several placeholders on one line are
            // handled separately; with prefix "System.Storage", the placeholder
            // System.Storage.Name passes key "Name". A null result keeps the placeholder text
            // unchanged.
            return Regex.Replace(format, @"<!\[CDATA\[" + Regex.Escape(prefix) + @"\.(.*?)\]\]>", match =>
            {
                string text = value(match.Groups[1].Value);
                return (text == null) ? match.Value : MhtmlFile.ToEscapeString(text);
            });
        }

        /// <summary>
        /// メニューの項目を追加する（Menu.Item の書式の前に挿入する）
        /// </summary>
        protected static void AddMenu(ref string html, string item, string label)
        {
            // Inserting at the block's start puts each entry before the block, so entries
            // accumulate in call order and the block remains for the next call; item is escaped,
            // label is inserted as given.
            Match matchMenu = Regex.Match(html, "<!-- Menu.Item.Begin(.*)Menu.Item.End -->", RegexOptions.Singleline);
            if (matchMenu.Success)
            {
                string menuContents = matchMenu.Groups[1].Value;
                menuContents = menuContents.Replace("<![CDATA[Menu.Item]]>", MhtmlFile.ToEscapeString(item));
                menuContents = menuContents.Replace("<![CDATA[Menu.Item.Label]]>", label);
                html = html.Insert(matchMenu.Index, menuContents);
            }
        }

        /// <summary>
        /// 系列毎に折れ線を引いたグラフを PNG でレポートに追加する
        /// </summary>
        /// <param name="lines">凡例, 系列</param>
        /// <param name="font">文字のフォント（ファミリーのみ使う）。null の場合は、既定のフォント</param>
        /// <returns>レポート内のファイル名</returns>
        protected static string AddChart(MhtmlFile mhtmlFile, string title, Dictionary<string, ChartDataCreator.ChartData> lines, DateTime beginDateTime, DateTime endDateTime, Font font)
        {
            Rectangle plot = new Rectangle(50, 24, 420, 170);
            double begin = beginDateTime.ToOADate();
            // Forces a span of at least one hour (1/24 day as an OLE Automation date), so the x
            // scaling never divides by zero when begin equals end.
            double end = Math.Max(endDateTime.ToOADate(), begin + 1.0 / 24);
            double max = 0;
            foreach (ChartDataCreator.ChartData line in lines.Values)
            {
                foreach (DataPoint point in line.ChartSeries.Points)
                {
                    max = Math.Max(max, point.YValues[0]);
                }
            }
            // Adds 10% headroom: a peak of 50 gives an axis top of 55 and grid labels 0, 13.75,
            // 27.5, 41.25 and 55; with no positive value the axis runs from 0 to 1.
            max = (max > 0) ? max * 1.1 : 1;

            string filePath = Path.GetTempFileName();
            using (Bitmap bitmap = new Bitmap(640, 230))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font textFont = new Font((font != null) ? font.FontFamily : FontFamily.GenericSansSerif, 8f))
            {
                graphics.Clear(Color.White);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.DrawString(title, textFont, Brushes.Black, plot.Left, 4);
                for (int i = 0; i <= 4; i++)
                {
                    float y = plot.Bottom - plot.Height * i / 4f;
                    graphics.DrawLine(Pens.LightGray, plot.Left, y, plot.Right, y);
                    graphics.DrawString((max * i / 4).ToString("0.##"), textFont, Brushes.Black, 2, y - 7);
                }
                for (int i = 0; i <= 4; i++)
                {
                    float x = plot.Left + plot.Width * i / 4f;
                    graphics.DrawString(DateTime.FromOADate(begin + (end - begin) * i / 4).ToString("MM/dd HH:mm"), textFont, Brushes.Black, x - 30, plot.Bottom + 4);
                }
                graphics.DrawRectangle(Pens.Gray, plot);

                int index = 0;
                foreach (KeyValuePair<string, ChartDataCreator.ChartData> line in lines)
                {
                    using (Pen pen = new Pen(COLOR_TABLE[index % COLOR_TABLE.Length], 1.5f))
                    {
                        List<PointF> points = new List<PointF>();
                        foreach (DataPoint point in line.Value.ChartSeries.Points)
                        {
                            // Maps the date to x and the value to y, with y inverted because
                            // bitmap y grows downward; a value equal to max lands on plot.Top.
                            points.Add(new PointF(plot.Left + (float)((point.XValue - begin) / (end - begin) * plot.Width), plot.Bottom - (float)(point.YValues[0] / max * plot.Height)));
                        }
                        // DrawLines needs at least two points, so a series with one point or none
                        // shows only its legend entry.
                        if (points.Count > 1)
                        {
                            graphics.DrawLines(pen, points.ToArray());
                        }
                        // 凡例
                        float y = plot.Top + 6 + index * 14;
                        // Legend rows are 14 px apart, starting just below the plot top, each in
                        // its series' colour.
                        graphics.DrawLine(pen, plot.Right + 10, y, plot.Right + 24, y);
                        graphics.DrawString(line.Key, textFont, Brushes.Black, plot.Right + 28, y - 7);
                    }
                    index++;
                }
                bitmap.Save(filePath, ImageFormat.Png);
            }
            // The part is added from a file path, so the PNG goes through a temporary file, which
            // is deleted afterwards; only the bare file name is returned for the HTML reference.
            mhtmlFile.Add(filePath, "image/png");
            File.Delete(filePath);
            return Path.GetFileName(filePath);
        }
    }
}
