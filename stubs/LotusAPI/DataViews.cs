// Stand-in for the vendor's database, dashboard and statistics views over a CommonQuery: rows of a
// date range, today's results per verdict, and a histogram with statistics of one column.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Abeo.Controls;

namespace LotusAPI.Data
{
    /// <summary>Rows of Query between two days, optionally of one model.</summary>
    public class SimpleDatabaseView : UserControl
    {
        public event FlatListView.ItemDoubleClickEventHandler ItemDoubleClickEvent;
        public FlatListView DataView { get; } = new FlatListView { Dock = DockStyle.Fill };
        public Dictionary<string, string> ColumnNameMap { get; set; }
        public string[] DisplayColumns { get; set; }
        public string ModelColumnName { get; set; }
        public string ResultColumnName { get; set; }
        public CommonQuery Query { get; set; }
        readonly DateTimePicker _from = ViewParts.Picker(), _to = ViewParts.Picker();
        readonly ComboBox _model = new ComboBox { Width = 160 };

        public SimpleDatabaseView()
        {
            DataView.ItemDoubleClickEvent += (s, e) => ItemDoubleClickEvent?.Invoke(s, e);
            Controls.Add(DataView);
            Controls.Add(ViewParts.Bar(Update, ViewParts.Label("From"), _from, ViewParts.Label("To"), _to, ViewParts.Label("Model"), _model));
        }

        /// <summary>Reads the rows again; an empty model box shows every model.</summary>
        public new void Update()
        {
            try
            {
                DataTable dt = Query?.GetRecords(_from.Value.Date, _to.Value.Date.AddDays(1), null, null);
                if (dt != null && ViewParts.Models(dt, ModelColumnName, _model) is string m && m != "")
                    foreach (var r in dt.Rows.Cast<DataRow>().Where(r => r[ModelColumnName].ToString() != m).ToList()) dt.Rows.Remove(r);
                DataView.SetTable(dt, DisplayColumns);
                foreach (ColumnHeader h in DataView.Columns)
                    if (ColumnNameMap != null && ColumnNameMap.TryGetValue(h.Name, out var t)) h.Text = t;
            }
            catch (Exception e) { Logger.Error(e.Message); DataView.SetTable(null, null); }
        }
    }

    /// <summary>Today's count of each verdict in Query's result column, as bars and totals.</summary>
    public class SimpleDashboardView : UserControl
    {
        public Dictionary<string, Color> ChartColorMap { get; set; }
        public CommonQuery Query { get; set; }
        List<KeyValuePair<string, int>> _counts = new List<KeyValuePair<string, int>>();

        public SimpleDashboardView() { SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true); }

        public new void Update()
        {
            try
            {
                _counts.Clear();
                if (Query?.ResultColumnName is string col)
                    _counts = Query.GetRecordsFromDay(0, 1, null, new[] { col }).Rows.Cast<DataRow>().GroupBy(r => r[0].ToString())
                        .OrderBy(g => g.Key == "OK" ? 0 : g.Key == "NG" ? 1 : 2).ThenBy(g => g.Key)
                        .Select(g => new KeyValuePair<string, int>(g.Key, g.Count())).ToList();
            }
            catch (Exception e) { Logger.Error(e.Message); }
            Invalidate();
        }

