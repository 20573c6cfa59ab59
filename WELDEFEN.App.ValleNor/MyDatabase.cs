/*
 * Defines a results table in a local SQL Server Express database, together with a query helper
 * bound to that table. The constructor first connects. It then declares the columns: ID, date,
 * model, result, 36 float columns holding X, Y and Z for indexes 00–05 and 10–15, and a result
 * directory text column. Finally it registers the table and points the query helper at the Date
 * and Result columns. A failed connection is only logged, and the table and query are still built
 * afterwards.
 */
using LotusAPI;
using LotusAPI.Data;
using System;

namespace WELDEFEN.App.ValleNor
{
    public class MyDatabase : SqlExpressDatabase
    {
        /// <summary>
        /// Column names. The same strings name the columns in the table definition and in
        /// DisplayedColumns.
        /// </summary>
        public const string COL_ID = "ID";
        public const string COL_DATE = "Date";
        public const string COL_MODEL = "Model";
        public const string COL_SEQNO = "SeqNo";
        public const string COL_RESULT = "Result";
        /// <summary>
        /// Coordinate columns come in X/Y/Z triples. Their two digits run 00–05 and 10–15, giving
        /// twelve triples and 36 columns in all.
        /// </summary>
        public const string COL_X00 = "X00";
        public const string COL_Y00 = "Y00";
        public const string COL_Z00 = "Z00";
        public const string COL_X01 = "X01";
        public const string COL_Y01 = "Y01";
        public const string COL_Z01 = "Z01";
        public const string COL_X02 = "X02";
        public const string COL_Y02 = "Y02";
        public const string COL_Z02 = "Z02";
        public const string COL_X03 = "X03";
        public const string COL_Y03 = "Y03";
        public const string COL_Z03 = "Z03";
        public const string COL_X04 = "X04";
        public const string COL_Y04 = "Y04";
        public const string COL_Z04 = "Z04";
        public const string COL_X05 = "X05";
        public const string COL_Y05 = "Y05";
        public const string COL_Z05 = "Z05";
        public const string COL_X10 = "X10";
        public const string COL_Y10 = "Y10";
        public const string COL_Z10 = "Z10";
        public const string COL_X11 = "X11";
        public const string COL_Y11 = "Y11";
        public const string COL_Z11 = "Z11";
        public const string COL_X12 = "X12";
        public const string COL_Y12 = "Y12";
        public const string COL_Z12 = "Z12";
        public const string COL_X13 = "X13";
        public const string COL_Y13 = "Y13";
        public const string COL_Z13 = "Z13";
        public const string COL_X14 = "X14";
        public const string COL_Y14 = "Y14";
        public const string COL_Z14 = "Z14";
        public const string COL_X15 = "X15";
        public const string COL_Y15 = "Y15";
        public const string COL_Z15 = "Z15";
        public const string COL_RESULT_DIR = "ResultDir";


        /// <summary>
        /// Lists exactly the columns of MyTable, in the same order, so a new column has to be added
        /// to both lists.
        /// </summary>
        public static string[] DisplayedColumns = new string[]
        {
                COL_ID,
                COL_DATE,
                COL_MODEL,
                COL_RESULT,
                COL_X00,
                COL_Y00,
                COL_Z00,
                COL_X01,
                COL_Y01,
                COL_Z01,
                COL_X02,
                COL_Y02,
                COL_Z02,
                COL_X03,
                COL_Y03,
                COL_Z03,
                COL_X04,
                COL_Y04,
                COL_Z04,
                COL_X05,
                COL_Y05,
                COL_Z05,
                COL_X10,
                COL_Y10,
                COL_Z10,
                COL_X11,
                COL_Y11,
                COL_Z11,
                COL_X12,
                COL_Y12,
                COL_Z12,
                COL_X13,
                COL_Y13,
                COL_Z13,
                COL_X14,
                COL_Y14,
                COL_Z14,
                COL_X15,
                COL_Y15,
                COL_Z15,
                COL_RESULT_DIR
        };
        /// <summary>
        /// Both properties are set only inside this assembly and are filled by the constructor.
        /// </summary>
        public Table MyTable { get; internal set; } = null;
        public CommonQuery Query { get; internal set; } = null;

