// Stand-in for the vendor's LotusAPI.MV: images, point clouds and their files, template matching,
// plane fit, ICP and the 3D scanner (scans come from files named in the scanner profile).
using System;
using System.Drawing;
using LotusAPI.HW;
using LotusAPI.Math;

namespace LotusAPI.MV
{
    public class Image
    {
        public Image(int width, int height, int channels) => throw new NotImplementedException();
        public int Width { get; }
        public int Height { get; }
        public int Channels { get; }
        public bool IsEmpty => throw new NotImplementedException();
        public static Image FromFile(string file) => throw new NotImplementedException();
        public Image ToGray() => throw new NotImplementedException();
        public Image SubImage(Rect2i roi) => throw new NotImplementedException();
        public object Clone() => throw new NotImplementedException();
        public void Save(string file) => throw new NotImplementedException();
        public Bitmap ToBitmap() => throw new NotImplementedException();
    }

    public class GObject
    {
        public static GObject ReadPLY(string file) => throw new NotImplementedException();
        public static GObject ReadASD(string file) => throw new NotImplementedException();
        public static void WritePLY(string file, Pointcloud cloud) => throw new NotImplementedException();
        public static void WriteASD(string file, Pointcloud cloud) => throw new NotImplementedException();
    }

    public class Pointcloud : GObject
    {
        public Pointcloud() { }
        public Pointcloud(GObject obj) => throw new NotImplementedException();
        public Pointcloud(int width, int height, Point3f[] points) => throw new NotImplementedException();
        public int Width { get; }
        public int Height { get; }
        public Point3f[] Points { get; }
        public Matrix44d Matrix { get; set; } = new Matrix44d();
        public void ApplyTransform() => throw new NotImplementedException();
        public bool IsEmpty => throw new NotImplementedException();
        public Image NormalMat => throw new NotImplementedException();
        public object Clone() => throw new NotImplementedException();
        public uint[] ComputeUniformSamples(float radius) => throw new NotImplementedException();
        public int CountOverlap(Pointcloud other, uint[] samples) => throw new NotImplementedException();
    }

    public class TemplateMatcher
    {
        public class Peak
        {
            public Point2f Position { get; set; }
            public double Score { get; set; }
        }
        public void SetTemplate(Image template) => throw new NotImplementedException();
        public Peak[] Detect(Image image, Image scoreMap) => throw new NotImplementedException();
    }

    public class ScanDecoder
    {
        public Point3f ProjectToPlane(Plane3f plane, Point2f pixel) => throw new NotImplementedException();
    }

    public class AbeoScan
    {
        public bool IsConnected { get; }
        public CameraDevice Camera { get; }
        public ScanDecoder Decoder { get; }
        public string Signature { get; }
        public void Connect(CameraDevice camera, ProjectorDevice projector) => throw new NotImplementedException();
        public void Disconnect() => throw new NotImplementedException();
        public void Invalidate() => throw new NotImplementedException();
        public void Read(Json json) => throw new NotImplementedException();
        public Pointcloud Scan() => throw new NotImplementedException();
        public Image CaptureShade() => throw new NotImplementedException();
    }

    public enum ICPAligner_Metric { PointToPlane, PointToPoint }

    public class ICPAligner
    {
        public ICPAligner_Metric Metric { get; set; }
        public uint[] GetSamples(Pointcloud cloud) => throw new NotImplementedException();
        public double Apply(Pointcloud scene, Pointcloud model, uint[] samples) => throw new NotImplementedException();
    }

    public class PatternSearch3D
    {
        public Pointcloud Model { get; set; }
        public void Train() => throw new NotImplementedException();
        public Matrix44d[] FindMatches(Pointcloud scene) => throw new NotImplementedException();
    }

    public class CircleDetector
    {
    }
}

namespace LotusAPI.Math
{
    public static partial class Utils
    {
        public static Plane3f EstimatePlane(MV.Pointcloud cloud, Rect2i roi, MV.ScanDecoder decoder, Point2f center, float minRadius, float maxRadius) => throw new NotImplementedException();
    }
}

namespace LotusAPI.Controls
{
    /// <summary>Stand-in for the vendor's 3D viewer (a renderer): it draws the cloud's normal map.</summary>
    public class PointcloudViewer : System.Windows.Forms.Control
    {
        public MV.Pointcloud Cloud { get; set; }
    }
}
