// Stand-in for System.Windows.Forms.DataVisualization.Charting: a chart of column and line series,
// painted with its titles on auto-scaled axes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

// LotusAPI's views set the axis label formats.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LotusAPI")]

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Only column and line series exist here, while the library's SeriesChartType has many more
    /// chart types.
    /// </summary>
    public enum SeriesChartType { Column, Line }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public class Title
    {
        public string Text { get; set; } = "";
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        /// <summary>
        /// A point holds a single Y value here, while the library's DataPoint keeps its Y values in
        /// the YValues array.
        /// </summary>
        public double YValue { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        internal Control Owner;
        public void AddXY(double x, double y) { Add(new DataPoint { XValue = x, YValue = y }); Owner?.Invalidate(); }
    }

    public class Series
    {
        public Series(string name) { Name = name; }
        public string Name { get; }
        public SeriesChartType ChartType { get; set; }
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public Color Color { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : List<Series>
    {
        readonly Control _owner;
        internal SeriesCollection(Control owner) { _owner = owner; }
        /// <summary>
        /// A name that no series has gives null in this stub (List.Find), unlike the library, whose
        /// named-element indexer throws.
        /// </summary>
        public Series this[string name] => Find(x => x.Name == name);
        public Series Add(string name)
        {
            var s = new Series(name);
            s.Points.Owner = _owner;
            Add(s);
            _owner.Invalidate();
            return s;
        }
    }

    public class Chart : Control
    {
        public Chart()
        {
            Series = new SeriesCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }
        public List<Title> Titles { get; } = new List<Title>();
        public SeriesCollection Series { get; }
        internal string XLabelFormat { get; set; } = "0.###";
        internal string YLabelFormat { get; set; } = "0.###";

        /// <summary>About five round values (1, 2 or 5 times a power of ten apart) within [a, b].</summary>
        static IEnumerable<double> Ticks(double a, double b)
        {
            double raw = (b - a) / 5, mag = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(raw))), n = raw / mag;
            double step = (n < 1.5 ? 1 : n < 3 ? 2 : n < 7 ? 5 : 10) * mag, first = System.Math.Ceiling(a / step - 1e-9);
            for (int i = 0; (first + i) * step <= b + step * 1e-9; i++) yield return (first + i) * step;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using var text = new SolidBrush(ForeColor);
            float top = 4;
            foreach (var t in Titles)
            {
                var sz = g.MeasureString(t.Text, Font);
                g.DrawString(t.Text, Font, text, (Width - sz.Width) / 2, top);
                top += sz.Height + 2;
            }
            var pts = Series.SelectMany(s => s.Points).ToList();
            if (pts.Count == 0) return;

            // Columns are as wide as the closest two X values of their series.
            double colW = Series.Where(s => s.ChartType == SeriesChartType.Column).Select(s =>
            {
                var xs = s.Points.Select(p => p.XValue).Distinct().OrderBy(x => x).ToArray();
                return xs.Length > 1 ? Enumerable.Range(1, xs.Length - 1).Min(i => xs[i] - xs[i - 1]) : 1;
            }).DefaultIfEmpty(0).Min();
            double x0 = pts.Min(p => p.XValue) - colW / 2, x1 = pts.Max(p => p.XValue) + colW / 2;
            double y0 = System.Math.Min(0, pts.Min(p => p.YValue)), y1 = System.Math.Max(0, pts.Max(p => p.YValue)) * 1.05;
            if (x1 <= x0) { x0 -= 1; x1 += 1; }
            if (y1 <= y0) y1 = y0 + 1;
            var area = new RectangleF(70, top + 10, System.Math.Max(10, Width - 90), System.Math.Max(10, Height - top - 45));
            float X(double x) => (float)(area.Left + (x - x0) / (x1 - x0) * area.Width);
            float Y(double y) => (float)(area.Bottom - (y - y0) / (y1 - y0) * area.Height);

            using var axis = new Pen(ForeColor);
            g.DrawRectangle(axis, area.X, area.Y, area.Width, area.Height);
            foreach (var v in Ticks(x0, x1))
            {
                string l = v.ToString(XLabelFormat);
                g.DrawLine(axis, X(v), area.Bottom, X(v), area.Bottom + 4);
                g.DrawString(l, Font, text, X(v) - g.MeasureString(l, Font).Width / 2, area.Bottom + 6);
            }
            foreach (var v in Ticks(y0, y1))
            {
                string l = v.ToString(YLabelFormat);
                var sz = g.MeasureString(l, Font);
                g.DrawLine(axis, area.Left - 4, Y(v), area.Left, Y(v));
                g.DrawString(l, Font, text, area.Left - 6 - sz.Width, Y(v) - sz.Height / 2);
            }

            foreach (var s in Series)
            {
                // A series left without a colour is always drawn SteelBlue here, while the library
                // picks each such series a different colour from its palette.
                var color = s.Color.IsEmpty ? Color.SteelBlue : s.Color;
                if (s.ChartType == SeriesChartType.Column)
                {
                    using var b = new SolidBrush(color);
                    float w = System.Math.Max(1, (float)(colW * 0.8 / (x1 - x0) * area.Width));
                    foreach (var p in s.Points)
                    {
                        float a = Y(0), c = Y(p.YValue);
                        g.FillRectangle(b, X(p.XValue) - w / 2, System.Math.Min(a, c), w, System.Math.Abs(a - c));
                    }
                }
                else if (s.Points.Count > 1)
                {
                    using var pen = new Pen(color, s.BorderWidth);
                    pen.DashStyle = s.BorderDashStyle switch
                    {
                        ChartDashStyle.Dash => DashStyle.Dash, ChartDashStyle.DashDot => DashStyle.DashDot,
                        ChartDashStyle.DashDotDot => DashStyle.DashDotDot, ChartDashStyle.Dot => DashStyle.Dot, _ => DashStyle.Solid,
                    };
                    g.DrawLines(pen, s.Points.Select(p => new PointF(X(p.XValue), Y(p.YValue))).ToArray());
                }
            }
        }
    }
}
