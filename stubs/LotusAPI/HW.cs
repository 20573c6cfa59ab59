// Stand-in for the vendor's LotusAPI.HW: pin maps, the scanner's camera and projector (no device here:
// an info with a serial "connects"), connecting a scanner from the scanner setting file, the pin map
// view, the scanner connect dialog and the Melsec PLC (kept in memory).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LotusAPI.Math;
using LotusAPI.MV;

namespace LotusAPI.HW
{
    /// <summary>A pin's direction.</summary>
    public enum PinFunc { INPUT, OUTPUT }

    public class PinInfo
    {
        public PinFunc Func { get; set; }
        public int Index { get; set; }
        public string Name { get; set; } = "";
        public override string ToString() => $"{Func}[{Index}] {Name}";
    }

    public class PinMap
    {
        public List<PinInfo> Pins { get; set; } = new List<PinInfo>();
        public PinInfo this[PinFunc func, string name] => Pins.Find(x => x.Func == func && x.Name == name);
        public PinInfo this[PinFunc func, int index] => Pins.Find(x => x.Func == func && x.Index == index);
    }

    public enum CameraType { Camera2D, Camera3D }
    public enum ProjectorType { None, DLP, DLP3D }

    /// <summary>A device's identity, read from a "DeviceInfo" node: {"Model": "...", "Serial": "..."}.</summary>
    public class DeviceInfo
    {
        public string Model { get; set; } = "";
        public string Serial { get; set; } = "";

        public void Read(Json json)
        {
            if (json == null) throw new ArgumentException("No device info");
            Model = json["Model"]?.To("") ?? "";
            Serial = json["Serial"]?.To("") ?? "";
        }

        public override string ToString() => $"{Model} {Serial}";
    }

    /// <summary>The scanner's camera (no device: an info with a serial connects). ROI is in sensor pixels.</summary>
    public class CameraDevice
    {
        int _width = 1280, _height = 1024;

        public CameraDevice(CameraType type) { ResetROI(); }
        public DeviceInfo Info { get; private set; }
        public Rect2i ROI { get; set; }
        public bool Connect(DeviceInfo info) => (Info = string.IsNullOrEmpty(info?.Serial) ? null : info) != null;

        /// <summary>The full sensor.</summary>
        public void ResetROI() => ROI = new Rect2i(0, 0, _width, _height);

        internal void SetSensor(int width, int height) { _width = width; _height = height; ResetROI(); }
    }

    /// <summary>The scanner's projector (no device: an info with a serial connects).</summary>
    public class ProjectorDevice
    {
        public ProjectorDevice(ProjectorType type) { }
        public DeviceInfo Info { get; private set; }
        public bool Connect(DeviceInfo info) => (Info = string.IsNullOrEmpty(info?.Serial) ? null : info) != null;
    }

    public static class Utils
    {
        /// <summary>
        /// Connects the scanner of a scanner setting file, {"&lt;signature&gt;": {"Profiles": {"&lt;profile&gt;":
        /// {"Camera": {"DeviceInfo": ...}, "Projector": {"DeviceInfo": ...}, ...}}}}, and reads that profile
        /// into it (AbeoScan.Read). Throws when a part is missing.
        /// </summary>
        public static AbeoScan ConnectScanner(Json json, string signature, string profile)
        {
            if (json == null) throw new Exception("No scanner settings!");
            if (string.IsNullOrEmpty(signature) || !json.Contains(signature)) throw new Exception($"Scanner signature [{signature}] not found!");
            var profiles = json[signature]["Profiles"];
            if (profiles == null || string.IsNullOrEmpty(profile) || !profiles.Contains(profile)) throw new Exception($"Scanner profile [{profile}] not found for [{signature}]!");
            var node = profiles[profile];
            DeviceInfo Info(string key) { var i = new DeviceInfo(); i.Read(node[key]?["DeviceInfo"]); return i; }
            var scanner = Connect(Info("Camera"), Info("Projector"));
            scanner.Read(node);
            return scanner;
        }

        /// <summary>A new scanner on a camera and a projector connected with these infos.</summary>
        internal static AbeoScan Connect(DeviceInfo camera, DeviceInfo projector)
        {
            var cam = new CameraDevice(CameraType.Camera3D);
            if (!cam.Connect(camera)) throw new Exception($"Failed to connect to camera [{camera}]");
            var proj = new ProjectorDevice(ProjectorType.DLP3D);
            if (!proj.Connect(projector)) throw new Exception($"Failed to connect to projector [{projector}]");
            var scanner = new AbeoScan();
            scanner.Connect(cam, proj);
            return scanner;
        }

