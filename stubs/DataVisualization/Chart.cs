// Stand-in for System.Windows.Forms.DataVisualization.Charting: a chart of column and line series.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Column, Line }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public class Title
    {
        public string Text { get; set; } = "";
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double YValue { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public void AddXY(double x, double y) => throw new NotImplementedException();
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
        public Series this[string name] => Find(x => x.Name == name);
        public Series Add(string name) => throw new NotImplementedException();
    }

    public class Chart : Control
    {
        public List<Title> Titles { get; } = new List<Title>();
        public SeriesCollection Series { get; } = new SeriesCollection();
    }
}