        /// <summary>
        /// tblname is the table name. FDSProg passes "Result_" plus its identifier, e.g.
        /// "Result_FDS".
        /// </summary>
        public MyDatabase(string tblname)
            : base("localhost\\SQLEXPRESS", "FDS", "")
        {
            Logger.Info($"Table name = [{tblname}]");
            // A connection failure is only logged, and the table definition below still runs.
            if (!this.Connect()) Logger.Error("Failed to connect!");
            // Dates use the "yyyy-MM-dd HH:mm:ss" pattern, which gives a 24-hour time with
            // seconds. Float columns use the "0.000" format, so 12.3456 shows as 12.346. The
            // column order here matches DisplayedColumns, ending with the result directory text.
            this.MyTable = new Table(tblname, new Column[]{
                new IntColumn(COL_ID, 0, true, true),
                new DatetimeColumn(COL_DATE, DateTime.MinValue, "yyyy-MM-dd HH:mm:ss"),
                new CharColumn(COL_MODEL, "", 16, true),
                new CharColumn(COL_RESULT, "", 2, true),
                new FloatColumn(COL_X00, 0, "0.000"),
                new FloatColumn(COL_Y00, 0, "0.000"),
                new FloatColumn(COL_Z00, 0, "0.000"),
                new FloatColumn(COL_X01, 0, "0.000"),
                new FloatColumn(COL_Y01, 0, "0.000"),
                new FloatColumn(COL_Z01, 0, "0.000"),
                new FloatColumn(COL_X02, 0, "0.000"),
                new FloatColumn(COL_Y02, 0, "0.000"),
                new FloatColumn(COL_Z02, 0, "0.000"),
                new FloatColumn(COL_X03, 0, "0.000"),
                new FloatColumn(COL_Y03, 0, "0.000"),
                new FloatColumn(COL_Z03, 0, "0.000"),
                new FloatColumn(COL_X04, 0, "0.000"),
                new FloatColumn(COL_Y04, 0, "0.000"),
                new FloatColumn(COL_Z04, 0, "0.000"),
                new FloatColumn(COL_X05, 0, "0.000"),
                new FloatColumn(COL_Y05, 0, "0.000"),
                new FloatColumn(COL_Z05, 0, "0.000"),
                new FloatColumn(COL_X10, 0, "0.000"),
                new FloatColumn(COL_Y10, 0, "0.000"),
                new FloatColumn(COL_Z10, 0, "0.000"),
                new FloatColumn(COL_X11, 0, "0.000"),
                new FloatColumn(COL_Y11, 0, "0.000"),
                new FloatColumn(COL_Z11, 0, "0.000"),
                new FloatColumn(COL_X12, 0, "0.000"),
                new FloatColumn(COL_Y12, 0, "0.000"),
                new FloatColumn(COL_Z12, 0, "0.000"),
                new FloatColumn(COL_X13, 0, "0.000"),
                new FloatColumn(COL_Y13, 0, "0.000"),
                new FloatColumn(COL_Z13, 0, "0.000"),
                new FloatColumn(COL_X14, 0, "0.000"),
                new FloatColumn(COL_Y14, 0, "0.000"),
                new FloatColumn(COL_Z14, 0, "0.000"),
                new FloatColumn(COL_X15, 0, "0.000"),
                new FloatColumn(COL_Y15, 0, "0.000"),
                new FloatColumn(COL_Z15, 0, "0.000"),
                new TextColumn(COL_RESULT_DIR, "", false),
            });
            // The table is registered before the query helper is built on it.
            base.AddTable(this.MyTable);
            this.Query = new CommonQuery(this.MyTable);
            // Tells the query helper which columns hold the date and the result.
            this.Query.DateColumnName = COL_DATE;
            this.Query.ResultColumnName = COL_RESULT;
        }
    }
}