        /// <summary>Only logs: the stand-in has no network camera to tune.</summary>
        public static void OptimizeBandwidth(CameraDevice[] cameras, int packetSize, int delay)
            => Logger.Info($"Camera bandwidth: packet size {packetSize}, delay {delay} (stand-in: no network camera, nothing set).");
    }
}

namespace LotusAPI.HW.UI
{
    /// <summary>Lists the pins: simple gives one line per pin, otherwise columns function, index, name.</summary>
    public class IOPinmapView : UserControl
    {
        readonly ListView _list = new ListView { Dock = DockStyle.Fill, FullRowSelect = true };

        public IOPinmapView() { Controls.Add(_list); }

        public void SetPinMap(PinMap pins, bool simple)
        {
            if (InvokeRequired) { Invoke(new Action(() => SetPinMap(pins, simple))); return; }
            _list.Items.Clear();
            _list.Columns.Clear();
            _list.View = simple ? View.List : View.Details;
            if (!simple) foreach (var c in new[] { "Function", "Index", "Name" }) _list.Columns.Add(c, 100);
            foreach (var p in pins?.Pins ?? new List<PinInfo>())
            {
                string[] f = { p.Func == PinFunc.INPUT ? "INPUT" : "OUTPUT", p.Index.ToString(), p.Name };
                _list.Items.Add(simple ? new ListViewItem($"{f[0]}[{f[1]}] {f[2]}") : new ListViewItem(f));
            }
        }
    }

    /// <summary>
    /// Chooses the scanner's camera and projector by serial; OK connects a new AbeoScan (Scanner). With
    /// DialogUtils.Answer set it is not shown: true tries OK with the fields as they are, false cancels.
    /// </summary>
    public class FormAbeoscanConnect : Form
    {
        readonly TextBox _camera = new TextBox { Bounds = new Rectangle(120, 12, 200, 20) }, _projector = new TextBox { Bounds = new Rectangle(120, 42, 200, 20) };

        public FormAbeoscanConnect()
        {
            Text = "Connect scanner";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(330, 110);
            var ok = new Button { Text = "OK", Location = new Point(160, 75) };
            ok.Click += (o, e) => { if (TryConnect()) DialogResult = DialogResult.OK; };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(245, 75) };
            Controls.AddRange(new Control[] { new Label { Text = "Camera serial", Location = new Point(10, 15), AutoSize = true },
                new Label { Text = "Projector serial", Location = new Point(10, 45), AutoSize = true }, _camera, _projector, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public AbeoScan Scanner { get; private set; }

        bool TryConnect()
        {
            try { Scanner = Utils.Connect(new DeviceInfo { Serial = _camera.Text.Trim() }, new DeviceInfo { Serial = _projector.Text.Trim() }); return true; }
            catch (Exception ex) { DialogUtils.ShowErrMsg(ex.Message); return false; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DialogUtils.Answer != null) DialogResult = DialogUtils.Answer == true && TryConnect() ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}

namespace LotusAPI.HW.PLC
{
    public interface IPLC
    {
        public class MemoryBlock
        {
            public string Name { get; set; } = "";
        }
    }

    /// <summary>
    /// The Melsec PLC kept in memory, nothing is sent anywhere. Its connection values, memory blocks
    /// and pin map are its settings (plc.json once the serializer is set).
    /// </summary>
    public class PlcMelsec : IPLC
    {
        public class MelsecSetting : Settings.SettingObject
        {
            public Settings.Property_<string> IP { get; } = new Settings.Property_<string>("127.0.0.1", "CONNECTION");
            public Settings.Property_<int> Port { get; } = new Settings.Property_<int>(5000, "CONNECTION");
            public Settings.Property_<List<IPLC.MemoryBlock>> MemoryBlocks { get; } = new Settings.Property_<List<IPLC.MemoryBlock>>(new List<IPLC.MemoryBlock>(), "MEMORY");
            public Settings.Property_<PinMap> PinMap { get; } = new Settings.Property_<PinMap>(new PinMap(), "MEMORY");
        }

        readonly MelsecSetting _setting = new MelsecSetting();
        readonly string _name;

        public PlcMelsec(string name) { _name = name; }
        public List<IPLC.MemoryBlock> MemoryBlocks => _setting.MemoryBlocks.Value;
        public PinMap PinMap => _setting.PinMap.Value;
        public bool IsConnected { get; private set; }
        public Settings.SettingObject Setting => _setting;

        public void Disconnect() => IsConnected = false;

        /// <summary>"Connects" with the current settings.</summary>
        public void Invalidate()
        {
            IsConnected = true;
            Logger.Info($"PLC [{_name}] ready for {_setting.IP.Value}:{_setting.Port.Value} (stand-in: no PLC is reached, its memory is kept here).");
        }
    }
}
