// Stand-in for the vendor's LotusAPI.HW: pin maps, the scanner's camera and projector (no device here),
// the pin map view, the scanner connect dialog and the Melsec PLC (kept in memory).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LotusAPI.Math;
using LotusAPI.MV;

namespace LotusAPI.HW
{
    /// <summary>The vendor's code uses several names for the two directions; each has one value.</summary>
    public enum PinFunc { INPUT = 0, DI = 0, OUTPUT = 1, Output = 1, DO = 1 }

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

    public class DeviceInfo
    {
        public string Model { get; set; } = "";
        public string Serial { get; set; } = "";
        public void Read(Json json) => throw new NotImplementedException();
        public override string ToString() => $"{Model} {Serial}";
    }

    public class CameraDevice
    {
        public CameraDevice(CameraType type) => throw new NotImplementedException();
        public DeviceInfo Info { get; }
        public Rect2i ROI { get; set; }
        public bool Connect(DeviceInfo info) => throw new NotImplementedException();
        public void ResetROI() => throw new NotImplementedException();
    }

    public class ProjectorDevice
    {
        public ProjectorDevice(ProjectorType type) => throw new NotImplementedException();
        public DeviceInfo Info { get; }
        public bool Connect(DeviceInfo info) => throw new NotImplementedException();
    }

    public static class Utils
    {
        public static AbeoScan ConnectScanner(Json json, string signature, string profile) => throw new NotImplementedException();
        public static void OptimizeBandwidth(CameraDevice[] cameras, int packetSize, int delay) => throw new NotImplementedException();
    }
}

namespace LotusAPI.HW.UI
{
    public class IOPinmapView : UserControl
    {
        public void SetPinMap(PinMap pins, bool simple) => throw new NotImplementedException();
    }

    public class FormAbeoscanConnect : Form
    {
        public AbeoScan Scanner { get; }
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

    public class PlcMelsec : IPLC
    {
        public PlcMelsec(string name) => throw new NotImplementedException();
        public List<IPLC.MemoryBlock> MemoryBlocks { get; } = new List<IPLC.MemoryBlock>();
        public PinMap PinMap { get; } = new PinMap();
        public bool IsConnected { get; }
        public Settings.SettingObject Setting { get; }
        public void Disconnect() => throw new NotImplementedException();
        public void Invalidate() => throw new NotImplementedException();
    }
}
