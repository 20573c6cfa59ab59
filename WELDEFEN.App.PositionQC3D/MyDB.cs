/*
 * Defines the SQLite results table and connects to the database file under the settings folder.
 * The COL_ constants name each column once, and Connect uses them to build the schema, register
 * it, and create the shared Query with its date and result columns set. MyTable and Query are
 * static and stay null until a Connect succeeds; each successful Connect replaces them.
 */
using System;


using Abeo;
using Abeo.Controls;
using Abeo.Controls.Common;
using System.Windows.Forms;
using LotusAPI.Math;

using LotusAPI;
using LotusAPI.Filters;
using LotusAPI.Controls;
using LotusAPI.MV;
using LotusAPI.Controls.TypeConverter;
using LotusAPI.Controls.Editors;
using LotusAPI.Data;

using System.Drawing.Design;
using LotusAPI.HW;

namespace WELDEFEN.App.PositionQC3D
{
    public class MyDB : SqliteDatabase
    {
        public const string TBL_NAME = "RESULT";

        /// <summary>
        /// Every column except RESULT_DIR, in schema order, for display.
        /// </summary>
        public static string[] DisplayColumns = new string[] { "ID", "DATE", "MODEL", "COMMIT_CODE", "COMMIT_NO", "BODY_NO", "RESULT", "AFIT", "ADIST", "AX", "AY", "AZ0", "AZ1", "AZ2", "AZ3", "BFIT", "BDIST", "BX", "BY", "BZ0", "BZ1", "BZ2", "BZ3" };

        /// <summary>
        /// Shared by all MyDB instances and set by Connect, which Global.InitDB calls at startup.
        /// </summary>
        public static Table     MyTable { get; internal set; } = null;
        public static CommonQuery Query { get; internal set; } = null;

        public const string COL_ID          = "ID";
        public const string COL_DATE        = "DATE";
        public const string COL_MODEL       = "MODEL";
        public const string COL_COMMIT_CODE = "COMMIT_CODE";
        public const string COL_COMMIT_NO   = "COMMIT_NO";
        public const string COL_BODY_NO     = "BODY_NO";
        public const string COL_RESULT      = "RESULT";
        public const string COL_AFIT        = "AFIT";
        public const string COL_ADIST       = "ADIST";
        public const string COL_AX          = "AX";
        public const string COL_AY          = "AY";
        public const string COL_AZ0         = "AZ0";
        public const string COL_AZ1         = "AZ1";
        public const string COL_AZ2         = "AZ2";
        public const string COL_AZ3         = "AZ3";
        public const string COL_BFIT        = "BFIT";
        public const string COL_BDIST       = "BDIST";
        public const string COL_BX          = "BX";
        public const string COL_BY          = "BY";
        public const string COL_BZ0         = "BZ0";
        public const string COL_BZ1         = "BZ1";
        public const string COL_BZ2         = "BZ2";
        public const string COL_BZ3         = "BZ3";
        public const string COL_RESULT_DIR  = "RESULT_DIR";

        /// <summary>
        /// Opens the file at Global.DbFile, so SettingDir must already be initialized.
        /// </summary>
        public MyDB() : base(Global.DbFile)
        {
        }

        /// <summary>
        /// Returns true only when the base connection succeeds and the schema is registered. A base
        /// failure returns false without touching MyTable or Query; any exception is logged and
        /// also returns false.
        /// </summary>
        public override bool Connect()
        {
            try
            {
                if (base.Connect())
                {
                    // Column order matches DisplayColumns, with RESULT_DIR added last. RESULT is a
                    // two-character field, which fits the "OK" and "NG" labels. Dates use
                    // yyyy-MM-dd HH:mm:ss text, and the measurement floats use three decimals.
                    MyTable = new Table(TBL_NAME, new Column[]
                    {
                        new IntColumn          (COL_ID         , default(int  ), false, false),
                        new DatetimeColumn     (COL_DATE       , default(DateTime), "yyyy-MM-dd HH:mm:ss"),
                        new TextColumn         (COL_MODEL      , "", true),
                        new TextColumn         (COL_COMMIT_CODE, "", false),
                        new TextColumn         (COL_COMMIT_NO  , "", false),
                        new TextColumn         (COL_BODY_NO    , "", false),
                        new CharColumn         (COL_RESULT     , "", 2, true),
                        new FloatColumn        (COL_AFIT       , default(float), "0.000"),
                        new FloatColumn        (COL_ADIST      , default(float), "0.000"),
                        new FloatColumn        (COL_AX         , default(float), "0.000"),
                        new FloatColumn        (COL_AY         , default(float), "0.000"),
                        new FloatColumn        (COL_AZ0        , default(float), "0.000"),
                        new FloatColumn        (COL_AZ1        , default(float), "0.000"),
                        new FloatColumn        (COL_AZ2        , default(float), "0.000"),
                        new FloatColumn        (COL_AZ3        , default(float), "0.000"),
                        new FloatColumn        (COL_BFIT       , default(float), "0.000"),
                        new FloatColumn        (COL_BDIST      , default(float), "0.000"),
                        new FloatColumn        (COL_BX         , default(float), "0.000"),
                        new FloatColumn        (COL_BY         , default(float), "0.000"),
                        new FloatColumn        (COL_BZ0        , default(float), "0.000"),
                        new FloatColumn        (COL_BZ1        , default(float), "0.000"),
                        new FloatColumn        (COL_BZ2        , default(float), "0.000"),
                        new FloatColumn        (COL_BZ3        , default(float), "0.000"),
                        new TextColumn         (COL_RESULT_DIR , "", false),
                    });

                    AddTable(MyTable);
                    Query = new CommonQuery(MyTable);
                    // Query's date and result lookups go through these two columns.
                    Query.DateColumnName = COL_DATE;
                    Query.ResultColumnName = COL_RESULT;
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return false;
        }
    }
}
