/*
 * Runs the ValleNor LH station end to end. The test builds a settings folder with CloudMaker
 * scans, calibration, config, robot address, IO map and models, opens FormMain against a
 * RobotSimProcess and drives it with input bytes sent to the simulator. It checks that signals are
 * ignored in manual mode. After switching to auto, a model byte and then a position byte trigger a
 * scan, which writes shifts into robot position variables from 10, sets an OK or NG output byte
 * and saves a database row with result files. Field, Raise and PumpUntil come from ValleNorTests.
 */
using System.IO;
using System.Linq;
using LotusAPI;
using LotusAPI.HW;
using LotusAPI.Math;
using WELDEFEN.App.ValleNor;
using WELDEFEN.App.ValleNor.UI;
using Xunit;
using static WELDEFEN.Tests.ValleNorTests;

namespace WELDEFEN.Tests
{
    public class InspectionTests : TempFolderTest
    {
        /// <summary>
        /// The LH station of the main window, its robot in RobotSim, its scanner fed with two scans
        /// whose holes moved by (1, -2, 0) mm and then by (6, 4, 0) mm. The calibration turns scanner
        /// axes by 90 degrees about z, so the robot shifts are (2, 1, 0) (inside +-3: OK) and (-4, 6, 0) (NG).
        /// </summary>
        [Fact]
        public void RobotSignalsRunTheInspectionAndKeepItsResult()
        {
            // The form is disposed before the simulator because its using block is nested inside.
            using (var sim = new RobotSimProcess())
            {
                string dir = Global.Settings.SettingDir + "/LH";
                Directory.CreateDirectory(dir);
                var dec = CloudMaker.Decoder();
                // The plate lies at z = 300 with its normal pointing along -z.
                var plane = new Plane3f(new Point3f(0, 0, 300), new Vector3f(0, 0, -1));
                Point3f h1 = new Point3f(-20, 10, 300), h2 = new Point3f(25, -15, 300);
                Point3f Moved(Point3f p, float x, float y) => new Point3f(p.X + x, p.Y + y, p.Z);
                // model.asd holds the plate with both holes at their taught positions.
                CloudMaker.Write(CloudMaker.Plate(dec, plane, 6, h1, h2), dir + "/model.asd");
                // The scanner file lists ok.asd and then ng.asd, and the two inspections below
                // take those scans in that order.
                CloudMaker.ScannerFile(dir + "/scanner.json", dec, "Default",
                    CloudMaker.Write(CloudMaker.Plate(dec, plane, 6, Moved(h1, 1, -2), Moved(h2, 1, -2)), dir + "/ok.asd"),
                    CloudMaker.Write(CloudMaker.Plate(dec, plane, 6, Moved(h1, 6, 4), Moved(h2, 6, 4)), dir + "/ng.asd"));
                // The 4×4 matrix turns scanner axes 90° about z; shifts are vectors, so the
                // translation has no effect. For example, (1, -2, 0) maps to (−1·−2, 1·1, 0) = (2,
                // 1, 0), and (6, 4, 0) maps to (−4, 6, 0).
                File.WriteAllText(dir + "/calib.json", "{\"X\":[[0,-1,0,500],[1,0,0,0],[0,0,1,200],[0,0,0,1]]}");
                // With limits of ±3 on each axis, (2, 1, 0) passes, while (−4, 6, 0) is outside on
                // both X and Y.
                File.WriteAllText(dir + "/config.json", $"{{\"RobotScannerCalibDataFile\":\"{dir}/calib.json\",\"ScannerSettingFile\":\"{dir}/scanner.json\",\"ScannerSignature\":\"{CloudMaker.Signature}\",\"AutoConnect\":true," +
                    "\"LowerShiftLimit\":{\"X\":-3,\"Y\":-3,\"Z\":-3},\"UpperShiftLimit\":{\"X\":3,\"Y\":3,\"Z\":3}}");
                File.WriteAllText(dir + "/robot.json", $"{{\"IP\":\"127.0.0.1\",\"Port\":{sim.Port}}}");
                // Inputs 1 and 2 carry the model and position signals; outputs 1 and 2 carry OK
                // and NG, and the output byte values 1 and 2 checked below line up with them.
                JsonUtils.ToJson(new PinMap { Pins = { new PinInfo { Func = PinFunc.INPUT, Index = 1, Name = "MODEL0" }, new PinInfo { Func = PinFunc.INPUT, Index = 2, Name = "P0" },
                    new PinInfo { Func = PinFunc.OUTPUT, Index = 1, Name = "OK" }, new PinInfo { Func = PinFunc.OUTPUT, Index = 2, Name = "NG" } } }).Save(dir + "/iomap.json");
                // ShiftVariableStartNumber 10 with two ROIs puts the hole shifts into robot
                // positions 10 and 11.
                File.WriteAllText(dir + "/models.json", $"[{{\"Name\":\"MODEL0\",\"ShiftVariableStartNumber\":10,\"ScanPositions\":[{{\"Name\":\"P0\",\"HoleLocatorConfig\":{{\"ModelFile\":\"{dir}/model.asd\",\"ROIs\":[" +
                    "{\"ROI\":{\"X\":45,\"Y\":55,\"Width\":30,\"Height\":30},\"SearchRegion\":{\"X\":20,\"Y\":30,\"Width\":70,\"Height\":75}}," +
                    "{\"ROI\":{\"X\":90,\"Y\":30,\"Width\":30,\"Height\":30},\"SearchRegion\":{\"X\":90,\"Y\":5,\"Width\":65,\"Height\":75}}]}}]}]");

                using (var form = new FormMain())
                {
                    form.Show();
                    var station = Field<FDSView>(form, "fds_LH");
                    try
                    {
                        // In MANUAL a signal is not acted on.
                        sim.Send("B 0 1");
                        System.Threading.Thread.Sleep(700);
                        sim.Send("B 0 2");
                        System.Threading.Thread.Sleep(700);
                        // Output byte 1 stays 0: no inspection ran.
                        Assert.Equal(0, sim.GetByte(1));

                        // A double click on the auto/manual label switches the station to auto.
                        Raise(Field<Abeo.Controls.Roundable.RoundBlinkLabel>(form, "lblAutoManual"), "OnDoubleClick");
                        sim.Send("B 0 1");
                        PumpUntil(() => Field<Abeo.Controls.FlatLabel>(form, "lblCarName").Text.EndsWith("MODEL0"));
                        sim.Send("B 0 2");
                        // The pump waits until the first inspection's row is in the database.
                        PumpUntil(() => station.DB.Query.GetLastRecords(1, null, null).Rows.Count == 1);
                        Assert.Equal(1, sim.GetByte(1));
                        for (int i = 10; i < 12; i++)
                        {
                            var p = sim.GetPosition(i);
                            Assert.Equal((2.0, 1.0, 0.0), (System.Math.Round(p.X, 3), System.Math.Round(p.Y, 3), System.Math.Round(p.Z, 3)));
                        }
                        var row = station.DB.Query.GetLastRecords(1, null, null).Rows[0];
                        Assert.Equal("OK", row["Result"]);
                        // Both holes moved the same way, so both poses hold the rotated shift (2,
                        // 1, 0).
                        Assert.Equal(new[] { 2.0, 1.0, 0.0, 2.0, 1.0, 0.0 }, new[] { "X00", "Y00", "Z00", "X01", "Y01", "Z01" }.Select(x => System.Math.Round((double)row[x], 3)));
                        string result = (string)row["ResultDir"];
                        // Each inspection folder holds one cloud, one result JSON and one
                        // screenshot.
                        Assert.Equal(new[] { "cloud_00.asd", "result_00.json", "screenshot.png" }, Directory.GetFiles(result).Select(Path.GetFileName).OrderBy(x => x));

                        // The poller sees a byte every 200 ms, so each signal is held longer than that.
                        sim.Send("B 0 1");
                        System.Threading.Thread.Sleep(700);
                        sim.Send("B 0 2");
                        PumpUntil(() => station.DB.Query.GetLastRecords(2, null, null).Rows.Count == 2);
                        Assert.Equal(2, sim.GetByte(1));
                        // Position 10 still holds the OK shift, so the NG inspection did not
                        // overwrite it.
                        Assert.Equal(2.0, System.Math.Round(sim.GetPosition(10).X, 3));
                        Assert.Equal("NG", station.DB.Query.GetLastRecords(1, null, null).Rows[0]["Result"]);
                    }
                    finally { station.Prog.InputPoller.Stop(); }
                }
            }
        }
    }
}
