using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LotusAPI;
using LotusAPI.Math;
using LotusAPI.MV;

namespace WELDEFEN.Tests
{
    /// <summary>
    /// Test data: clouds as the scanner stand-in sees them (organized, cell (u,v) on the ray of pixel
    /// (u,v)), list clouds of surfaces, rigid moves, and their files.
    /// </summary>
    public static class CloudMaker
    {
        /// <summary>Serials of the scanner that ScannerFile writes; its signature is "CAM1_PRJ1".</summary>
        public const string CameraSerial = "CAM1", ProjectorSerial = "PRJ1", Signature = "CAM1_PRJ1";

        /// <summary>A small sensor, 160 x 120 px, fx = fy = 300, centre (80, 60): at z = 300 a pixel is 1 mm.</summary>
        public static ScanDecoder Decoder() => new ScanDecoder { Fx = 300, Fy = 300, Cx = 80, Cy = 60, Width = 160, Height = 120 };

        /// <summary>
        /// Sensor-size organized cloud of the plane seen through dec; cells whose point lies within
        /// radius of a hole centre are missing (NaN).
        /// </summary>
        public static Pointcloud Plate(ScanDecoder dec, Plane3f plane, float radius, params Point3f[] holes)
        {
            var n = plane.Normal;
            var pts = new Point3f[dec.Width * dec.Height];
            for (int v = 0; v < dec.Height; v++)
                for (int u = 0; u < dec.Width; u++)
                {
                    var d = new Vector3f((float)((u - dec.Cx) / dec.Fx), (float)((v - dec.Cy) / dec.Fy), 1);
                    float t = (n.X * plane.Point.X + n.Y * plane.Point.Y + n.Z * plane.Point.Z) / n.Dot(d);
                    var p = new Point3f(d.X * t, d.Y * t, d.Z * t);
                    pts[v * dec.Width + u] = holes.Any(h => new Vector3f(p.X - h.X, p.Y - h.Y, p.Z - h.Z).Norm() < radius) ? new Point3f(float.NaN, float.NaN, float.NaN) : p;
                }
            return new Pointcloud(dec.Width, dec.Height, pts);
        }

        /// <summary>List cloud of z = f(x, y) for x in [0, width), y in [0, height), step apart.</summary>
        public static Pointcloud Surface(float width, float height, float step, Func<float, float, float> f)
        {
            var pts = new List<Point3f>();
            for (float y = 0; y < height; y += step)
                for (float x = 0; x < width; x += step) pts.Add(new Point3f(x, y, f(x, y)));
            return new Pointcloud(pts.Count, 1, pts.ToArray());
        }

        /// <summary>Rotation of degrees about z, then translation (x, y, z).</summary>
        public static Matrix44d Pose(double degrees, double x, double y, double z)
        {
            double a = degrees * Math.PI / 180;
            var m = new Matrix44d();
            m[0, 0] = m[1, 1] = Math.Cos(a); m[0, 1] = -Math.Sin(a); m[1, 0] = Math.Sin(a);
            m[0, 3] = x; m[1, 3] = y; m[2, 3] = z;
            return m;
        }

        /// <summary>A copy of cloud with m applied to its points.</summary>
        public static Pointcloud Moved(Pointcloud cloud, Matrix44d m)
        {
            var c = new Pointcloud(cloud) { Matrix = m };
            c.ApplyTransform();
            return c;
        }

        /// <summary>Writes cloud as ASD or PLY (by extension); returns file.</summary>
        public static string Write(Pointcloud cloud, string file)
        {
            if (Path.GetExtension(file).ToLowerInvariant() == ".ply") GObject.WritePLY(file, cloud); else GObject.WriteASD(file, cloud);
            return file;
        }

        /// <summary>
        /// Writes a scanner setting file holding scanner Signature with one profile: its devices, dec
        /// and the scan files in turn; returns file.
        /// </summary>
        public static string ScannerFile(string file, ScanDecoder dec, string profile, params string[] scanFiles)
        {
            var node = new Dictionary<string, object>
            {
                ["Camera"] = new { DeviceInfo = new { Model = "Camera", Serial = CameraSerial } },
                ["Projector"] = new { DeviceInfo = new { Model = "Projector", Serial = ProjectorSerial } },
                ["Decoder"] = dec,
                ["ScanFiles"] = scanFiles,
            };
            var all = new Dictionary<string, object> { [Signature] = new { Profiles = new Dictionary<string, object> { [profile] = node } } };
            JsonUtils.ToJson(all).Save(file);
            return file;
        }
    }
}
