// Stand-in for the .NET Framework chart control (System.Windows.Forms.DataVisualization.Charting),
// whose Mono build throws NotImplementedException. It holds chart areas, series and points with the
// members the suite calls, and draws each enabled series of the first area as lines.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, StackedArea, StackedColumn, Pie }

    public enum ChartValueType { Auto, DateTime }

    public enum AxisType { Primary, Secondary }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];

        public DataPoint() { }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new double[] { yValue };
        }

        public DataPoint Clone()
        {
            return new DataPoint { XValue = XValue, YValues = (double[])YValues.Clone() };
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
    }

    public class Series
    {
        public DataPointCollection Points { get; } = new DataPointCollection();
        public object Tag { get; set; }
        /// <summary>
        /// Defaults to Line here, while the library's Series defaults to Column.
        /// </summary>
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public int BorderWidth { get; set; } = 1;
        public Color Color { get; set; } = Color.Empty;
        public bool Enabled { get; set; } = true;
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        /// <summary>
        /// Stored only: drawing maps every series onto AxisY, while the library plots Secondary
        /// series against AxisY2.
        /// </summary>
        public AxisType YAxisType { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
        public bool Enabled { get; set; } = true;
    }

    public class Axis
    {
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = Control.DefaultFont;
        /// <summary>NaN: taken from the points.</summary>
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int WallWidth { get; set; }
        public int PointDepth { get; set; }
    }

    public class ChartArea
    {
        internal Chart Owner;
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();

        public ChartArea(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Only asks for a repaint here; the library also recomputes the axes' scale from the
        /// current points.
        /// </summary>
        public void RecalculateAxesScale()
        {
            Owner?.Invalidate();
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart _Owner;

        internal ChartAreaCollection(Chart owner)
        {
            _Owner = owner;
        }

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Owner = _Owner;
            base.InsertItem(index, item);
            _Owner.Invalidate();
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart _Owner;

        internal SeriesCollection(Chart owner)
        {
            _Owner = owner;
        }

        protected override void InsertItem(int index, Series item)
        {
            base.InsertItem(index, item);
            _Owner.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _Owner.Invalidate();
        }
    }

    public class Chart : Control
    {
        private static readonly Color[] Palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Crimson, Color.MediumPurple, Color.SaddleBrown, Color.HotPink, Color.Gray };

        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; }

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        /// <summary>Draws the first area's frame, its titles and each enabled series as a polyline.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            // Only the first area is drawn, and Area3DStyle is never read; the library draws every
            // area, in 3D when that is enabled.
            ChartArea area = ChartAreas[0];
            Graphics g = e.Graphics;
            Rectangle plot = new Rectangle(40, 8, Math.Max(1, Width - 56), Math.Max(1, Height - 28));
            g.DrawRectangle(Pens.Gray, plot);
            if (!string.IsNullOrEmpty(area.AxisY.Title))
                g.DrawString(area.AxisY.Title, area.AxisY.TitleFont, Brushes.Black, 2, plot.Top);

            var points = Series.Where(s => s.Enabled).SelectMany(s => s.Points).ToList();
            if (points.Count == 0) return;
            double xMin = double.IsNaN(area.AxisX.Minimum) ? points.Min(p => p.XValue) : area.AxisX.Minimum;
            double xMax = double.IsNaN(area.AxisX.Maximum) ? points.Max(p => p.XValue) : area.AxisX.Maximum;
            double yMin = double.IsNaN(area.AxisY.Minimum) ? Math.Min(0, points.Min(p => p.YValues[0])) : area.AxisY.Minimum;
            double yMax = double.IsNaN(area.AxisY.Maximum) ? points.Max(p => p.YValues[0]) : area.AxisY.Maximum;
            if (xMax <= xMin) xMax = xMin + 1;
            if (yMax <= yMin) yMax = yMin + 1;
            if (area.AxisY.LabelStyle.Enabled)
                g.DrawString(yMax.ToString("0.##"), Font, Brushes.Black, 2, plot.Top + 14);
            // X labels appear only as a first and a last date, and only when the range lies within
            // OLE Automation dates; the library labels the axis at intervals for any values.
            if (area.AxisX.LabelStyle.Enabled && xMin > 1 && xMax < 2958465)
            {
                string format = string.IsNullOrEmpty(area.AxisX.LabelStyle.Format) ? "g" : area.AxisX.LabelStyle.Format;
                g.DrawString(DateTime.FromOADate(xMin).ToString(format), Font, Brushes.Black, plot.Left, plot.Bottom + 2);
                string last = DateTime.FromOADate(xMax).ToString(format);
                g.DrawString(last, Font, Brushes.Black, plot.Right - g.MeasureString(last, Font).Width, plot.Bottom + 2);
            }

            int index = 0;
            foreach (Series series in Series)
            {
                Color color = series.Color.IsEmpty ? Palette[index % Palette.Length] : series.Color;
                index++;
                if (!series.Enabled || series.Points.Count == 0) continue;
                PointF[] line = series.Points.Select(p => new PointF(
                    plot.Left + (float)((p.XValue - xMin) / (xMax - xMin) * plot.Width),
                    plot.Bottom - (float)((p.YValues[0] - yMin) / (yMax - yMin) * plot.Height))).ToArray();
                g.SetClip(plot);
                using (Pen pen = new Pen(color, Math.Max(1, series.BorderWidth)))
                {
                    if (line.Length == 1) g.DrawRectangle(pen, line[0].X - 1, line[0].Y - 1, 2, 2);
                    else g.DrawLines(pen, line);
                }
            }
        }
    }
}
