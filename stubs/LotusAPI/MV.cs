// Stand-in for the vendor's LotusAPI.MV: images, point clouds and their files (ascii PLY, and an own
// ASD format for organized clouds), normal maps, uniform samples, overlap count, template matching
// and the ring plane fit; the 3D viewer stand-in draws a cloud's normal map.
// The scanner is in MVScan.cs, ICP and the 3D pattern search in MVAlign.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using LotusAPI.Math;

namespace LotusAPI.MV
{
    /// <summary>Width x Height pixels of Channels bytes, row by row; 3 channels are R, G, B.</summary>
    public class Image
    {
        internal byte[] Data;

        public Image(int width, int height, int channels) => Reset(width, height, channels);

        internal void Reset(int width, int height, int channels)
        {
            if (width < 0 || height < 0 || channels < 1) throw new ArgumentException("Invalid image size");
            Width = width; Height = height; Channels = channels;
            Data = new byte[width * height * channels];
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Channels { get; private set; }
        public bool IsEmpty => Width == 0 || Height == 0;

        /// <summary>Reads any file System.Drawing reads, as 3 channels.</summary>
        public static Image FromFile(string file)
        {
            using (var bmp = new Bitmap(file))
            {
                var img = new Image(bmp.Width, bmp.Height, 3);
                var bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var row = new byte[bmp.Width * 4];
                for (int y = 0; y < bmp.Height; y++)
                {
                    Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, row.Length);
                    for (int i = 0; i < bmp.Width * 3; i++) img.Data[y * bmp.Width * 3 + i] = row[i / 3 * 4 + 2 - i % 3];
                }
                bmp.UnlockBits(bd);
                return img;
            }
        }

        /// <summary>One channel: 0.299 R + 0.587 G + 0.114 B.</summary>
        public Image ToGray()
        {
            if (Channels < 3) return (Image)Clone();
            var g = new Image(Width, Height, 1);
            for (int i = 0; i < g.Data.Length; i++)
                g.Data[i] = (byte)((299 * Data[i * Channels] + 587 * Data[i * Channels + 1] + 114 * Data[i * Channels + 2] + 500) / 1000);
            return g;
        }

        /// <summary>A copy of the part of roi that lies inside the image.</summary>
        public Image SubImage(Rect2i roi)
        {
            int x0 = System.Math.Max(0, roi.X), y0 = System.Math.Max(0, roi.Y);
            var s = new Image(System.Math.Max(0, System.Math.Min(Width, roi.X + roi.Width) - x0), System.Math.Max(0, System.Math.Min(Height, roi.Y + roi.Height) - y0), Channels);
            for (int y = 0; y < s.Height; y++)
                Buffer.BlockCopy(Data, ((y0 + y) * Width + x0) * Channels, s.Data, y * s.Width * Channels, s.Width * Channels);
            return s;
        }

        public object Clone() => SubImage(new Rect2i(0, 0, Width, Height));

        public void Save(string file)
        {
            using (var bmp = ToBitmap()) bmp.Save(file, ImageFormat.Png);
        }

