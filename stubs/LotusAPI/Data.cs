// Stand-in for the vendor's LotusAPI.Data: SQLite databases (Mono.Data.Sqlite), tables, rows and
// queries. SQL Server cannot run here, so SqlExpressDatabase keeps its tables in a SQLite file.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace LotusAPI.Data
{
    public abstract class Column
    {
        public string Name { get; }
        public object Default { get; }
        protected Column(string name, object dflt) { Name = name; Default = dflt; }
        internal abstract string SqlType { get; }
        /// <summary>Type of the cells a query gives back.</summary>
        internal virtual Type ValueType => typeof(string);
        /// <summary>Display format of the cells, or null.</summary>
        internal string Format { get; set; }
        internal static string NotNull(bool b) => b ? " NOT NULL" : "";
    }

    public class IntColumn : Column
    {
        readonly bool _pk;
        internal bool AutoIncrement { get; }
        public IntColumn(string name, int dflt, bool primaryKey, bool autoIncrement) : base(name, dflt) { _pk = primaryKey; AutoIncrement = autoIncrement; }
        internal override string SqlType => "INTEGER" + (_pk ? " PRIMARY KEY" : "") + (AutoIncrement ? " AUTOINCREMENT" : "");
        internal override Type ValueType => typeof(long);
    }

    public class DatetimeColumn : Column
    {
        public DatetimeColumn(string name, DateTime dflt, string format) : base(name, dflt) { Format = format; }
        internal override string SqlType => "DATETIME";
        internal override Type ValueType => typeof(DateTime);
    }

    public class CharColumn : Column
    {
        readonly string _type;
        public CharColumn(string name, string dflt, int length, bool notNull) : base(name, dflt) { _type = $"CHAR({length})" + NotNull(notNull); }
        internal override string SqlType => _type;
    }

    public class FloatColumn : Column
    {
        public FloatColumn(string name, float dflt, string format) : base(name, dflt) { Format = format; }
        internal override string SqlType => "FLOAT";
        internal override Type ValueType => typeof(double);
    }

    public class TextColumn : Column
    {
        readonly bool _notNull;
        public TextColumn(string name, string dflt, bool notNull) : base(name, dflt) { _notNull = notNull; }
        internal override string SqlType => "TEXT" + NotNull(_notNull);
    }

    /// <summary>A row of a table: one cell per column, filled with the defaults.</summary>
    public class Row
    {
        internal readonly Dictionary<string, object> Cells = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public object this[string column]
        {
            get => Cells[column];
            set { if (!Cells.ContainsKey(column)) throw new ArgumentException($"No column [{column}]"); Cells[column] = value; }
        }
    }

    public class Table
    {
        public Table(string name, Column[] columns) { Name = name; Columns = columns; }
        public string Name { get; }
        public Column[] Columns { get; }
        /// <summary>The database the table was added to.</summary>
        internal SqliteDatabase Db { get; set; }

        internal Column Find(string name) => Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException($"Table [{Name}] has no column [{name}]");

        public Row NewRow()
        {
            var row = new Row();
            foreach (var c in Columns) row.Cells[c.Name] = c.Default;
            return row;
        }

        /// <summary>Inserts the row's cells, except the auto-numbered ones, as parameters.</summary>
        public void InsertRow(Row row)
        {
            if (Db == null) throw new InvalidOperationException($"Table [{Name}] is not in a database");
            var cols = Columns.Where(c => !(c is IntColumn i && i.AutoIncrement)).ToArray();
            Db.Execute($"INSERT INTO [{Name}] ({string.Join(",", cols.Select(c => $"[{c.Name}]"))}) VALUES ({string.Join(",", cols.Select((c, i) => "@p" + i))})",
                cols.Select((c, i) => ("@p" + i, row.Cells[c.Name])).ToArray());
        }
    }

    /// <summary>Conditions for a query's table; values are bound as parameters when the query runs.</summary>
    public class QueryCondition
    {
        readonly Table _table;
        readonly Dictionary<string, string> _names = new Dictionary<string, string>();
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        internal QueryCondition(Table table) { _table = table; }

        /// <summary>"[column] = @cN", where @cN stands for the value.</summary>
        public string Equal(string column, string value)
        {
            var col = _table.Find(column).Name;
            lock (Values)
            {
                if (!_names.TryGetValue(value ?? "", out var name))
                {
                    _names[value ?? ""] = name = "@c" + _names.Count;
                    Values[name] = value ?? "";
                }
                return $"[{col}] = {name}";
            }
        }
    }

    public class CommonQuery
    {
        public CommonQuery(Table table) { Table = table; Condition = new QueryCondition(table); }
        public Table Table { get; }
        public string DateColumnName { get; set; }
        public string ResultColumnName { get; set; }
        public QueryCondition Condition { get; }

        /// <summary>Rows dated from the start of today + fromDay up to the start of today + toDay, newest first.</summary>
        public DataTable GetRecordsFromDay(int fromDay, int toDay, string[] conditions, string[] columns)
            => GetRecords(DateTime.Today.AddDays(fromDay), DateTime.Today.AddDays(toDay), conditions, columns);

        /// <summary>Rows dated in [from, to), newest first.</summary>
        internal DataTable GetRecords(DateTime from, DateTime to, string[] conditions, string[] columns)
        {
            var date = Table.Find(DateColumnName ?? "").Name;
            return Select(columns, (conditions ?? new string[0]).Append($"[{date}] >= @from AND [{date}] < @to"),
                new (string, object)[] { ("@from", from), ("@to", to) }, -1);
        }

        /// <summary>The count newest rows, newest first.</summary>
        public DataTable GetLastRecords(int count, string[] conditions, string[] columns)
            => Select(columns, conditions ?? new string[0], new (string, object)[0], count);

        DataTable Select(string[] columns, IEnumerable<string> conds, (string, object)[] prms, int limit)
        {
            var cols = columns == null || columns.Length == 0 ? Table.Columns : columns.Select(Table.Find).ToArray();
            var where = conds.Where(c => !string.IsNullOrWhiteSpace(c)).Select(c => $"({c})").ToList();
            string order = DateColumnName != null ? $"[{Table.Find(DateColumnName).Name}] DESC, rowid DESC" : "rowid DESC";
            string sql = $"SELECT {string.Join(",", cols.Select(c => $"[{c.Name}]"))} FROM [{Table.Name}]"
                + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "") + $" ORDER BY {order} LIMIT @limit";
            var all = prms.Append(("@limit", limit)).ToList();
            lock (Condition.Values)
                foreach (Match m in Regex.Matches(sql, @"@c\d+"))
                    if (Condition.Values.TryGetValue(m.Value, out var v)) all.Add((m.Value, v));

            var dt = new DataTable(Table.Name);
            foreach (var c in cols) dt.Columns.Add(c.Name, c.ValueType).ExtendedProperties["Format"] = c.Format;
            using (var con = Table.Db.Open())
            using (var cmd = SqliteDatabase.Command(con, sql, all))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                    dt.Rows.Add(cols.Select((c, i) => r.IsDBNull(i) ? DBNull.Value : Convert.ChangeType(r.GetValue(i), c.ValueType)).ToArray());
            return dt;
        }
    }

    /// <summary>A SQLite file; every statement opens its own connection, so threads may share it.</summary>
    public class SqliteDatabase
    {
        readonly string _path;
        public SqliteDatabase(string file) { _path = file; }

        /// <summary>A relative path is taken from the working folder when the file is used.</summary>
        string FilePath => Path.GetFullPath(_path);

        internal SqliteConnection Open()
        {
            var con = new SqliteConnection($"Data Source={FilePath};Version=3;");
            con.Open();
            return con;
        }

        /// <summary>Creates the folder and the file when missing and checks that the file opens.</summary>
        public virtual bool Connect()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                using (Open()) { }
                Logger.Info($"Database connected [{FilePath}]");
                return true;
            }
            catch (Exception e) { Logger.Error($"Database [{FilePath}]: {e.Message}"); }
            return false;
        }

        /// <summary>Creates the table when the file has none of that name; failures are logged.</summary>
        public void AddTable(Table table)
        {
            table.Db = this;
            try { Execute($"CREATE TABLE IF NOT EXISTS [{table.Name}] ({string.Join(", ", table.Columns.Select(c => $"[{c.Name}] {c.SqlType}"))})"); }
            catch (Exception e) { Logger.Error($"Table [{table.Name}]: {e.Message}"); }
        }

        internal void Execute(string sql, params (string, object)[] prms)
        {
            using (var con = Open())
            using (var cmd = Command(con, sql, prms)) cmd.ExecuteNonQuery();
        }

        internal static SqliteCommand Command(SqliteConnection con, string sql, IEnumerable<(string, object)> prms)
        {
            var cmd = new SqliteCommand(sql, con);
            foreach (var (name, v) in prms)
                // Dates are kept as sortable text, so ranges compare as strings.
                cmd.Parameters.AddWithValue(name, v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff") : v is float f ? (double)f : v);
            return cmd;
        }
    }

    /// <summary>SQL Server Express stand-in: its tables go to the SQLite file "&lt;database&gt;.db" in the working folder.</summary>
    public class SqlExpressDatabase : SqliteDatabase
    {
        public SqlExpressDatabase(string server, string database, string password) : base(database + ".db") { }
    }
}
