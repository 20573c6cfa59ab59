/*
 * Checks the data paths of two stations against database files in a temporary working folder. It
 * covers PositionQC3D (alias QC) Cpk statistics over inserted results, the errors Cpk.CalcStats
 * logs for bad input, and ValleNor (alias VN) Result.SaveDB rows read back through
 * MyDatabase.Query. The constructor makes that folder the current directory, sends Logger output
 * to a Logs subfolder and sets DialogUtils.Answer to true; Dispose undoes all three. WithStation
 * swaps QC.Global's static setting folder, database and models for one test body and puts them
 * back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using LotusAPI;
using LotusAPI.Math;
using LotusAPI.Robotics;
using Xunit;
using QC = WELDEFEN.App.PositionQC3D;
using VN = WELDEFEN.App.ValleNor;

namespace WELDEFEN.Tests
{
    public class DataTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "data_" + Guid.NewGuid().ToString("N"));
        readonly string _cwd = Directory.GetCurrentDirectory(), _logDir = Logger.LogDirectory;

        public DataTests()
        {
            Directory.CreateDirectory(_dir);
            // Relative paths used by the code under test, such as FDS.db, resolve inside the
            // temporary folder.
            Directory.SetCurrentDirectory(_dir);
            Logger.LogDirectory = Path.Combine(_dir, "Logs");
            DialogUtils.Answer = true;
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_cwd);
            Logger.LogDirectory = _logDir;
            DialogUtils.Answer = null;
            // If the folder cannot be deleted, the IOException is ignored so that cleanup cannot
            // change the test result.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Statistics are compared as text, so both sides must round to six decimals, e.g. the mean
        /// of 0.5, 0.25 and 1.0 becomes "0.583333".
        /// </summary>
        static string Fmt(double v) => v.ToString("0.000000");
        /// <summary>
        /// Takes the first row whose column 0 matches name and returns its column 1; First throws
        /// if the statistic is absent.
        /// </summary>
        static string Stat(DataTable t, string name) => (string)t.Rows.Cast<DataRow>().First(r => (string)r[0] == name)[1];

        /// <summary>Runs body with 002's Global on a database in the temporary folder and restores Global afterwards.</summary>
        void WithStation(Action<QC.ModelConfig> body)
        {
            // The tuple's first element is named Dir explicitly; the others take the inferred
            // names DB, Models, MyTable and Query.
            var saved = (Dir: QC.Global.SettingDir, QC.Global.DB, QC.Global.Models, QC.MyDB.MyTable, QC.MyDB.Query);
            try
            {
                QC.Global.SettingDir = Path.Combine(_dir, "settings");
                QC.Global.DB = new QC.MyDB();
                // InitDB creates database.db under the swapped SettingDir, as the next assertion
                // checks.
                QC.Global.InitDB();
                Assert.True(File.Exists(Path.Combine(_dir, "settings", "database.db")));
                var model = new QC.ModelConfig { CarType = "CT1" };
                // The X spec limits -1..2 serve as LSL and USL in the Cpk expectations.
                model.PointA.X_SpecLimit = new Point2f(-1, 2);
                // CT3 gets no rows, so a query for it can report "No result!".
                QC.Global.Models = new List<QC.ModelConfig> { model, new QC.ModelConfig { CarType = "CT3" } };
                body(model);
            }
            finally
            {
                // This runs in finally, so the static state comes back even when an assertion
                // inside body fails.
                QC.Global.SettingDir = saved.Dir; QC.Global.DB = saved.DB; QC.Global.Models = saved.Models;
                QC.MyDB.MyTable = saved.MyTable; QC.MyDB.Query = saved.Query;
            }
        }

        /// <summary>
        /// z must hold at least four values for Z0..Z3; daysAgo moves Date back from now.
        /// </summary>
        static void Insert(QC.ModelConfig m, double daysAgo, float x, params float[] z)
        {
            var r = new QC.Result(m) { Date = DateTime.Now.AddDays(-daysAgo) };
            r.PointA.P = new Point3f(x, 0, 0);
            r.PointA.Z0 = z[0]; r.PointA.Z1 = z[1]; r.PointA.Z2 = z[2]; r.PointA.Z3 = z[3];
            r.InsertDB();
        }

        /// <summary>
        /// CalcStats writes chart.Titles[0].Text, so the chart needs one title before the call.
        /// </summary>
        static Chart NewChart() { var c = new Chart(); c.Titles.Add(new Title()); return c; }

        [Fact]
        public void CpkStatsOfInsertedResultsByDaysAndBySamples()
        {
            WithStation(model =>
            {
                Insert(model, 0, 0.5f, 0.5f, 0.5f, 0.25f, 0.25f);
                Insert(model, 1, 0.25f, 1, 1, 1, 0);
                Insert(model, 2, 1.0f, 4, 4, 4, 4);
                Insert(model, 3, 9f, 0, 0, 0, 0);                               // before the day range
                Insert(new QC.ModelConfig { CarType = "CT2" }, 0, 7f, 8, 8, 8, 8); // other car type, newest

                // Last 2 days (and today): X of the first three rows, spec -1..2.
                var chart = NewChart();
                // With 2 "days", the rows from 0, 1 and 2 days ago count, the row from 3 days ago
                // does not, and CT2 is left out by car type.
                var t = QC.Cpk.CalcStats(chart, "CT1", "A", "X", 2, "days");
                double[] x = { 0.5, 0.25, 1.0 };
                // Sample standard deviation with n−1: the squared deviations 0.006944 + 0.111111 +
                // 0.173611 = 0.291667, divided by 2 and rooted, give about 0.381881.
                double mean = x.Sum() / 3, sd = Math.Sqrt(x.Sum(v => (v - mean) * (v - mean)) / 2);
                Assert.Equal("3", Stat(t, "Count"));
                Assert.Equal(Fmt(mean), Stat(t, "𝝁"));
                Assert.Equal(Fmt(sd), Stat(t, "𝝈 Sample"));
                // Cp = (USL − LSL) / 6σ = 3 / (6 × 0.381881) ≈ 1.3093.
                Assert.Equal(Fmt(3 / (6 * sd)), Stat(t, "Cp"));
                Assert.Equal(Fmt((mean + 1) / (3 * sd)), Stat(t, "CpL"));
                // CpL ≈ 1.382 and the upper side ≈ 1.237; Cpk takes the upper value because the
                // mean lies nearer USL.
                Assert.Equal(Fmt((2 - mean) / (3 * sd)), Stat(t, "Cpk"));
                Assert.Equal(Fmt(1.0), Stat(t, "Max"));
                Assert.Equal("Error Distribution (CT1.A.X @ 2 days)", chart.Titles[0].Text);
                Assert.Equal(new[] { "X", "X-dist", "X-LSL", "X-USL" }, chart.Series.Select(s => s.Name));
                // The LSL series holds two points, both at x = -1.
                Assert.Equal(new[] { -1.0, -1.0 }, chart.Series["X-LSL"].Points.Select(p => p.XValue));
                Assert.Equal(50, chart.Series["X"].Points.Count);

                // Newest 2 samples of CT1: Z is the mean of Z0..Z3, 0.375 and 0.75; spec -1..1.
                t = QC.Cpk.CalcStats(chart, "CT1", "A", "Z", 2, "samples");
                double[] z = { 0.375, 0.75 };
                // For two values the sample deviation reduces to |a − b| / √2 = 0.375 / 1.414 ≈
                // 0.265.
                mean = z.Average(); sd = Math.Abs(z[0] - z[1]) / Math.Sqrt(2);
                Assert.Equal("2", Stat(t, "Count"));
                Assert.Equal(Fmt(mean), Stat(t, "𝝁"));
                Assert.Equal(Fmt(sd), Stat(t, "𝝈 Sample"));
                Assert.Equal(Fmt((1 - mean) / (3 * sd)), Stat(t, "Cpk"));
                // The second call leaves four series, so the earlier series are replaced, not
                // added to.
                Assert.Equal(4, chart.Series.Count);
            });
        }

        [Fact]
        public void CpkErrorsReturnNullAndShowTheirMessage()
        {
            WithStation(model =>
            {
                Insert(model, 0, 0.5f, 0, 0, 0, 0);
                // The last two cases return null through an empty result: CT3 has no rows, and CT1
                // with 0 samples selects none.
                var cases = new (string car, string point, string par, int n, string unit, string msg)[]
                {
                    ("", "A", "X", 1, "days", "Please select model."),
                    ("CT1", "", "X", 1, "days", "Please select point."),
                    ("CT1", "A", "", 1, "days", "Please select parameter."),
                    ("CT1", "A", "X", -1, "days", "Invalid sample count value.(>0)"),
                    ("CT1", "A", "X", 1, "", "Please select unit."),
                    ("CT1", "A", "X", 1, "weeks", "Invalid sample unit [weeks]"),
                    ("CT3", "A", "X", 5, "samples", "No result!"),
                    ("CT1", "A", "X", 0, "samples", "No result!"),
                };
                foreach (var c in cases)
                {
                    // Deleting today's log first means the Contains check can only match the
                    // message of the current case.
                    File.Delete(Path.Combine(Logger.LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log"));
                    Assert.Null(QC.Cpk.CalcStats(NewChart(), c.car, c.point, c.par, c.n, c.unit));
                    Assert.Contains("[Error] " + c.msg, File.ReadAllText(Path.Combine(Logger.LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log")));
                }
            });
        }

        [Fact]
        public void ValleNorSaveDbRowReadsBackThroughQuery()
        {
            // Creating the database writes FDS.db into the current folder, which is the temporary
            // one.
            var db = new VN.MyDatabase("Result_T");
            Assert.True(File.Exists(Path.Combine(_dir, "FDS.db")));
            var model = new VN.CarModelConfig { Name = "M1" };
            // Data[0] always holds two OK poses; Data[1] takes its OK flag and poses from the
            // arguments.
            VN.Result Make(DateTime date, bool ok2, params (double x, double y, double z)[] shifts2)
            {
                var r = new VN.Result("LH", model) { Date = date };
                r.Data[0] = new VN.Result.VisionData { OK = true, ShiftAmount = { new RobotPose { X = 0.5, Y = -0.25, Z = 1 }, new RobotPose { X = 0.125, Z = 2 } } };
                r.Data[1] = new VN.Result.VisionData { OK = ok2, ShiftAmount = shifts2.Select(s => new RobotPose { X = s.x, Y = s.y, Z = s.z }).ToList() };
                return r;
            }
            Make(DateTime.Now.AddMinutes(-2), true).SaveDB(db);
            var ng = Make(DateTime.Now.AddMinutes(-1), false, (3, 4, 5));
            ng.SaveDB(db);

            // Rows come newest first, so rows[0] is the NG result, which was saved last.
            var rows = db.Query.GetLastRecords(5, null, null).Rows;
            Assert.Equal(2, rows.Count);
            DataRow last = rows[0], first = rows[1];
            Assert.Equal(("NG", "OK"), (last["Result"], first["Result"]));
            // An ID of 2 marks the second saved result.
            Assert.Equal(("M1", 2L), (last["Model"], (long)last["ID"]));
            // Dates are compared only down to the second.
            Assert.Equal(ng.Date.ToString("yyyy-MM-dd HH:mm:ss"), ((DateTime)last["Date"]).ToString("yyyy-MM-dd HH:mm:ss"));
            // Column names follow X/Y/Z plus data index plus pose index: X10 is Data[1]'s first
            // pose (3), and X11 reads 0 because Data[1] has only one pose.
            Assert.Equal(new[] { 0.5, -0.25, 1, 0.125, 0, 2, 3, 4, 5, 0 },
                new[] { "X00", "Y00", "Z00", "X01", "Y01", "Z01", "X10", "Y10", "Z10", "X11" }.Select(c => (double)last[c]));
            Assert.EndsWith(ng.Date.ToString("HHmmss") + "/LH", (string)last["ResultDir"]);
            // The OK result had no Data[1] poses, so its X10 is 0.
            Assert.Equal(0.0, (double)first["X10"]);
        }
    }
}
