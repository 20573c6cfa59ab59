// Stand-in for the vendor's Abeo.Controls list view of table rows: a details ListView, one item per
// DataRow, rows coloured by ColorMaps, double-click gives the row.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Abeo.Controls
{
    public class FlatListView : ListView
    {
        public delegate void ItemDoubleClickEventHandler(FlatListView sender, ItemDoubleClickEventArgs e);
        public class ItemDoubleClickEventArgs : EventArgs
        {
            public ItemDoubleClickEventArgs(DataRow row) { SelectedRow = row; }
            public DataRow SelectedRow { get; }
        }
        public event ItemDoubleClickEventHandler ItemDoubleClickEvent;
        public List<ColorMap> ColorMaps { get; set; } = new List<ColorMap>();
        public DataTable Table { get; private set; }

        public FlatListView()
        {
            View = View.Details;
            FullRowSelect = true;
            GridLines = true;
            MultiSelect = false;
            HideSelection = false;
        }

        /// <summary>Shows the table's rows; columns, when given, picks and orders the columns shown.</summary>
        public void SetTable(DataTable table, string[] columns)
        {
            Table = table;
            BeginUpdate();
            try
            {
                Items.Clear();
                Columns.Clear();
                if (table == null) return;
                var cols = columns == null ? table.Columns.Cast<DataColumn>().ToArray()
                    : columns.Where(table.Columns.Contains).Select(c => table.Columns[c]).ToArray();
                foreach (var c in cols) Columns.Add(c.ColumnName, c.ColumnName, 100);
                foreach (DataRow r in table.Rows)
                {
                    var item = new ListViewItem(cols.Select(c => Text(r[c], c.ExtendedProperties["Format"] as string)).ToArray()) { Tag = r, UseItemStyleForSubItems = true };
                    var map = ColorMaps?.FirstOrDefault(m => m.ColumnName != null && table.Columns.Contains(m.ColumnName) && r[m.ColumnName]?.ToString() == m.Value);
                    if (map != null) { item.BackColor = map.BackColor; item.ForeColor = map.ForeColor; }
                    Items.Add(item);
                }
                // Each column as wide as its header or its widest cell among the first rows.
                foreach (ColumnHeader h in Columns)
                    h.Width = 16 + Items.Cast<ListViewItem>().Take(200).Select(i => i.SubItems[h.Index].Text).Append(h.Text)
                        .Max(t => TextRenderer.MeasureText(t, Font).Width);
            }
            finally { EndUpdate(); }
        }

        static string Text(object v, string format) => v is IFormattable f && format != null ? f.ToString(format, null) : v?.ToString() ?? "";

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (SelectedItems.Count > 0 && SelectedItems[0].Tag is DataRow row)
                ItemDoubleClickEvent?.Invoke(this, new ItemDoubleClickEventArgs(row));
        }
    }
}
