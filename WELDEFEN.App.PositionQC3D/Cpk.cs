/*
 * Builds a process-capability report for one measurement of one model and point. CalcStats checks
 * the selections and pulls recent rows through GetDataTable. It then takes one value per row and
 * fills both a table of statistics and a histogram chart with spec-limit markers. GetDataTable
 * picks its query by unit, either a day window or a count of the latest records. It always asks
 * for the same six columns in the order X, Y, Z0, Z1, Z2, Z3, and CalcStats reads them by that
 * position. Any failure in CalcStats ends in an error dialog and a null return.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using LotusAPI;

using LotusAPI.Data;
using Stats = LotusAPI.Statistics.Stats;

using WINFORM = System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Abeo.Controls;

using static LotusAPI.Logger;
using static LotusAPI.DialogUtils;
using static WELDEFEN.App.PositionQC3D.Global;



namespace WELDEFEN.App
{
    namespace PositionQC3D {

        public static class Cpk {

            /// <summary>
            /// Returns the rows whose MODEL column matches car_type. The six column names are built
            /// by suffixing point_id, so point "A" asks for AX, AY, AZ0, AZ1, AZ2 and AZ3. The unit
            /// is compared through ToLower, so "Days" and "DAYS" both pick the day query.
            /// </summary>
            static DataTable GetDataTable(string car_type, string point_id, int sample_cnt, string unit) {
                try {

                    if (unit.ToLower() == "days") {
                        // The count is negated before it goes to the day query, while the samples
                        // branch passes it unchanged.
                        return 
                            MyDB.Query.GetRecordsFromDay(
                                -sample_cnt, 1,
                                new string[] { MyDB.Query.Condition.Equal("MODEL",  car_type) },
                                new string[] { point_id + "X", point_id + "Y", point_id + "Z0", point_id + "Z1", point_id + "Z2", point_id + "Z3" }
                            );

                    } else if(unit.ToLower() == "samples") {

                        return
                            MyDB.Query.GetLastRecords(
                                sample_cnt,
                                new string[] { MyDB.Query.Condition.Equal("MODEL", car_type) },
                                new string[] { point_id + "X", point_id + "Y", point_id + "Z0", point_id + "Z1", point_id + "Z2", point_id + "Z3" }
                            );

                    } else {
                        // This is caught just below, logged and passed on to CalcStats.
                        throw new Exception("Invalid sample unit [" + unit + "]");
                    }

                } catch (Exception e) { Error(e.Message); throw; }
            }


            /// <summary>
            /// Checks the UI selections, then computes statistics for one parameter and redraws the
            /// chart in place. On success it returns the Name/Value table; on any failure it shows
            /// the message and returns null. Empty strings are rejected for each selection and a
            /// negative count is rejected, while zero passes this check.
            /// </summary>
            public static DataTable CalcStats(Chart chart, string car_type, string point_id, string parameter, int sample_count, string unit) {
                try {
                    if (car_type == "") {
                        throw new Exception("Please select model.");
                    }

                    if (point_id == "") {
                        throw new Exception("Please select point.");
                    }

                    if (parameter == "") {
                        throw new Exception("Please select parameter.");
                    }

                    if(sample_count < 0) {
                        throw new Exception("Invalid sample count value.(>0)");
                    }

                    if (unit == "") {
                        throw new Exception("Please select unit.");
                    }

                    // Any point_id other than "B" uses PointA's spec limits.
                    ModelConfig model = Models.Find(x => x.CarType == car_type);
                    ModelConfig.PointData target_point = model.PointA;
                    if (point_id == "B") {
                        target_point = model.PointB;
                    }


                    // A failed query or unknown unit throws out of GetDataTable, so the user sees
                    // its message in the error dialog.
                    DataTable dt_s = GetDataTable(car_type, point_id, sample_count, unit);
                    // An empty result stops here before the chart is touched, so the chart from
                    // the previous run stays on screen.
                    if(dt_s.Rows.Count == 0) {
                        throw new Exception("No result!");
                    }

                    // Example: model "M1", point "A", parameter "Z" and 30 samples give the title
                    // "M1.A.Z @ 30 samples". Titles[0] must already exist on the chart.
                    string dt_title = $"{car_type}.{point_id}.{parameter} @ {sample_count} {unit}";
                    chart.Titles[0].Text = "Error Distribution (" + dt_title + ")";

                    // Clearing first removes the previous run's series. The four names are derived
                    // from parameter, so adding them again without clearing would collide with
                    // series of the same name.
                    chart.Series.Clear();
                    chart.Series.Add(parameter);
                    chart.Series.Add(parameter + "-dist");
                    chart.Series.Add(parameter + "-LSL");
                    chart.Series.Add(parameter + "-USL");

                    var series_point = chart.Series[parameter];
                    var series_dist = chart.Series[parameter + "-dist"];
                    var series_LSL = chart.Series[parameter + "-LSL"];
                    var series_USL = chart.Series[parameter + "-USL"];


                    series_point.ChartType = SeriesChartType.Column;
                    series_dist.ChartType = SeriesChartType.Line;
                    series_dist.BorderWidth = 3;

                    series_LSL.ChartType = SeriesChartType.Line;
                    series_LSL.BorderDashStyle = ChartDashStyle.Dot;
                    series_LSL.BorderWidth = 2;

                    series_USL.ChartType = SeriesChartType.Line;
                    series_USL.BorderDashStyle = ChartDashStyle.Dot;
                    series_USL.BorderWidth = 2;

                    series_point.Color = SolarizedColorPalette.Orange;
                    series_dist.Color = SolarizedColorPalette.Blue;
                    series_LSL.Color = SolarizedColorPalette.Green;
                    series_USL.Color = SolarizedColorPalette.Red;


                    // lsl and usl come from the selected spec-limit pair, whose X holds the lower
                    // bound and Y the upper bound. The same pair also bounds the histogram range,
                    // and the bin count comes from the global setting.
                    List<double> source = new List<double>();
                    LotusAPI.Math.Point2d[] hist = null;
                    int histogram_num_of_bins = (int)Setting.CpkHistogramBinCount;
                    double lsl = 0.0, usl = 0.0;

                    // Each branch reads one column by position, following the order set in
                    // GetDataTable: X is 0, Y is 1, and Z0 to Z3 are 2 to 5. The parameter match
                    // is case-insensitive. The cast needs the cell to hold a double; any other
                    // cell value throws and ends in the error dialog.
                    if (parameter.ToLower() == "x") {
                        for (int i = 0; i < dt_s.Rows.Count; i++) {
                            DataRow dr = dt_s.Rows[i];
                            source.Add((double)(dr[0]));
                        }

                        hist = LotusAPI.Statistics.Utils.CalcHistogramEx(source.ToArray(), target_point.X_SpecLimit.X, target_point.X_SpecLimit.Y, histogram_num_of_bins, true);
                        lsl = target_point.X_SpecLimit.X;
                        usl = target_point.X_SpecLimit.Y;
                    } else if (parameter.ToLower() == "y") {
                        for (int i = 0; i < dt_s.Rows.Count; i++) {
                            DataRow dr = dt_s.Rows[i];
                            source.Add((double)(dr[1]));

                        }
                        hist = LotusAPI.Statistics.Utils.CalcHistogramEx(source.ToArray(), target_point.Y_SpecLimit.X, target_point.Y_SpecLimit.Y, histogram_num_of_bins, true);
                        lsl = target_point.Y_SpecLimit.X;
                        usl = target_point.Y_SpecLimit.Y;
                    } else if (parameter.ToLower() == "z") {
                        for (int i = 0; i < dt_s.Rows.Count; i++) {
                            DataRow dr = dt_s.Rows[i];
                            // Z is the mean of a row's four Z readings: 1.0, 1.2, 0.8 and 1.0 give
                            // 4.0 / 4 = 1.0. That mean is checked against the Z spec limits, which
                            // are separate from the Z0 to Z3 limits.
                            source.Add(((double)(dr[2]) + (double)(dr[3]) + (double)(dr[4]) + (double)(dr[5])) / 4.0);
                        }
                        hist = LotusAPI.Statistics.Utils.CalcHistogramEx(source.ToArray(), target_point.Z_SpecLimit.X, target_point.Z_SpecLimit.Y, histogram_num_of_bins, true);
                        lsl = target_point.Z_SpecLimit.X;
                        usl = target_point.Z_SpecLimit.Y;
                    } else if (parameter.ToLower() == "z0") {
                        for (int i = 0; i < dt_s.Rows.Count; i++) {
                            DataRow dr = dt_s.Rows[i];
                            source.Add((double)(dr[2]));
                        }

                        hist = LotusAPI.Statistics.Utils.CalcHistogramEx(source.ToArray(), target_point.Z0_SpecLimit.X, target_point.Z0_SpecLimit.Y, histogram_num_of_bins, true);
                        lsl = target_point.Z0_SpecLimit.X;
                        usl = target_point.Z0_SpecLimit.Y;
                    } else if (parameter.ToLower() == "z1") {
                        for (int i = 0; i < dt_s.Rows.Count; i++) {
                            DataRow dr = dt_s.Rows[i];
                            source.Add((double)(dr[3]));
                        }
                        hist = LotusAPI.Statistics.Utils.CalcHistogramEx(source.ToArray(), target_point.Z1_SpecLimit.X, target_point.Z1_SpecLimit.Y, histogram_num_of_bins, true);
                        lsl = target_point.Z1_SpecLimit.X;
                        usl = target_point.Z1_SpecLimit.Y;
                    } else if (parameter.ToLower() == "z2") {
                        for (int i = 0; i < dt_s.Rows.Count; i++) {
                            DataRow dr = dt_s.Rows[i];
                            source.Add((double)(dr[4]));

                        }
                        hist = LotusAPI.Statistics.Utils.CalcHistogramEx(source.ToArray(), target_point.Z2_SpecLimit.X, target_point.Z2_SpecLimit.Y, histogram_num_of_bins, true);
                        lsl = target_point.Z2_SpecLimit.X;
                        usl = target_point.Z2_SpecLimit.Y;
                    } else if (parameter.ToLower() == "z3") {
                        for (int i = 0; i < dt_s.Rows.Count; i++) {
                            DataRow dr = dt_s.Rows[i];
                            source.Add((double)(dr[5]));
                        }
                        hist = LotusAPI.Statistics.Utils.CalcHistogramEx(source.ToArray(), target_point.Z3_SpecLimit.X, target_point.Z3_SpecLimit.Y, histogram_num_of_bins, true);
                        lsl = target_point.Z3_SpecLimit.X;
                        usl = target_point.Z3_SpecLimit.Y;
                    }

                    // All values feed one statistics object, and both the table rows below and the
                    // curve drawn over the histogram come from it.
                    var stat = Stats.Compute(source.ToArray());
                    Debug("STAT[" + dt_title + "]:\n" + stat.ToString());

                    DataTable dt_result = new DataTable();
                    dt_result.Columns.Add("Name", typeof(string));
                    dt_result.Columns.Add("Value", typeof(string));

                    // Values are stored as text with six decimals, so a consumer needing numbers
                    // must parse them back. Cp, CpL, CpU and Cpk use the same limits that bounded
                    // the histogram, while the 3𝝈 rows depend only on the data.
                    dt_result.Rows.Add(new object[] { "Count", stat.Count.ToString() });
                    dt_result.Rows.Add(new object[] { "𝝁", stat.Mean.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "𝝈 Sample", stat.StdDevS.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "𝝈 Population", stat.StdDevP.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Median", stat.Median.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Mode", stat.Mode.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Min", stat.Min.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Max", stat.Max.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Range", stat.Range.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "MidRange", stat.MidRange.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Var.S", stat.VarianceS.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Var.P", stat.VarianceP.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "CV.S", stat.CVS.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "CV.P", stat.CVP.ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Cp", stat.ComputeCp(lsl, usl).ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "CpL", stat.ComputeCpL(lsl).ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "CpU", stat.ComputeCpU(usl).ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Cpk", stat.ComputeCpk(lsl, usl).ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Lower 3𝝈", stat.ComputeLowerLimit(3).ToString("0.000000") });
                    dt_result.Rows.Add(new object[] { "Upper 3𝝈", stat.ComputeUpperLimit(3).ToString("0.000000") });

                    // maxy tracks the tallest bin so the limit lines reach the top of the
                    // histogram. It starts at 0, so if every bin is empty the lines lie flat on
                    // the axis.
                    double maxy = 0.0;
                    Array.ForEach(hist, p => {
                        series_point.Points.AddXY(p.X, p.Y);
                        maxy = Math.Max(maxy, p.Y);

                        // The curve is sampled only at the bin X positions, so it has exactly as
                        // many points as the histogram has bins.
                        series_dist.Points.AddXY(p.X, stat.ComputeScore(p.X));
                    });

                    // Each limit is drawn as a vertical line of two points at the same X, running
                    // from 0 up to the tallest bin.
                    series_LSL.Points.AddXY(lsl, 0.0);
                    series_LSL.Points.AddXY(lsl, maxy);

                    series_USL.Points.AddXY(usl, 0.0);
                    series_USL.Points.AddXY(usl, maxy);

                    return dt_result;

                } catch (Exception e) {
                    // Every failure above, including the selection messages, is shown here and
                    // then swallowed, so callers see only the null below.
                    DialogUtils.ShowErrMsg(e.Message);
                }

                return null;
            }
        }
    }
}
