/*
 * Contains TempFolderTest, the base class that gives each test its own working folder, and the
 * PositionQC3D tests. Global.Init builds the database and settings files and centres the loaded
 * models. Result.Save lays out its folder and GetResultTable formats values. DotPinMachine sends
 * lines over a serial port, checked with a pair of pseudo terminals from socat.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using LotusAPI;
using LotusAPI.Math;
using LotusAPI.MV;
using WELDEFEN.App.PositionQC3D;
using Xunit;

namespace WELDEFEN.Tests
{
    /// <summary>Runs each test in its own temporary working folder, where the programs' relative paths land.</summary>
    public abstract class TempFolderTest : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "weldefen_" + Guid.NewGuid().ToString("N"));
        readonly string _cwd = Directory.GetCurrentDirectory();

        protected TempFolderTest()
        {
            Directory.CreateDirectory(Dir);
            // Relative setting, result and database paths of the programs resolve inside this
            // folder.
            Directory.SetCurrentDirectory(Dir);
            DialogUtils.Answer = true;
        }

        /// <summary>
        /// The base Dispose only restores the working directory and the dialog answer; the folder
        /// itself is left on disk.
        /// </summary>
        public virtual void Dispose()
        {
            Directory.SetCurrentDirectory(_cwd);
            DialogUtils.Answer = null;
        }
    }

    public class PositionQC3DTests : TempFolderTest
    {
        [Fact]
        public void InitMakesTheDatabaseAndInitializesTheModels()
        {
            string dir = Global.SettingDir;
            Directory.CreateDirectory(dir);
            File.WriteAllText($"{dir}/plane.json", "{\"Point\":{\"X\":4,\"Y\":2,\"Z\":1},\"Normal\":{\"X\":0,\"Y\":0,\"Z\":1}}");
            using (var bmp = new Bitmap(4, 4)) bmp.Save($"{dir}/mask.png");
            // A two-vertex ASCII PLY with points (0, 0, 0) and (4, 2, 0).
            File.WriteAllText($"{dir}/ref.ply", "ply\nformat ascii 1.0\nelement vertex 2\nproperty float x\nproperty float y\nproperty float z\nend_header\n0 0 0\n4 2 0\n");
            // P0 is left out and stays at the origin, which the centre (2, 1, 0) asserted below
            // depends on.
            File.WriteAllText(Global.ModelSettingFile, $"[{{\"Name\":\"M\",\"CarType\":\"CAR\",\"PointA\":{{\"RefPlaneFile\":\"{dir}/plane.json\",\"RefCloudFile\":\"{dir}/ref.ply\",\"BasePlaneMaskFile\":\"{dir}/mask.png\",\"AlignMaskFile\":\"{dir}/mask.png\",\"P1\":{{\"X\":4,\"Y\":0,\"Z\":0}},\"P2\":{{\"X\":4,\"Y\":2,\"Z\":0}},\"P3\":{{\"X\":0,\"Y\":2,\"Z\":0}}}}}}]");

            // Global.Terminate runs in finally so the state from Init is released even if an
            // assertion fails.
            Global.Init();
            try
            {
                Assert.True(File.Exists(Global.DbFile));
                Assert.Equal(0, MyDB.Query.GetLastRecords(1, null, null).Rows.Count);
                Assert.True(File.Exists(Global.GeneralSettingFile));
                var model = Assert.Single(Global.Models);
                Assert.Equal("CAR", model.CarType);
                // PointA is centred on the mean of P0..P3, (2,1,0); PointB has no files and stays unloaded.
                Assert.Equal(new Point3f(2, 1, 1), model.PointA.RefPlane.Point);
                // The cloud's first point (0, 0, 0) minus the centre.
                Assert.Equal(new Point3f(-2, -1, 0), model.PointA.RefCloud.Points[0]);
                Assert.Null(model.PointB.RefPlane);
            }
            finally { Global.Terminate(); }
        }

        [Fact]
        public void ResultIsSavedAndTabled()
        {
            var model = new ModelConfig { Name = "M1", CarType = "CAR" };
            var result = model.CreateResult();
            result.PointA.P = new Point3f(1.23456f, -2, 0);
            result.PointA.Z2 = 0.5f;
            // With both points OK the result is saved under the OK subfolder.
            result.PointA.OK = result.PointB.OK = true;
            result.Screenshot = new Bitmap(8, 8);
            result.Scene = new Pointcloud(2, 1, new[] { new Point3f(1, 2, 3), new Point3f(4, 5, 6) });
            result.Save();

            Assert.StartsWith(Global.ResultDir + "/OK/", result.MyDir);
            Assert.True(File.Exists($"{result.MyDir}/result.json"));
            Assert.Single(Directory.GetFiles(result.MyDir, "screenshot_*.jpg"));
            Assert.Equal(2, new Pointcloud(GObject.ReadPLY($"{result.MyDir}/scene.ply")).Points.Length);

            var table = result.GetResultTable();
            // Values are rounded to four decimals, e.g. 1.23456 becomes "1.2346"; Z2's 0.5 sits in
            // the sixth cell.
            Assert.Equal(new object[] { "A", "1.2346", "-2.0000", "0.0000", "0.0000", "0.5000", "0.0000" }, table.Rows[0].ItemArray);
            Assert.Equal("B", table.Rows[1][0]);
        }

        [Fact]
        public void DotPinSendsCarriageReturnTerminatedLinesAndReconnectsOnPortChange()
        {
            using (var pair1 = new PtyPair(Dir, "a"))
            using (var pair2 = new PtyPair(Dir, "b"))
            {
                var machine = new DotPinMachine();
                // Setting the port name connects at once, with no separate connect call.
                machine.Setting.PortName.Value = pair1.Port;
                Assert.True(machine.IsConnected);
                machine.SendData("AB12");
                // Each sent string is followed by a carriage return, 0x0D.
                Assert.Equal(new byte[] { (byte)'A', (byte)'B', (byte)'1', (byte)'2', 0x0D }, pair1.Read(5));

                // Changing the port connects the machine to the new port.
                machine.Setting.PortName.Value = pair2.Port;
                Assert.True(machine.IsConnected);
                machine.SendData("X");
                Assert.Equal(new byte[] { (byte)'X', 0x0D }, pair2.Read(2));
                machine.Disconnect();
                // Sending without a connection fails to the caller.
                Assert.Throws<Exception>(() => machine.SendData("Y"));
            }
        }

        /// <summary>Two linked pseudo terminals made by socat: the program opens Port, the test reads Peer.</summary>
        sealed class PtyPair : IDisposable
        {
            readonly Process _socat;
            public string Port, Peer;

            public PtyPair(string dir, string name)
            {
                Port = $"{dir}/tty{name}0";
                Peer = $"{dir}/tty{name}1";
                // socat links two raw pseudo terminals without echo and publishes them as symlinks
                // at Port and Peer.
                _socat = Process.Start("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={Peer}");
                // Waits up to about 5 s (50 × 100 ms) for both symlinks to appear.
                for (int i = 0; i < 50 && !(File.Exists(Port) && File.Exists(Peer)); i++) Thread.Sleep(100);
            }

            /// <summary>The next count bytes that reached the peer; fails after 5 s instead of hanging.</summary>
            public byte[] Read(int count)
            {
                // The blocking read runs in a task so the test can give up on it.
                var task = System.Threading.Tasks.Task.Run(() =>
                {
                    using (var s = new FileStream(Peer, FileMode.Open, FileAccess.Read))
                    {
                        var buf = new byte[count];
                        // Read may return fewer bytes than asked, so the loop keeps reading until
                        // count bytes have arrived.
                        for (int n = 0; n < count;) n += s.Read(buf, n, count - n);
                        return buf;
                    }
                });
                Assert.True(task.Wait(5000), "no data on " + Peer);
                return task.Result;
            }

            public void Dispose()
            {
                // Killing socat closes both pseudo terminals.
                _socat.Kill();
                _socat.WaitForExit();
            }
        }
    }
}
