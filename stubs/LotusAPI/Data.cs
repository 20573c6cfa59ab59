// Stand-in for the vendor's LotusAPI.Data: SQLite databases (Mono.Data.Sqlite), tables, rows and
// queries. SQL Server cannot run here, so SqlExpressDatabase keeps its tables in a SQLite file.
using System;
using System.Collections.Generic;
using System.Data;

namespace LotusAPI.Data
{
    public abstract class Column
    {
        public string Name { get; }
        public object Default { get; }
        protected Column(string name, object dflt) { Name = name; Default = dflt; }
    }

    public class IntColumn : Column
    {
        public IntColumn(string name, int dflt, bool primaryKey, bool autoIncrement) : base(name, dflt) => throw new NotImplementedException();
    }

    public class DatetimeColumn : Column
    {
        public DatetimeColumn(string name, DateTime dflt, string format) : base(name, dflt) => throw new NotImplementedException();
    }

    public class CharColumn : Column
    {
        public CharColumn(string name, string dflt, int length, bool notNull) : base(name, dflt) => throw new NotImplementedException();
    }

    public class FloatColumn : Column
    {
        public FloatColumn(string name, float dflt, string format) : base(name, dflt) => throw new NotImplementedException();
    }

    public class TextColumn : Column
    {
        public TextColumn(string name, string dflt, bool notNull) : base(name, dflt) => throw new NotImplementedException();
    }

    public class Row
    {
        public object this[string column] { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    public class Table
    {
        public Table(string name, Column[] columns) => throw new NotImplementedException();
        public string Name { get; }
        public Column[] Columns { get; }
        public Row NewRow() => throw new NotImplementedException();
        public void InsertRow(Row row) => throw new NotImplementedException();
    }

    public class QueryCondition
    {
        public string Equal(string column, string value) => throw new NotImplementedException();
    }

    public class CommonQuery
    {
        public CommonQuery(Table table) => throw new NotImplementedException();
        public Table Table { get; }
        public string DateColumnName { get; set; }
        public string ResultColumnName { get; set; }
        public QueryCondition Condition { get; }
        public DataTable GetRecordsFromDay(int fromDay, int toDay, string[] conditions, string[] columns) => throw new NotImplementedException();
        public DataTable GetLastRecords(int count, string[] conditions, string[] columns) => throw new NotImplementedException();
    }

    public class SqliteDatabase
    {
        public SqliteDatabase(string file) => throw new NotImplementedException();
        public virtual bool Connect() => throw new NotImplementedException();
        public void AddTable(Table table) => throw new NotImplementedException();
    }

    public class SqlExpressDatabase
    {
        public SqlExpressDatabase(string server, string database, string password) => throw new NotImplementedException();
        public bool Connect() => throw new NotImplementedException();
        public void AddTable(Table table) => throw new NotImplementedException();
    }
}