        Color ColorOf(string key) => ChartColorMap != null && ChartColorMap.TryGetValue(key, out var c) ? c
            : key == "OK" ? SolarizedColorPalette.Green : key == "NG" ? SolarizedColorPalette.Red : Color.Gray;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int total = _counts.Sum(x => x.Value);
            using var text = new SolidBrush(ForeColor);
            using var big = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold);
            g.DrawString($"{DateTime.Today:yyyy-MM-dd}   Total: {total}", big, text, 10, 10);
            float y = 20 + big.Height, h = System.Math.Max(20, System.Math.Min(60, (Height - y - 10) / System.Math.Max(1, _counts.Count) - 10));
            float label = 10 + _counts.Select(x => g.MeasureString(x.Key, big).Width).DefaultIfEmpty(0).Max() + 10;
            foreach (var kv in _counts)
            {
                g.DrawString(kv.Key, big, text, 10, y + (h - big.Height) / 2);
                float w = (Width - label - 160) * kv.Value / (float)total;
                using (var b = new SolidBrush(ColorOf(kv.Key))) g.FillRectangle(b, label, y, System.Math.Max(1, w), h);
                g.DrawString($"{kv.Value} ({100.0 * kv.Value / total:0.0}%)", big, text, label + w + 10, y + (h - big.Height) / 2);
                y += h + 10;
            }
        }
    }

    /// <summary>Histogram and statistics of one numeric column over a period, optionally of one model.</summary>
    public class SimpleStatView : UserControl
    {
        public int BinCount { get; set; } = 25;
        public string ModelColumnName { get; set; }
        public string XLabelFormat { get; set; } = "0.000";
        public string YLabelFormat { get; set; } = "0";
        public CommonQuery Query { get; set; }
        readonly DateTimePicker _from = ViewParts.Picker(), _to = ViewParts.Picker();
        readonly ComboBox _column = new ComboBox { Width = 120, DropDownStyle = ComboBoxStyle.DropDownList }, _model = new ComboBox { Width = 160 };
        readonly Chart _chart = new Chart { Dock = DockStyle.Fill };
        readonly Label _stats = new Label { Dock = DockStyle.Bottom, Height = 50 };

        public SimpleStatView()
        {
            _chart.Titles.Add(new Title());
            Controls.Add(_chart);
            Controls.Add(_stats);
            Controls.Add(ViewParts.Bar(Update, ViewParts.Label("Column"), _column, ViewParts.Label("Model"), _model,
                ViewParts.Label("From"), _from, ViewParts.Label("To"), _to));
        }

        public new void Update()
        {
            _chart.Series.Clear();
            _chart.Titles[0].Text = _stats.Text = "";
            try
            {
                var cols = Query?.Table.Columns.Where(c => c is FloatColumn).Select(c => c.Name).ToArray() ?? new string[0];
                if (!cols.SequenceEqual(_column.Items.Cast<string>()))
                {
                    _column.Items.Clear();
                    _column.Items.AddRange(cols);
                    if (cols.Length > 0) _column.SelectedIndex = 0;
                }
                if (Query == null || !(_column.SelectedItem is string col)) return;
                DateTime from = _from.Value.Date, to = _to.Value.Date.AddDays(1);
                var model = ModelColumnName == null ? "" : ViewParts.Models(Query.GetRecords(from, to, null, new[] { ModelColumnName }), ModelColumnName, _model);
                var conds = model == "" ? null : new[] { Query.Condition.Equal(ModelColumnName, model) };
                var data = Query.GetRecords(from, to, conds, new[] { col }).Rows.Cast<DataRow>().Where(r => !(r[0] is DBNull)).Select(r => Convert.ToDouble(r[0])).ToArray();
                _chart.Titles[0].Text = $"{col} {(model == "" ? "" : "[" + model + "] ")}{from:yyyy-MM-dd} ~ {to.AddDays(-1):yyyy-MM-dd}";
                if (data.Length == 0) { _stats.Text = "No data"; return; }
                var st = Statistics.Stats.Compute(data);
                double lo = st.Min, hi = st.Max > st.Min ? st.Max : st.Min + 1;
                var s = _chart.Series.Add(col);
                s.Color = SolarizedColorPalette.Blue;
                foreach (var p in Statistics.Utils.CalcHistogramEx(data, lo, hi, System.Math.Max(1, BinCount), false)) s.Points.AddXY(p.X, p.Y);
                _chart.XLabelFormat = XLabelFormat ?? "0.###";
                _chart.YLabelFormat = YLabelFormat ?? "0";
                string F(double v) => v.ToString(XLabelFormat ?? "0.###");
                _stats.Text = $"Count: {st.Count}   Mean: {F(st.Mean)}   σ(S): {F(st.StdDevS)}   Median: {F(st.Median)}   Min: {F(st.Min)}   Max: {F(st.Max)}   Range: {F(st.Range)}";
            }
            catch (Exception e) { Logger.Error(e.Message); }
        }
    }

    static class ViewParts
    {
        internal static DateTimePicker Picker() => new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 130, Value = DateTime.Today };
        internal static Label Label(string text) => new Label { Text = text, AutoSize = true, Margin = new Padding(6, 8, 2, 0) };

        /// <summary>A bar at the top with the given controls and a Search button that runs update.</summary>
        internal static Control Bar(Action update, params Control[] controls)
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            var search = new Button { Text = "Search", AutoSize = true };
            search.Click += (s, e) => update();
            bar.Controls.AddRange(controls);
            bar.Controls.Add(search);
            return bar;
        }

        /// <summary>Fills the model box with the models of the table ("" first) and gives the one typed or picked.</summary>
        internal static string Models(DataTable dt, string column, ComboBox box)
        {
            box.Enabled = column != null && dt.Columns.Contains(column);
            if (!box.Enabled) return "";
            string model = box.Text;
            box.Items.Clear();
            box.Items.Add("");
            box.Items.AddRange(dt.Rows.Cast<DataRow>().Select(r => r[column].ToString()).Distinct().OrderBy(x => x).ToArray());
            box.Text = model;
            return model;
        }
    }
}
