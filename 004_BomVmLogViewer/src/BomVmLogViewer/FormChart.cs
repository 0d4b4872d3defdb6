/*
 * Opens a window with one chart holding every series from the map; each entry also contributes a
 * name, used as the window title when the given title is empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BomVmCommon;

namespace BomVmLogViewer
{
    /// <summary>
    /// チャート表示ウィンドウ（センサーの履歴など）
    /// </summary>
    public class FormChart : Form
    {
        private Chart chart;

        public FormChart(ArchiveDb archiveDb, string title, Dictionary<ChartKey, ChartData> chartDataMap)
        {
            chart = new Chart();
            chart.Dock = DockStyle.Fill;
            chart.ChartAreas.Add(new ChartArea("ChartArea1"));

            List<string> names = new List<string>();
            foreach (KeyValuePair<ChartKey, ChartData> data in chartDataMap)
            {
                // センサーのキーはグループ名とセンサー名
                names.Add(data.Key.TargetName + " " + data.Key.Instance);
                // The X range is overwritten on every pass, so the entry enumerated last sets it
                // for all series.
                chart.ChartAreas[0].AxisX.Minimum = data.Value.BeginTime.ToOADate();
                chart.ChartAreas[0].AxisX.Maximum = data.Value.EndTime.ToOADate();
                chart.Series.Add(data.Value.ChartSeries);
            }
            chart.ChartAreas[0].AxisX.LabelStyle.Format = "MM/dd HH:mm";

            Controls.Add(chart);
            ClientSize = new System.Drawing.Size(640, 360);
            StartPosition = FormStartPosition.CenterParent;
            // For example, keys with TargetName A and Instance x, then B and y, give "A x, B y".
            Text = (0 < title.Length) ? title : string.Join(", ", names);
        }
    }
}
