// Stand-in for the vendor's database, dashboard and statistics views over a CommonQuery.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Abeo.Controls;

namespace LotusAPI.Data
{
    public class SimpleDatabaseView : UserControl
    {
        public event FlatListView.ItemDoubleClickEventHandler ItemDoubleClickEvent;
        public FlatListView DataView { get; } = new FlatListView();
        public Dictionary<string, string> ColumnNameMap { get; set; }
        public string[] DisplayColumns { get; set; }
        public string ModelColumnName { get; set; }
        public string ResultColumnName { get; set; }
        public CommonQuery Query { get; set; }
        public new void Update() => throw new NotImplementedException();
    }

    public class SimpleDashboardView : UserControl
    {
        public Dictionary<string, Color> ChartColorMap { get; set; }
        public CommonQuery Query { get; set; }
        public new void Update() => throw new NotImplementedException();
    }

    public class SimpleStatView : UserControl
    {
        public int BinCount { get; set; }
        public string ModelColumnName { get; set; }
        public string XLabelFormat { get; set; }
        public string YLabelFormat { get; set; }
        public CommonQuery Query { get; set; }
        public new void Update() => throw new NotImplementedException();
    }
}
