// Stand-in for the vendor's LotusAPI.Math: points, vectors, rectangles, matrices and planes.
using System;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json;

namespace LotusAPI.Math
{
    public struct Point2i
    {
        public int X { get; set; }
        public int Y { get; set; }
        public Point2i(int x, int y) { X = x; Y = y; }
    }

    public struct Point2f
    {
        public float X { get; set; }
        public float Y { get; set; }
        public Point2f(float x, float y) { X = x; Y = y; }
        public static Point2f operator +(Point2f a, Point2f b) => new Point2f(a.X + b.X, a.Y + b.Y);
        public static Point2f operator -(Point2f a, Point2f b) => new Point2f(a.X - b.X, a.Y - b.Y);
        public static explicit operator Point2f(PointF p) => new Point2f(p.X, p.Y);
        public override string ToString() => $"({X:0.###}, {Y:0.###})";
    }

    public struct Point2d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public Point2d(double x, double y) { X = x; Y = y; }
        public override string ToString() => $"({X:0.###}, {Y:0.###})";
    }

    public struct Point3f
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public Point3f(float x, float y, float z) { X = x; Y = y; Z = z; }
        public static Point3f operator +(Point3f a, Point3f b) => new Point3f(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3f operator -(Point3f a, Point3f b) => new Point3f(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3f operator /(Point3f a, float d) => new Point3f(a.X / d, a.Y / d, a.Z / d);
        public override string ToString() => $"({X:0.###}, {Y:0.###}, {Z:0.###})";
    }

    public struct Vector3f
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public Vector3f(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float this[int i] => i == 0 ? X : i == 1 ? Y : Z;
        public Vector3f Cross(Vector3f v) => new Vector3f(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public float Dot(Vector3f v) => X * v.X + Y * v.Y + Z * v.Z;
        public float Norm() => (float)System.Math.Sqrt(Dot(this));
        public Vector3f Normalize() { float n = Norm(); return n == 0 ? this : new Vector3f(X / n, Y / n, Z / n); }
        public override string ToString() => $"({X:0.###}, {Y:0.###}, {Z:0.###})";
    }

    public struct Vector3d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
    }

    public struct Rect2i
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Rect2i(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
        public static explicit operator Rect2i(Rectangle r) => new Rect2i(r.X, r.Y, r.Width, r.Height);
        public static explicit operator Rect2i(RectangleF r) => new Rect2i((int)System.Math.Round(r.X), (int)System.Math.Round(r.Y), (int)System.Math.Round(r.Width), (int)System.Math.Round(r.Height));
        public override string ToString() => $"[{X}, {Y}, {Width}, {Height}]";
    }

    /// <summary>3x3 matrix, row-major.</summary>
    public class Matrix33d
    {
        public double[] Data { get; set; }
        public Matrix33d(double m00, double m01, double m02, double m10, double m11, double m12, double m20, double m21, double m22)
        {
            Data = new[] { m00, m01, m02, m10, m11, m12, m20, m21, m22 };
        }
        public double this[int r, int c] => Data[r * 3 + c];
        public override string ToString() => string.Join("\n", Enumerable.Range(0, 3).Select(r => string.Join(", ", Enumerable.Range(0, 3).Select(c => this[r, c].ToString("0.000000")))));
    }

    /// <summary>4x4 homogeneous transform, row-major; written to JSON as four rows of four numbers.</summary>
    [JsonConverter(typeof(Matrix44dConverter))]
    public class Matrix44d
    {
        public double[] Data { get; } = new double[16];

        /// <summary>A new matrix is the identity.</summary>
        public Matrix44d() { for (int i = 0; i < 4; i++) Data[i * 5] = 1; }

        public static Matrix44d Eye() => new Matrix44d();

        public double this[int r, int c] { get => Data[r * 4 + c]; set => Data[r * 4 + c] = value; }

        public static Matrix44d operator *(Matrix44d a, Matrix44d b)
        {
            var m = new Matrix44d();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
            return m;
        }

        public Point3f Transform(Point3f p) => new Point3f(
            (float)(this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3]),
            (float)(this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3]),
            (float)(this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]));

        /// <summary>Applies the rotation part only.</summary>
        public Vector3f TransformVector(Vector3f v) => new Vector3f(
            (float)(this[0, 0] * v.X + this[0, 1] * v.Y + this[0, 2] * v.Z),
            (float)(this[1, 0] * v.X + this[1, 1] * v.Y + this[1, 2] * v.Z),
            (float)(this[2, 0] * v.X + this[2, 1] * v.Y + this[2, 2] * v.Z));

        public override string ToString() => string.Join("\n", Enumerable.Range(0, 4).Select(r => string.Join(", ", Enumerable.Range(0, 4).Select(c => this[r, c].ToString("0.000000")))));
    }

    class Matrix44dConverter : JsonConverter
    {
        public override bool CanConvert(Type t) => t == typeof(Matrix44d);
        public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
        {
            var rows = serializer.Deserialize<double[][]>(reader);
            var m = new Matrix44d();
            for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) m[r, c] = rows[r][c];
            return m;
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var m = (Matrix44d)value;
            serializer.Serialize(writer, Enumerable.Range(0, 4).Select(r => Enumerable.Range(0, 4).Select(c => m[r, c]).ToArray()).ToArray());
        }
    }

    public class Plane3f
    {
        public Point3f Point { get; }
        public Vector3f Normal { get; }
        public Plane3f(Point3f point, Vector3f normal) { Point = point; Normal = normal; }
        public override string ToString() => $"Point{Point} Normal{Normal}";
    }

    public static partial class Utils
    {
        public static Matrix44d Trans4(Vector3d t)
        {
            var m = new Matrix44d();
            m[0, 3] = t.X; m[1, 3] = t.Y; m[2, 3] = t.Z;
            return m;
        }

        public static Vector3d ToVector3d(Point3f p) => new Vector3d(p.X, p.Y, p.Z);
    }
}