        public Bitmap ToBitmap()
        {
            if (IsEmpty) throw new InvalidOperationException("Empty image");
            // 32 bits: Mono's PictureBox does not draw a 24-bit bitmap at its own size.
            var bmp = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            var bd = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
            var row = new byte[bd.Stride];
            for (int y = 0; y < Height; y++)
            {
                for (int i = 0; i < Width * 4; i++) row[i] = i % 4 == 3 ? (byte)255 : Data[(y * Width + i / 4) * Channels + (Channels < 3 ? 0 : 2 - i % 4)];
                Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, row.Length);
            }
            bmp.UnlockBits(bd);
            return bmp;
        }
    }

    /// <summary>
    /// Cloud files; both readers return a Pointcloud. PLY: ascii, the vertex element first with
    /// properties x, y, z (others, such as normals, are skipped); it reads as a list cloud (Height 1).
    /// ASD (own format, little-endian): "ASD1", int32 width, int32 height, 16 float64 (Matrix,
    /// row-major), then width*height cells of float32 x, y, z row by row, NaN for a missing point.
    /// </summary>
    public class GObject
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static GObject ReadPLY(string file)
        {
            using (var r = new StreamReader(file))
            {
                string line;
                int count = 0;
                bool vertex = false;
                var props = new List<string>();
                while ((line = r.ReadLine()?.Trim()) != "end_header")
                {
                    var w = (line ?? throw new Exception($"Invalid PLY file [{file}]")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (w.Length < 2) continue;
                    if (w[0] == "format" && w[1] != "ascii") throw new Exception($"Unsupported PLY format [{w[1]}]");
                    if (w[0] == "element" && (vertex = w[1] == "vertex")) count = int.Parse(w[2], Inv);
                    if (w[0] == "property" && vertex) props.Add(w[w.Length - 1]);
                }
                int x = props.IndexOf("x"), y = props.IndexOf("y"), z = props.IndexOf("z");
                if (x < 0 || y < 0 || z < 0) throw new Exception($"PLY file has no x, y, z [{file}]");
                var pts = new Point3f[count];
                for (int i = 0; i < count; i++)
                {
                    var v = (r.ReadLine() ?? throw new Exception($"PLY file ends early [{file}]")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    pts[i] = new Point3f(float.Parse(v[x], Inv), float.Parse(v[y], Inv), float.Parse(v[z], Inv));
                }
                return new Pointcloud(count, 1, pts);
            }
        }

        public static GObject ReadASD(string file)
        {
            using (var r = new BinaryReader(File.OpenRead(file)))
            {
                if (new string(r.ReadChars(4)) != "ASD1") throw new Exception($"Not an ASD file [{file}]");
                int w = r.ReadInt32(), h = r.ReadInt32();
                var m = new Matrix44d();
                for (int i = 0; i < 16; i++) m.Data[i] = r.ReadDouble();
                var pts = new Point3f[w * h];
                for (int i = 0; i < pts.Length; i++) pts[i] = new Point3f(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
                return new Pointcloud(w, h, pts) { Matrix = m };
            }
        }

        /// <summary>Ascii PLY of the valid points as placed by the cloud's Matrix.</summary>
        public static void WritePLY(string file, Pointcloud cloud)
        {
            var pts = cloud.Placed().Where(Pointcloud.Valid).ToArray();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            using (var w = new StreamWriter(file))
            {
                w.Write($"ply\nformat ascii 1.0\nelement vertex {pts.Length}\nproperty float x\nproperty float y\nproperty float z\nend_header\n");
                foreach (var p in pts) w.Write(string.Format(Inv, "{0:R} {1:R} {2:R}\n", p.X, p.Y, p.Z));
            }
        }

        public static void WriteASD(string file, Pointcloud cloud)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            using (var w = new BinaryWriter(File.Create(file)))
            {
                w.Write("ASD1".ToCharArray());
                w.Write(cloud.Width); w.Write(cloud.Height);
                foreach (var d in cloud.Matrix.Data) w.Write(d);
                foreach (var p in cloud.Points) { w.Write(p.X); w.Write(p.Y); w.Write(p.Z); }
            }
        }
    }

    /// <summary>
    /// Points on a Width x Height grid (organized; a missing point is NaN) or a list (Height 1).
    /// Matrix is the cloud's pose: CountOverlap and ICP use the points as placed by it; the normal
    /// map, samples and the plane fit use the points as stored (the scanner's frame: camera at the
    /// origin looking along +Z).
    /// </summary>
    public class Pointcloud : GObject
    {
        /// <summary>How near (cloud units, mm) a point of the other cloud must be for CountOverlap.</summary>
        internal const float OverlapDistance = 1f;

        public Pointcloud() { Points = new Point3f[0]; }

        /// <summary>A deep copy of a reader's result.</summary>
        public Pointcloud(GObject obj)
        {
            var c = obj as Pointcloud ?? throw new ArgumentException("Not a point cloud");
            Width = c.Width; Height = c.Height;
            Points = (Point3f[])c.Points.Clone();
            Matrix = CopyOf(c.Matrix);
        }

        public Pointcloud(int width, int height, Point3f[] points)
        {
            if (points == null || width < 0 || points.Length != width * height) throw new ArgumentException("A cloud needs width x height points");
            Width = width; Height = height; Points = points;
        }

        public int Width { get; }
        public int Height { get; }
        public Point3f[] Points { get; }
        public Matrix44d Matrix { get; set; } = new Matrix44d();

        internal static Matrix44d CopyOf(Matrix44d m) { var r = new Matrix44d(); Array.Copy(m.Data, r.Data, 16); return r; }
        internal static bool Valid(Point3f p) => !float.IsNaN(p.X) && !float.IsNaN(p.Y) && !float.IsNaN(p.Z);
        internal static float Dist2(Point3f a, Point3f b) { var d = a - b; return d.X * d.X + d.Y * d.Y + d.Z * d.Z; }
        internal IEnumerable<int> ValidIndices() => Enumerable.Range(0, Points.Length).Where(i => Valid(Points[i]));
        internal bool Organized => Height > 1;
        internal Point3f[] Placed() { var m = Matrix; return Points.Select(p => m.Transform(p)).ToArray(); }

        /// <summary>Bakes Matrix into the points and resets it to the identity.</summary>
        public void ApplyTransform()
        {
            for (int i = 0; i < Points.Length; i++) Points[i] = Matrix.Transform(Points[i]);
            Matrix = new Matrix44d();
        }

        /// <summary>True when there is no valid point.</summary>
        public bool IsEmpty => !Points.Any(Valid);

        /// <summary>
        /// Unit normal per grid cell from its grid neighbours (central differences, one-sided next to
        /// a missing point), turned toward the camera; zero where there is none (and for a list cloud).
        /// </summary>
        internal Vector3f[] CellNormals()
        {
            var n = new Vector3f[Points.Length];
            if (!Organized) return n;
            for (int v = 0; v < Height; v++)
                for (int u = 0; u < Width; u++)
                {
                    var c = Points[v * Width + u];
                    var dx = Diff(At(u + 1, v), c, At(u - 1, v));
                    var dy = Diff(At(u, v + 1), c, At(u, v - 1));
                    if (!Valid(c) || dx == null || dy == null) continue;
                    var nv = dx.Value.Cross(dy.Value).Normalize();
                    n[v * Width + u] = nv.Dot(new Vector3f(c.X, c.Y, c.Z)) > 0 ? new Vector3f(-nv.X, -nv.Y, -nv.Z) : nv;
                }
            return n;
        }

        Point3f At(int u, int v) => u >= 0 && v >= 0 && u < Width && v < Height ? Points[v * Width + u] : new Point3f(float.NaN, 0, 0);

        static Vector3f? Diff(Point3f a, Point3f c, Point3f b)
        {
            var d = Valid(a) && Valid(b) ? a - b : Valid(a) ? a - c : Valid(b) ? c - b : new Point3f(float.NaN, 0, 0);
            return Valid(d) ? new Vector3f(d.X, d.Y, d.Z) : (Vector3f?)null;
        }

        /// <summary>
        /// Width x Height, 3 channels: the cell normal's x, y, z mapped from -1..1 to 0..255; black
        /// where there is no point (so a hole shows as a dark disk).
        /// </summary>
        public Image NormalMat
        {
            get
            {
                var n = CellNormals();
                var img = new Image(Width, Height, 3);
                for (int i = 0; i < n.Length; i++)
                    if (n[i].Norm() > 0)
                        for (int c = 0; c < 3; c++) img.Data[i * 3 + c] = (byte)System.Math.Round((n[i][c] + 1) * 127.5);
                return img;
            }
        }

        public object Clone() => new Pointcloud(this);

        /// <summary>Indices of valid points, each farther than radius from the ones taken before it.</summary>
        public uint[] ComputeUniformSamples(float radius)
        {
            var tree = new KdTree(Points);
            var covered = new bool[Points.Length];
            var r = new List<uint>();
            foreach (int i in ValidIndices().Where(i => !covered[i]))
            {
                r.Add((uint)i);
                foreach (int j in tree.Within(Points[i], System.Math.Max(0, radius))) covered[j] = true;
            }
            return r.ToArray();
        }

        /// <summary>
        /// How many of this cloud's sample points (all valid points when samples is null) have a point
        /// of other within OverlapDistance (1 unit, mm), both clouds as placed by their Matrix.
        /// </summary>
        public int CountOverlap(Pointcloud other, uint[] samples)
        {
            var tree = new KdTree(other.Placed());
            return (samples?.Select(i => (int)i) ?? ValidIndices()).Count(i => Valid(Points[i]) && tree.Nearest(Matrix.Transform(Points[i]), OverlapDistance) >= 0);
        }
    }

    /// <summary>
    /// Normalized cross-correlation of a template over an image (channels summed, each about its
    /// own mean). Only the plain settings are public, so it is saved to JSON without its template.
    /// </summary>
    public class TemplateMatcher
    {
        public class Peak
        {
            public Point2f Position { get; set; }
            public double Score { get; set; }
        }

        Image _template;

        /// <summary>Peaks scoring under this (-1..1) are dropped.</summary>
        public double MinScore { get; set; } = 0.7;

        public void SetTemplate(Image template)
        {
            if (template == null || template.IsEmpty) throw new ArgumentException("Empty template");
            _template = (Image)template.Clone();
        }

        /// <summary>
        /// Scores every placement of the template fully inside image (a flat window scores 0); peaks
        /// are local maxima at or over MinScore, at least half a template apart, best first, Position
        /// = the placement's top-left corner. A scoreMap given receives the scores (one channel per
        /// placement, 0..1 as 0..255).
        /// </summary>
        public Peak[] Detect(Image image, Image scoreMap)
        {
            var t = _template ?? throw new InvalidOperationException("No template set");
            if (image.Channels != t.Channels) throw new ArgumentException("Template and image have different channel counts");
            int ch = t.Channels, W = image.Width - t.Width + 1, H = image.Height - t.Height + 1, tw = t.Width * ch, rw = image.Width * ch, np = t.Width * t.Height;
            var tz = new double[t.Data.Length];
            for (int c = 0; c < ch; c++)
            {
                double mean = 0;
                for (int i = c; i < tz.Length; i += ch) mean += t.Data[i] / (double)np;
                for (int i = c; i < tz.Length; i += ch) tz[i] = t.Data[i] - mean;
            }
            double tss = tz.Sum(x => x * x);
            var score = new double[System.Math.Max(0, W) * System.Math.Max(0, H)];
            var sum = new double[ch];
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                {
                    double cross = 0, sq = 0, var = 0;
                    Array.Clear(sum, 0, ch);
                    for (int j = 0; j < t.Height; j++)
                        for (int k = 0, o = (y + j) * rw + x * ch; k < tw; k++)
                        {
                            double v = image.Data[o + k];
                            cross += v * tz[j * tw + k]; sq += v * v; sum[k % ch] += v;
                        }
                    var = sq - sum.Sum(s => s * s) / np;
                    if (var > 0.5 && tss > 0.5) score[y * W + x] = cross / System.Math.Sqrt(var * tss);
                }
            if (scoreMap != null)
            {
                scoreMap.Reset(System.Math.Max(0, W), System.Math.Max(0, H), 1);
                for (int i = 0; i < score.Length; i++) scoreMap.Data[i] = (byte)System.Math.Max(0, System.Math.Min(255, score[i] * 255));
            }
            var r = new List<Peak>();
            foreach (int i in Enumerable.Range(0, score.Length).Where(i => score[i] >= MinScore).OrderByDescending(i => score[i]))
            {
                int x = i % W, y = i / W;
                bool max = true;
                for (int k = 0; k < 9 && max; k++)
                {
                    int a = x + k % 3 - 1, b = y + k / 3 - 1;
                    max = a < 0 || b < 0 || a >= W || b >= H || score[b * W + a] <= score[i];
                }
                if (max && !r.Any(q => System.Math.Abs(q.Position.X - x) * 2 < t.Width && System.Math.Abs(q.Position.Y - y) * 2 < t.Height))
                    r.Add(new Peak { Position = new Point2f(x, y), Score = score[i] });
            }
            return r.ToArray();
        }
    }
}

