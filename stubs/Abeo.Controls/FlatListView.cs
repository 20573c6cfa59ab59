// Stand-in for the vendor's Abeo.Controls list view of table rows.
using System;
using System.Collections.Generic;
using System.Data;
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
        /// <summary>Shows the table's rows; columns, when given, picks and orders the columns shown.</summary>
        public void SetTable(DataTable table, string[] columns) => throw new NotImplementedException();
    }
}
