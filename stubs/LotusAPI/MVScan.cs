// Stand-in for the vendor's Abeo 3D scanner (LotusAPI.MV.AbeoScan) and its decoder. No device here:
// the decoder is a pinhole camera read from the scanner profile, and scans come in turn from the
// files the profile lists. Profile node (under <signature>/Profiles/<profile> of the setting file):
//   "Camera": {"DeviceInfo": {"Model": "...", "Serial": "..."}}, "Projector": {"DeviceInfo": {...}},
//   "Decoder": {"Fx": 1000, "Fy": 1000, "Cx": 640, "Cy": 512, "Width": 1280, "Height": 1024},
//   "ScanFiles": ["scan0.asd", "scan1.ply"]  (relative paths against the working folder)
// Grid rule: an organized scan spans the full sensor (Decoder Width x Height) and cell (u,v) lies on
// the ray of pixel (u,v); a camera ROI does not crop the grid, the cells outside it are NaN.
using System;
using System.IO;
using LotusAPI.HW;
using LotusAPI.Math;

namespace LotusAPI.MV
{
    /// <summary>
    /// The scanner's pinhole camera: pixel (u,v) sees the ray from the origin through
    /// ((u - Cx) / Fx, (v - Cy) / Fy, 1); the sensor has Width x Height pixels.
    /// </summary>
    public class ScanDecoder
    {
        public double Fx { get; set; } = 1000;
        public double Fy { get; set; } = 1000;
        public double Cx { get; set; } = 640;
        public double Cy { get; set; } = 512;
        public int Width { get; set; } = 1280;
        public int Height { get; set; } = 1024;

        internal Point2f Project(Point3f p) => new Point2f((float)(Fx * p.X / p.Z + Cx), (float)(Fy * p.Y / p.Z + Cy));

        /// <summary>Where the ray of pixel meets plane; throws when they are parallel.</summary>
        public Point3f ProjectToPlane(Plane3f plane, Point2f pixel)
        {
            var d = new Vector3f((float)((pixel.X - Cx) / Fx), (float)((pixel.Y - Cy) / Fy), 1);
            var n = plane.Normal;
            double dn = n.Dot(d);
            if (System.Math.Abs(dn) < 1e-9) throw new Exception("The pixel's ray is parallel to the plane");
            double t = (n.X * plane.Point.X + n.Y * plane.Point.Y + n.Z * plane.Point.Z) / dn;
            return new Point3f((float)(d.X * t), (float)(d.Y * t), (float)(d.Z * t));
        }
    }

    /// <summary>The scanner stand-in (profile keys and grid rule at the top of this file).</summary>
    public class AbeoScan
    {
        string[] _files = new string[0];
        int _next;

        public bool IsConnected { get; private set; }
        public CameraDevice Camera { get; private set; } = new CameraDevice(CameraType.Camera3D);
        public ScanDecoder Decoder { get; private set; } = new ScanDecoder();

        /// <summary>"&lt;camera serial&gt;_&lt;projector serial&gt;", set by Connect.</summary>
        public string Signature { get; private set; } = "";

        /// <summary>Both devices must be connected.</summary>
        public void Connect(CameraDevice camera, ProjectorDevice projector)
        {
            if (camera?.Info == null || projector?.Info == null) throw new Exception("Camera and projector must be connected first");
            Camera = camera;
            Camera.SetSensor(Decoder.Width, Decoder.Height);
            Signature = $"{camera.Info.Serial}_{projector.Info.Serial}";
            IsConnected = true;
            Logger.Info($"Scanner [{Signature}] connected (stand-in: scans come from the profile's files).");
        }

        public void Disconnect() => IsConnected = false;

        /// <summary>Applies the settings to the device; the stand-in has nothing to apply.</summary>
        public void Invalidate() => Logger.Debug($"Scanner [{Signature}] settings applied.");

        /// <summary>
        /// Reads the decoder and the scan file list of a profile node and resets the camera ROI to the
        /// full sensor. A null node changes nothing.
        /// </summary>
        public void Read(Json json)
        {
            if (json == null) { Logger.Warn("No scanner profile: the scanner keeps its decoder and scan files."); return; }
            Decoder = json["Decoder"]?.To(new ScanDecoder()) ?? new ScanDecoder();
            _files = json["ScanFiles"]?.To(new string[0]) ?? new string[0];
            _next = 0;
            Camera.SetSensor(Decoder.Width, Decoder.Height);
        }

        /// <summary>The next cloud of the profile's scan files, in turn (PLY by extension, else ASD).</summary>
        public Pointcloud Scan()
        {
            var c = Load();
            _next = (_next + 1) % _files.Length;
            return c;
        }

        /// <summary>
        /// A gray image (sensor size) of the scan the next Scan() returns, without advancing:
        /// |normal . view ray| of each grid cell (a list cloud's points are projected, white), black where there is no point.
        /// </summary>
        public Image CaptureShade()
        {
            var c = Load();
            var n = c.CellNormals();
            var img = new Image(Decoder.Width, Decoder.Height, 1);
            for (int i = 0; i < c.Points.Length; i++)
            {
                var p = c.Points[i];
                var px = c.Organized ? new Point2f(i % c.Width, i / c.Width) : Decoder.Project(p);
                int u = (int)System.Math.Round(px.X), v = (int)System.Math.Round(px.Y);
                if (Pointcloud.Valid(p) && u >= 0 && v >= 0 && u < img.Width && v < img.Height)
                    img.Data[v * img.Width + u] = (byte)(c.Organized ? System.Math.Round(255 * System.Math.Abs(n[i].Dot(new Vector3f(p.X, p.Y, p.Z).Normalize()))) : 255);
            }
            return img;
        }

        Pointcloud Load()
        {
            if (!IsConnected) throw new Exception("Scanner not connected!");
            if (_files.Length == 0) throw new Exception("No scan files in the scanner profile");
            string file = _files[_next];
            var c = new Pointcloud(Path.GetExtension(file).ToLowerInvariant() == ".ply" ? GObject.ReadPLY(file) : GObject.ReadASD(file));
            var r = Camera.ROI;
            for (int i = 0; c.Organized && r.Width > 0 && r.Height > 0 && i < c.Points.Length; i++)
                if (i % c.Width < r.X || i / c.Width < r.Y || i % c.Width >= r.X + r.Width || i / c.Width >= r.Y + r.Height) c.Points[i] = new Point3f(float.NaN, float.NaN, float.NaN);
            return c;
        }
    }
}