namespace LotusAPI.Math
{
    public static partial class Utils
    {
        /// <summary>
        /// Least-squares plane through the cloud's valid points whose pixel lies minRadius..maxRadius
        /// pixels from center and inside roi (when roi has an area). A point's pixel is its grid cell
        /// for an organized cloud, its projection through the decoder otherwise. Points as stored (the
        /// scanner's frame); the normal points toward the camera (the origin). Throws with fewer than 3
        /// points or when they lie on a line.
        /// </summary>
        public static Plane3f EstimatePlane(MV.Pointcloud cloud, Rect2i roi, MV.ScanDecoder decoder, Point2f center, float minRadius, float maxRadius)
        {
            var pts = new List<Point3f>();
            for (int i = 0; i < cloud.Points.Length; i++)
            {
                var p = cloud.Points[i];
                if (!MV.Pointcloud.Valid(p)) continue;
                var px = cloud.Organized ? new Point2f(i % cloud.Width, i / cloud.Width) : decoder.Project(p);
                if (roi.Width > 0 && roi.Height > 0 && (px.X < roi.X || px.Y < roi.Y || px.X >= roi.X + roi.Width || px.Y >= roi.Y + roi.Height)) continue;
                double d = System.Math.Sqrt((px.X - center.X) * (px.X - center.X) + (px.Y - center.Y) * (px.Y - center.Y));
                if (d >= minRadius && d <= maxRadius) pts.Add(p);
            }
            if (pts.Count < 3) throw new Exception($"Too few points to estimate a plane ({pts.Count})");
            var (c, axes, values) = MV.Geo.Pca(pts);
            if (values[1] < 1e-9) throw new Exception("Points to estimate a plane lie on a line");
            var n = axes[2];
            return new Plane3f(c, n.Dot(new Vector3f(c.X, c.Y, c.Z)) > 0 ? new Vector3f(-n.X, -n.Y, -n.Z) : n);
        }
    }
}

namespace LotusAPI.Controls
{
    /// <summary>Stand-in for the vendor's 3D viewer (a renderer): it draws the cloud's normal map, scaled to fit.</summary>
    public class PointcloudViewer : System.Windows.Forms.Control
    {
        MV.Pointcloud _cloud;
        Bitmap _bitmap;

        public PointcloudViewer() { DoubleBuffered = true; BackColor = Color.Black; }

        public MV.Pointcloud Cloud
        {
            get => _cloud;
            set
            {
                _cloud = value;
                _bitmap?.Dispose();
                _bitmap = value == null || value.IsEmpty ? null : value.NormalMat.ToBitmap();
                Invalidate();
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_bitmap == null) return;
            float s = System.Math.Min((float)Width / _bitmap.Width, (float)Height / _bitmap.Height);
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            e.Graphics.DrawImage(_bitmap, (Width - _bitmap.Width * s) / 2, (Height - _bitmap.Height * s) / 2, _bitmap.Width * s, _bitmap.Height * s);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _bitmap?.Dispose();
            base.Dispose(disposing);
        }
    }
}
