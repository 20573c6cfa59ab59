/*
 * These tests cover the ValleNor station app's main form and its car-model and pose settings,
 * running in the temporary folder that TempFolderTest provides. Field reads a private instance
 * field by name, Raise calls a non-public handler with EventArgs.Empty, and PumpUntil keeps the
 * WinForms message loop running while it waits. The form test toggles auto/manual mode, refuses
 * and then grants the settings page, moves the log view, watches the log folder and sets a new
 * result folder. The other tests load models after a manual scanner connect and check how many
 * poses each pose file must hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Abeo.Controls;
using Abeo.Controls.Roundable;
using LotusAPI;
using LotusAPI.Controls;
using WELDEFEN.App.ValleNor;
using WELDEFEN.App.ValleNor.UI;
using Xunit;

namespace WELDEFEN.Tests
{
    public class ValleNorTests : TempFolderTest
    {
        /// <summary>
        /// If the form renames a field, GetField returns null and this throws
        /// NullReferenceException, so the names used below must match the form's fields.
        /// </summary>
        internal static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Calls the protected On... handler directly, standing in for the user's double click with
        /// no real input.
        /// </summary>
        internal static void Raise(Control control, string method) => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        internal static void PumpUntil(Func<bool> done, int ms = 10000)
        {
            // Waits until done() is true or the time is up, whichever comes first.
            for (var end = DateTime.Now.AddMilliseconds(ms); !done() && DateTime.Now < end;)
            {
                // Lets messages queued for the form, such as timer ticks, run on this thread while
                // it waits.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Checks done() once more, so a timeout fails with "timed out" rather than returning
            // quietly.
            Assert.True(done(), "timed out");
        }

        [Fact]
        public void MainFormTogglesAutoAndMovesTheLogView()
        {
            // As Program.Main, before the main window.
            Logger.LogDirectory = Global.LogDir;
            using (var form = new FormMain())
            {
                form.Show();
                var label = Field<RoundBlinkLabel>(form, "lblAutoManual");
                var stations = new[] { Field<FDSView>(form, "fds_LH"), Field<FDSView>(form, "fds_RH") };
                // The first double click turns auto on, which hides the settings button and
                // disables each station's command panel; the second double click undoes both.
                Raise(label, "OnDoubleClick");
                Assert.True(Global.IsAuto);
                Assert.Equal("AUTO", label.Text);
                Assert.False(Field<FlatExclusiveCheckedButton>(form, "btSETTINGS").Visible);
                Assert.All(stations, x => Assert.False(x.Controls["panelCommands"].Enabled));
                Raise(label, "OnDoubleClick");
                Assert.False(Global.IsAuto);
                Assert.True(Field<FlatExclusiveCheckedButton>(form, "btSETTINGS").Visible);
                Assert.All(stations, x => Assert.True(x.Controls["panelCommands"].Enabled));

                // The settings page needs permission; refused, the home page comes back.
                var btSettings = Field<FlatExclusiveCheckedButton>(form, "btSETTINGS");
                // A false answer refuses permission, so checking the settings button leaves the
                // home button checked again.
                DialogUtils.Answer = false;
                btSettings.Checked = true;
                Assert.True(Field<FlatExclusiveCheckedButton>(form, "btHOME").Checked);
                DialogUtils.Answer = true;
                btSettings.Checked = true;
                // In WinForms, child index 0 is the front of the z-order, so the granted settings
                // panel is the page on top.
                Assert.Equal(0, form.Controls.GetChildIndex(Field<FlatPanel>(form, "panelSETTINGS")));

                // The one log view goes to the log page and back home.
                var lv = Field<LogView>(form, "lv");
                Field<FlatExclusiveCheckedButton>(form, "btLOG").PerformClick();
                // A single LogView instance is reparented between the log page and the home
                // holder, not copied.
                Assert.Same(Field<FlatPanel>(form, "panelLOG"), lv.Parent);
                Field<FlatExclusiveCheckedButton>(form, "btHOME").PerformClick();
                Assert.Same(Field<FlatPanel>(form, "panelLogHolder"), lv.Parent);

                // A logged line lands in the watched folder and stays in the view; a new log file there clears it.
                var watcher = Field<LotusAPI.Utils.LogFileWatcher>(form, "logFileWatcher");
                watcher.Interval = 50;
                Logger.Info("line");
                // The log file is named after today's date in yyyyMMdd form, inside Global.LogDir.
                Assert.Contains("line", File.ReadAllText(Global.LogDir + "/" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
                // Pumping for 300 ms gives the watcher, set to a 50 ms interval, several ticks to
                // show the line.
                var end = DateTime.Now.AddMilliseconds(300);
                PumpUntil(() => DateTime.Now > end);
                Assert.Contains("line", lv.Text);
                // An empty new .log file in the watched folder makes the view switch to it and end
                // up empty.
                File.WriteAllText(Global.LogDir + "/new.log", "");
                PumpUntil(() => lv.Text == "");

                // A new result folder is made as soon as it is set.
                Global.Settings.ResultDir.Value = "Results2";
                // The relative name resolves against the current directory.
                Assert.True(Directory.Exists("Results2"));
                form.Close();
            }
        }

        [Fact]
        public void ManualScannerConnectLoadsTheModels()
        {
            var prog = new FDSProg("LH");
            Directory.CreateDirectory(prog.MySettingDir);
            File.WriteAllText(prog.ModelSettingFile, "[{\"Name\":\"MODEL0\"}]");
            prog.Settings.ScannerSettingFile.Value = CloudMaker.ScannerFile("scanner.json", CloudMaker.Decoder(), "Default");
            // As Init leaves it with auto-connect off: no scanner, no model.
            prog.LoadModels();
            Assert.Empty(prog.Models);
            // The scanner the connect dialog hands back, then as ConnectScanner goes on.
            prog.Scanner = LotusAPI.HW.Utils.ConnectScanner(Json.ReadFromFile("scanner.json"), CloudMaker.Signature, "Default");
            // The connected scanner's signature is copied into the settings before
            // LoadScannerSettings; after that the single MODEL0 is loaded.
            prog.Settings.ScannerSignature.Value = prog.Scanner.Signature;
            prog.LoadScannerSettings();
            Assert.Equal("MODEL0", Assert.Single(prog.Models).Name);
        }

        [Fact]
        public void PoseFilesNeedThreeUserFramePosesAndOneScanPose()
        {
            string Poses(string file, int count)
            {
                // Writes count poses with X running from 1 to count and Z at 100; for example,
                // count 3 gives X values 1, 2, 3.
                JsonUtils.ToJson(Enumerable.Range(1, count).Select(i => new LotusAPI.Robotics.RobotPoseEx { Pose = { X = i, Z = 100 } }).ToArray()).Save(file);
                return file;
            }
            var model = new CarModelConfig { UserFramePoseFile = Poses("uf3.json", 3) };
            Assert.Equal(new double[] { 1, 2, 3 }, model.UserFramePoses.Select(x => x.Pose.X));
            // Three user-frame poses pass; the two-pose file below throws.
            model.AssertUFPoses();
            model.UserFramePoseFile = Poses("uf2.json", 2);
            Assert.Throws<Exception>(() => model.AssertUFPoses());

            var position = new ScanPosition { ScanPoseFile = Poses("scan1.json", 1) };
            Assert.Equal(1, position.ScanPose.Pose.X);
            // A file with two poses is refused and the pose stays.
            position.ScanPoseFile = Poses("scan2.json", 2);
            // The file name is taken, but ScanPose keeps X = 1 from the one-pose file.
            Assert.Equal(1, position.ScanPose.Pose.X);
            Assert.Equal("scan2.json", position.ScanPoseFile);
        }
    }
}
