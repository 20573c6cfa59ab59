/*
 * Runs a scanner-and-robot station. It connects a 3D scanner and a Yaskawa robot, and it loads pin
 * maps, the scanner-to-robot matrix, car models and a results database from files under a folder
 * named after the identifier. It also captures point clouds and shade images with retries. Init
 * sets the start-up order: serializers, pin map, robot, scanner, calibration matrix, models, then
 * the database. Models load only while the scanner is connected, so they are loaded again after
 * each later scanner connection. Every public method except Init catches and logs its own
 * exceptions and returns null or false instead of throwing.
 */
using Abeo.Controls.Common;
using LotusAPI;
using LotusAPI.Controls;
using LotusAPI.Controls.Editors;
using LotusAPI.Data;
using LotusAPI.HW;
using LotusAPI.HW.UI;
using LotusAPI.Math;
using LotusAPI.MV;
using LotusAPI.Robotics;
using LotusAPI.Robotics.Yaskawa;
using LotusAPI.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace WELDEFEN.App.ValleNor
{
    public class FDSProg
    {
        /// <summary>
        /// Program identifier.
        /// </summary>
        public string Identifier { get; } = "FDS";

        /// <summary>
        /// Setting folder for current program.
        /// </summary>
        public string MySettingDir => (string)Global.Settings.SettingDir + "/" + this.Identifier;

        /// <summary>
        /// With SettingDir "cfg" and identifier "FDS", the files resolve to cfg/FDS/config.json,
        /// cfg/FDS/models.json, cfg/FDS/robot.json and cfg/FDS/iomap.json.
        /// </summary>
        public string MySettingFile => this.MySettingDir + "/config.json";
        public string ModelSettingFile => this.MySettingDir + "/models.json";
        public string RobotSettingFile => this.MySettingDir + "/robot.json";
        public string IOMapSettingFile => this.MySettingDir + "/iomap.json";

        public IOPinmapView PinmapView { get; set; } = null;

        public FDSSettings Settings = new FDSSettings();

        public AbeoScan Scanner = new AbeoScan();

        /// <summary>
        /// Replaced by InitRobotScannerCalibData. It keeps its previous value when that load fails.
        /// </summary>
        public Matrix44d RobotScannerMatrix = new Matrix44d();

        public YaskawaRobotClient Robot = new YaskawaRobotClient("YaskawaRobot");

        public PinMap Pins = new PinMap();

        /// <summary>
        /// Pointcloud viewer
        /// </summary>
        public PointcloudViewer CloudViewer = null;

        /// <summary>
        /// Polls robot input.
        /// </summary>
        public RobotInputScanner InputPoller = new RobotInputScanner();

        /// <summary>
        /// LoadModels replaces this whole list, and each entry gets Scanner through its Init at
        /// load time.
        /// </summary>
        public List<CarModelConfig> Models = new List<CarModelConfig>();

        public MyDatabase DB = null;

        public FDSProg(string id)
        {
            // This overwrites the initializer value, so Identifier always equals id, and every
            // path and the logging prefix follow it.
            this.Identifier = id;

            this.Settings.Localize($"{Global.CurrentLanguageDir}/fds.json");
            this.Robot.Setting.Localize($"{Global.CurrentLanguageDir}/robot.json");

            // Changing the calibration file path in the settings reloads the matrix at once.
            this.Settings.PropertyChangedEvent += (o, e) =>
            {
                if (e.Name == nameof(Settings.RobotScannerCalibDataFile))
                {
                    this.InitRobotScannerCalibData();
                }
            };
        }

        /// <summary>
        /// These helpers prefix each message with the identifier, e.g. "[FDS] Scanning...".
        /// </summary>
        void Debug(string log) => Logger.Debug($"[{this.Identifier}] " + log);
        void Error(string log) => Logger.Error($"[{this.Identifier}] " + log);
        void Info(string log) => Logger.Info($"[{this.Identifier}] " + log);
        void Warn(string log) => Logger.Warn($"[{this.Identifier}] " + log);
        void Fatal(string log) => Logger.Fatal($"[{this.Identifier}] " + log);

        void AssertRobot()
        {
            if (!this.Robot.IsConnected) throw new Exception("Robot not connected!");
        }
        void AssertScanner()
        {
            if (!this.Scanner.IsConnected) throw new Exception("Scanner not connected!");
        }

        public void DisconnectAll()
        {
            // Each device is disconnected in its own try, so a scanner failure still lets the
            // robot disconnect.
            try { this.Scanner.Disconnect(); }
            catch (Exception ex) { Error(ex.Message); }

            try { this.Robot.Disconnect(); }
            catch (Exception ex) { Error(ex.Message); }
        }

        public Pointcloud CapturePointcloud()
        {
            try
            {
                AssertScanner();
                Debug("Scanning...");
                // Invalidate runs once before the attempts, not between them.
                Scanner.Invalidate();
                int tryCount = 0;
                // Allows up to TryScanCount attempts, 3 by default. A null cloud, an empty cloud
                // or a thrown error each use up one attempt. With a count of 0 or less, no scan is
                // tried, and the method logs "Failed to scan." and returns null.
                while (tryCount < (int)Settings.TryScanCount)
                {
                    try
                    {
                        var cloud = Scanner.Scan();
                        if (cloud != null && !cloud.IsEmpty) { return cloud; }
                    }
                    catch (Exception ex) { Error(ex.Message); }
                    tryCount++;
                }
                throw new Exception("Failed to scan.");
            }
            catch (Exception ex) { Error(ex.Message); }
            return null;
        }

        public LotusAPI.MV.Image CaptureShade()
        {
            try
            {
                AssertScanner();
                Debug("Capturing shade...");
                int tryCount = 0;
                // Follows the same retry rule as CapturePointcloud. Only a non-empty image ends
                // the loop early.
                while (tryCount < (int)Settings.TryScanCount)
                {
                    try
                    {
                        var image = this.Scanner.CaptureShade();
                        if (!image.IsEmpty) { return image; }
                    }
                    catch (Exception ex) { Error(ex.Message); }
                    tryCount++;
                }
                throw new Exception("Failed to capture image.");
            }
            catch (Exception ex) { Error(ex.Message); }
            return null;
        }

        public void Init()
        {
            this.Debug("Initializing...");
            // The folder must exist before the serializers below are pointed at files inside it.
            Directory.CreateDirectory(this.MySettingDir);

            this.Debug("Initializing serializer...");
            this.Settings.Serializer = new JsonSerializer(this.MySettingFile);
            this.Robot.Setting.Serializer = new JsonSerializer(this.RobotSettingFile);

            // Order matters here: LoadModels refuses and logs an error unless InitScanner has
            // already connected the scanner.
            this.InitPinMap();
            this.InitRobot();
            this.InitScanner();
            this.InitRobotScannerCalibData();
            this.LoadModels();

            // initialize DB
            Logger.Info($"[{this.Identifier}] Initializing database ...");
            // With identifier "FDS", the table is named "Result_FDS".
            this.DB = new MyDatabase("Result_" + Identifier);

        }

        public void SendSignal(string signame)
        {
            try
            {
                Logger.Info($"Sending signal: [{signame}]...");
                // Looks the signal up among output pins by name. The pin's Index is then written
                // as one byte value to the output byte set by RobotOutputByte, so pin index 5
                // writes 5.
                var p = Pins[PinFunc.OUTPUT, signame];
                if (p == null) throw new Exception($"Could not find signal [{signame}]");

                this.Robot.SetByteValue((int)Global.Settings.RobotOutputByte, (byte)p.Index);
            }
            catch (Exception ex)
            {
                this.Error(ex.Message);
            }
        }

        public void SaveModels()
        {
            try
            {
                this.Debug("Saving model...");
                // Writes the whole Models list to models.json.
                Json.WriteToFile(this.ModelSettingFile, JsonUtils.ToJson(this.Models));
            }
            catch (Exception ex)
            {
                this.Error(ex.Message);
            }
        }

        public void LoadModels()
        {
            try
            {
                this.Debug("Loading model...");
                // Every model's Init is handed the scanner, so this refuses while the scanner is
                // disconnected, and the old Models list stays in place.
                if (!this.Scanner.IsConnected) throw new Exception("Failed to load model, scanner not connected!");
                // A null read or a null parse gives an empty list, so the station then has no
                // models instead of an error.
                this.Models = JsonUtils.Read<List<CarModelConfig>>(Json.ReadFromFile(ModelSettingFile) ?? new Json()) ?? new List<CarModelConfig>();
                this.Models.ForEach(x => x.Init(this.Scanner));
            }
            catch (Exception ex)
            {
                this.Error(ex.Message);
            }
        }

        public void SetROI(Rectangle roi)
        {
            try
            {
                Debug($"Setting roi to {roi}...");
                AssertScanner();
                // ROIs with an area under 100 pixels reset the camera ROI. For example, 9×10 = 90
                // resets it, while 10×10 = 100 is applied as given.
                if (roi.Width * roi.Height < 100)
                {
                    Warn("Invalid ROI, resetint Camera ROI...");
                    this.Scanner.Camera.ResetROI();
                }
                else this.Scanner.Camera.ROI = (Rect2i)roi;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        public void InitRobotScannerCalibData()
        {
            try
            {
                Debug("Loading robot scanner settings...");
                // An empty path or an unreadable file leaves RobotScannerMatrix as it was.
                if ((string)Settings.RobotScannerCalibDataFile == "") throw new Exception("No robot scanner calibration data.");
                var json = Json.ReadFromFile((string)Settings.RobotScannerCalibDataFile);

                if (json == null) throw new Exception("Invalid robot scanner calibration file.");
                // The matrix is read from the "X" key, with a new Matrix44d passed as the fallback
                // value.
                this.RobotScannerMatrix = json["X"].To<Matrix44d>(new Matrix44d());
                Debug("Scanner->Robot Matrix: \n" + this.RobotScannerMatrix?.ToString());
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
        }
        /// <summary>
        /// Initializes input logic between robot and FDS
        /// </summary>
        public void SetupInputPoller()
        {
            try
            {
                Debug("Initializing robot communication...");
                if (!this.Robot.IsConnected) throw new Exception("Robot is not connected!");

                // The poller is stopped first so that the interval, pins and robot are swapped
                // while it is idle. It then restarts with the new values.
                this.InputPoller.Stop();

                this.InputPoller.PollInterval.Set((int)Global.Settings.RobotPollInterval);
                this.InputPoller.Pins = this.Pins;
                this.InputPoller.Robot = this.Robot;

                this.InputPoller.Start();
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
        }
        /// <summary>
        /// Loads pin map.
        /// </summary>
        public void InitPinMap()
        {
            try
            {
                Debug("Initializing pin maps...");
                // A null result falls back to an empty PinMap. The view is then refreshed with the
                // SimpleIOView flag.
                this.Pins = JsonUtils.Read<PinMap>(Json.ReadFromFile(this.IOMapSettingFile)) ?? new PinMap();
                this.PinmapView.SetPinMap(this.Pins, (bool)Global.Settings.SimpleIOView);
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
        }

        /// <summary>
        /// Walks the settings file as signature, then "Profiles", then profile name, and returns
        /// that profile node. If any level is missing, it logs the error and returns null.
        /// </summary>
        Json GetScannerJsonNode()
        {
            try
            {
                Debug("Loading scanner settings...");
                if ((string)Settings.ScannerSettingFile == "") throw new Exception("No scanner setting file.");
                var json = Json.ReadFromFile((string)Settings.ScannerSettingFile);

                if (json == null) throw new Exception("Invalid scanner setting file.");
                if (!json.Contains((string)Settings.ScannerSignature)) throw new Exception("Scanner signature not found! Please connect manually");
                var profiles = json[(string)Settings.ScannerSignature]["Profiles"];
                if (!profiles.Contains((string)Settings.Profile)) throw new Exception("Scanner profile not found! Please connect manually");
                return profiles[(string)Settings.Profile];
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Loads project settings based on current device.
        /// </summary>
        public void LoadScannerSettings()
        {
            try
            {
                if (this.Scanner.IsConnected)
                {
                    // Receives null when the profile lookup fails.
                    this.Scanner.Read(this.GetScannerJsonNode());
                    Debug("Optimizing camera bandwidth...");
                    LotusAPI.HW.Utils.OptimizeBandwidth(new CameraDevice[] { Scanner.Camera }, 9000, 10);
                    this.Info("Scanner connected!");
                    // Models are loaded again and initialized, because the scanner instance or its
                    // settings have changed (and a manual connect finds none loaded yet).
                    this.LoadModels();
                }
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
        }

        /// <summary>
        /// Connect to devices automatically on startup.
        /// </summary>
        public void InitScanner()
        {
            try
            {
                Debug("Initializing scanner...");
                // With AutoConnect off, the scanner stays disconnected, and the later LoadModels
                // step in Init then fails and logs.
                if (!(bool)Settings.AutoConnect)
                {
                    throw new Exception("Please manually connect scanner");
                }
                var info = this.GetScannerJsonNode();
                // The profile node must hold Camera.DeviceInfo and Projector.DeviceInfo.
                var camInfo = new DeviceInfo(); camInfo.Read(info["Camera"]["DeviceInfo"]);
                var projInfo = new DeviceInfo(); projInfo.Read(info["Projector"]["DeviceInfo"]);

                var cam = new CameraDevice(CameraType.Camera3D);
                // The camera connects before the projector. Either failure ends the attempt before
                // Scanner.Connect runs.
                if (!cam.Connect(camInfo)) throw new Exception($"Failed to connect to camera: \n{camInfo}");

                var proj = new ProjectorDevice((ProjectorType)2);
                if (!proj.Connect(projInfo)) throw new Exception($"Failed to connect to projector: \n{projInfo}");

                // Scanner settings are applied only after both devices are attached.
                this.Scanner.Connect(cam, proj);
                this.Scanner.Read(info);
                Debug("Optimizing camera bandwidth...");
                LotusAPI.HW.Utils.OptimizeBandwidth(new CameraDevice[] { cam }, 9000, 10);

                this.Info("Scanner connected!");
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
        }
        public void InitRobot()
        {
            try
            {
                Debug("Initializing robot...");

                this.Robot.Connect();
            }
            catch (Exception ex)
            {
                Error(ex.Message);
                Error($"Please check robot IP!");
            }
        }
        public bool ConnectRobot()
        {
            try
            {

                // Nothing is touched unless the user grants permission.
                if (!DialogUtils.AskForPermission()) return false;
                // Polling stops and the robot disconnects before the settings dialog opens.
                // Neither is restored if the dialog is cancelled, and polling is not restarted
                // here, so SetupInputPoller is needed to resume it.
                this.InputPoller.Stop();
                this.Robot.Disconnect();

                Debug("Connecting to robot...");
                using (var form = new FormObjectEditor(this.Robot.Setting))
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Connects with the settings just edited in the dialog.
                    this.Robot.Connect();
                    if (this.Robot.IsConnected) this.Info("Robot connected!");
                    else this.Error("Failed to connect to robot!");
                    return this.Robot.IsConnected;
                }

            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
            return false;
        }
        public bool ConnectScanner()
        {
            try
            {
                if (!DialogUtils.AskForPermission()) return false;
                // The current scanner is disconnected even if the dialog is then cancelled.
                this.Scanner.Disconnect();

                this.Debug("Connecting scanner...");
                using (var form = new FormAbeoscanConnect())
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The scanner instance is replaced. Models still hold the old one until
                    // LoadScannerSettings loads them again.
                    this.Scanner = form.Scanner;
                    // Storing the signature lets GetScannerJsonNode find this scanner's section in
                    // the settings file.
                    this.Settings.ScannerSignature.Value = form.Scanner.Signature;
                    this.LoadScannerSettings();
                    return true;
                }

            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
            return false;
        }

        [JsonSerializable]
        public class Limit
        {
            [Category("T")] public double X { get; set; } = 0;
            [Category("T")] public double Y { get; set; } = 0;
            [Category("T")] public double Z { get; set; } = 0;
            [Category("R")] public double Rx { get; set; } = 0;
            [Category("R")] public double Ry { get; set; } = 0;
            [Category("R")] public double Rz { get; set; } = 0;
            /// <summary>
            /// Gives invariant three-decimal text. For example, X = 1.5 with the rest at 0 gives
            /// "1.500,0.000,0.000,0.000,0.000,0.000".
            /// </summary>
            public override string ToString() => FormattableString.Invariant($"{this.X:0.000},{this.Y:0.000},{this.Z:0.000},{this.Rx:0.000},{this.Ry:0.000},{this.Rz:0.000}");
        }

        /// <summary>
        /// Persisted through the serializer that Init assigns. TryScanCount bounds both capture
        /// retry loops, and Profile defaults to "Default" for the profile lookup in
        /// GetScannerJsonNode.
        /// </summary>
        public class FDSSettings : SettingObject
        {
            public Property_<string> RobotScannerCalibDataFile { get; } = new Property_<string>("", typeof(JsonFileLocationEditor), WriteProtectionType.ReadOnly, "", "", "ROBOT", true, false);

            public Property_<string> ScannerSettingFile { get; } = new Property_<string>("", typeof(JsonFileLocationEditor), WriteProtectionType.ReadOnly, "", "", "SCANNER", true, false);

            public Property_<string> Profile { get; } = new Property_<string>("Default", WriteProtectionType.ReadOnly, "", "", "SCANNER", true, false);

            public Property_<string> ScannerSignature { get; } = new Property_<string>("", WriteProtectionType.ReadOnly, "", "", "SCANNER", true, true);

            public Property_<int> TryScanCount { get; } = new Property_<int>(3, WriteProtectionType.ReadOnly, "", "", "GENERAL", true, false);

            public Property_<int> LiveExposureTime { get; } = new Property_<int>(33333, WriteProtectionType.ReadOnly, "", "", "GENERAL", true, false);

            public Property_<bool> AutoConnect { get; } = new Property_<bool>(false, WriteProtectionType.ReadOnly, "", "", "SCANNER", true, false);

            public Property_<Limit> LowerShiftLimit { get; } = new Property_<Limit>(new Limit(), typeof(PropertyEditor_<Limit>), WriteProtectionType.ReadOnly, "", "", "LIMIT", true, false);

            public Property_<Limit> UpperShiftLimit { get; } = new Property_<Limit>(new Limit(), typeof(PropertyEditor_<Limit>), WriteProtectionType.ReadOnly, "", "", "LIMIT", true, false);

            public Property_<bool> VisionPass { get; } = new Property_<bool>(false, WriteProtectionType.Hidden, "", "", "GENERAL", true, false);

        }
    }
}
