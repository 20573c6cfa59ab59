// Stand-in for the vendor's LotusAPI.MV registration: ICP (point-to-point and point-to-plane over a
// k-d tree), a plain 3D pattern search (centroid and principal axes) and the circle detector's
// outline; with the small geometry helpers they need.
using System;
using System.Collections.Generic;
using System.Linq;
using LotusAPI.Math;

namespace LotusAPI.MV
{
    public enum ICPAligner_Metric { PointToPlane, PointToPoint }

    /// <summary>Refines a model cloud's Matrix onto a scene. The settings are plain properties (saved to JSON).</summary>
    public class ICPAligner
    {
        public ICPAligner_Metric Metric { get; set; } = ICPAligner_Metric.PointToPlane;
        /// <summary>Pairs farther apart than this (cloud units, mm) are not used.</summary>
        public double MaxDistance { get; set; } = 10;
        public int MaxIterations { get; set; } = 50;
        /// <summary>Stops when a step moves less than this (mm, and radians).</summary>
        public double Tolerance { get; set; } = 1e-5;
        /// <summary>Spacing of GetSamples.</summary>
        public float SampleRadius { get; set; } = 2;
        /// <summary>Neighbourhood of a normal fitted to a list cloud's points (point-to-plane).</summary>
        public float NormalRadius { get; set; } = 3;

        public uint[] GetSamples(Pointcloud cloud) => cloud.ComputeUniformSamples(SampleRadius);

        /// <summary>
        /// Moves model.Matrix so that the model's sample points (all valid points when samples is
        /// null) meet their nearest scene points within MaxDistance (scene as placed by its Matrix).
        /// Returns the RMS distance of the final pairs; throws with fewer than 6 pairs.
        /// </summary>
        public double Apply(Pointcloud scene, Pointcloud model, uint[] samples)
        {
            var sp = scene.Placed();
            var tree = new KdTree(sp);
            var sn = Metric == ICPAligner_Metric.PointToPlane ? Geo.Normals(scene, NormalRadius).Select(v => scene.Matrix.TransformVector(v)).ToArray() : null;
            var idx = (samples?.Select(i => (int)i) ?? model.ValidIndices()).Where(i => Pointcloud.Valid(model.Points[i])).ToArray();
            var m = Pointcloud.CopyOf(model.Matrix);
            List<(Point3f q, Point3f s, Vector3f n, double d2)> Pairs()
            {
                var r = new List<(Point3f q, Point3f s, Vector3f n, double d2)>();
                foreach (int i in idx)
                {
                    var q = m.Transform(model.Points[i]);
                    int j = tree.Nearest(q, MaxDistance);
                    if (j >= 0 && (sn == null || sn[j].Norm() > 0.5f)) r.Add((q, sp[j], sn?[j] ?? new Vector3f(), Pointcloud.Dist2(q, sp[j])));
                }
                return r.Count >= 6 ? r : throw new Exception($"ICP: too few correspondences ({r.Count})");
            }
            for (int it = 0; it < MaxIterations; it++)
            {
                var step = sn == null ? Geo.PointStep(Pairs()) : Geo.PlaneStep(Pairs());
                m = step * m;
                double move = System.Math.Sqrt(step[0, 3] * step[0, 3] + step[1, 3] * step[1, 3] + step[2, 3] * step[2, 3]);
                if (move < Tolerance && System.Math.Acos(System.Math.Min(1, (step[0, 0] + step[1, 1] + step[2, 2] - 1) / 2)) < Tolerance) break;
            }
            model.Matrix = m;
            return System.Math.Sqrt(Pairs().Average(p => p.d2));
        }
    }

    /// <summary>
    /// Plain stand-in for the 3D pattern search: it matches the model's centroid and principal axes
    /// with the scene's, so the scene must show the model alone (e.g. a cropped part).
    /// </summary>
    public class PatternSearch3D
    {
        [JsonSkip]
        public Pointcloud Model { get; set; }

        (Point3f c, Vector3f[] axes) _model;
        Point3f[] _check;

        public void Train()
        {
            if (Model == null || Model.IsEmpty) throw new Exception("No model to train");
            var pts = Model.ValidIndices().Select(i => Model.Points[i]).ToList();
            var f = Geo.Pca(pts);
            _model = (f.c, f.axes);
            _check = pts.Where((p, i) => i % System.Math.Max(1, pts.Count / 500) == 0).ToArray();
        }

        /// <summary>
        /// Poses for the model's points (as stored) onto the scene (as placed): the four right-handed
        /// sign choices of the first two axes, best first by mean squared distance of model points to the scene.
        /// </summary>
        public Matrix44d[] FindMatches(Pointcloud scene)
        {
            if (_check == null) throw new Exception("Pattern search is not trained");
            var sp = scene.Placed();
            var valid = sp.Where(Pointcloud.Valid).ToList();
            if (valid.Count < 3) throw new Exception("Empty scene");
            var s = Geo.Pca(valid);
            var tree = new KdTree(sp);
            Vector3f Sc(Vector3f v, int k) => new Vector3f(v.X * k, v.Y * k, v.Z * k);
            return new[] { (1, 1), (1, -1), (-1, 1), (-1, -1) }.Select(ab =>
            {
                Vector3f s0 = Sc(s.axes[0], ab.Item1), s1 = Sc(s.axes[1], ab.Item2), s2 = s0.Cross(s1), m0 = _model.axes[0], m1 = _model.axes[1], m2 = m0.Cross(m1);
                var m = new Matrix44d();
                for (int i = 0; i < 9; i++) m[i / 3, i % 3] = s0[i / 3] * m0[i % 3] + s1[i / 3] * m1[i % 3] + s2[i / 3] * m2[i % 3];
                var rc = m.Transform(_model.c);
                m[0, 3] = s.c.X - rc.X; m[1, 3] = s.c.Y - rc.Y; m[2, 3] = s.c.Z - rc.Z;
                return (err: _check.Average(p => { var q = m.Transform(p); return Pointcloud.Dist2(q, sp[tree.Nearest(q, double.MaxValue)]); }), m);
            }).OrderBy(x => x.err).Select(x => x.m).ToArray();
        }
    }

    /// <summary>Outline only: the programs create and save it, nothing calls it.</summary>
    public class CircleDetector
    {
    }

    /// <summary>Nearest-neighbour and radius search over the valid points of an array.</summary>
    internal class KdTree
    {
        readonly Point3f[] _p;
        readonly int[] _i;

        public KdTree(Point3f[] points)
        {
            _p = points;
            _i = Enumerable.Range(0, points.Length).Where(k => Pointcloud.Valid(points[k])).ToArray();
            Build(0, _i.Length, 0);
        }

        static float C(Point3f p, int axis) => axis == 0 ? p.X : axis == 1 ? p.Y : p.Z;

        void Build(int lo, int hi, int axis)
        {
            if (hi - lo < 2) return;
            Array.Sort(_i, lo, hi - lo, Comparer<int>.Create((a, b) => C(_p[a], axis).CompareTo(C(_p[b], axis))));
            Build(lo, (lo + hi) / 2, (axis + 1) % 3);
            Build((lo + hi) / 2 + 1, hi, (axis + 1) % 3);
        }

        /// <summary>Visits the subtrees that may hold points within reach (a squared distance, which visit may shrink).</summary>
        void Search(Point3f q, Func<double> reach, Action<int, double> visit, int lo, int hi, int axis)
        {
            if (lo >= hi) return;
            int mid = (lo + hi) / 2;
            var p = _p[_i[mid]];
            visit(_i[mid], Pointcloud.Dist2(p, q));
            double diff = C(q, axis) - C(p, axis);
            int a = diff < 0 ? lo : mid + 1, b = diff < 0 ? mid : hi, next = (axis + 1) % 3;
            Search(q, reach, visit, a, b, next);
            if (diff * diff <= reach()) Search(q, reach, visit, diff < 0 ? mid + 1 : lo, diff < 0 ? hi : mid, next);
        }

        /// <summary>Index of the nearest point within maxDistance, or -1.</summary>
        public int Nearest(Point3f q, double maxDistance)
        {
            int best = -1;
            double bd = maxDistance >= double.MaxValue ? double.MaxValue : maxDistance * maxDistance;
            Search(q, () => bd, (i, d2) => { if (d2 <= bd) { bd = d2; best = i; } }, 0, _i.Length, 0);
            return best;
        }

        public List<int> Within(Point3f q, double radius)
        {
            var r = new List<int>();
            Search(q, () => radius * radius, (i, d2) => { if (d2 <= radius * radius) r.Add(i); }, 0, _i.Length, 0);
            return r;
        }
    }

    internal static class Geo
    {
        /// <summary>Eigen decomposition of a symmetric matrix (Jacobi): values descending, vectors in columns.</summary>
        public static (double[] values, double[,] vectors) Eigen(double[,] a)
        {
            int n = a.GetLength(0);
            a = (double[,])a.Clone();
            var v = new double[n, n];
            for (int i = 0; i < n; i++) v[i, i] = 1;
            for (int sweep = 0; sweep < 100; sweep++)
            {
                double off = 0;
                for (int p = 0; p < n; p++) for (int q = p + 1; q < n; q++) off += a[p, q] * a[p, q];
                if (off < 1e-30) break;
                for (int p = 0; p < n; p++)
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p, q] == 0) continue;
                        double th = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = (th >= 0 ? 1 : -1) / (System.Math.Abs(th) + System.Math.Sqrt(th * th + 1));
                        double c = 1 / System.Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < n; k++) { double x = a[k, p], y = a[k, q]; a[k, p] = c * x - s * y; a[k, q] = s * x + c * y; }
                        for (int k = 0; k < n; k++) { double x = a[p, k], y = a[q, k]; a[p, k] = c * x - s * y; a[q, k] = s * x + c * y; }
                        for (int k = 0; k < n; k++) { double x = v[k, p], y = v[k, q]; v[k, p] = c * x - s * y; v[k, q] = s * x + c * y; }
                    }
            }
            var order = Enumerable.Range(0, n).OrderByDescending(i => a[i, i]).ToArray();
            var vecs = new double[n, n];
            for (int k = 0; k < n * n; k++) vecs[k % n, k / n] = v[k % n, order[k / n]];
            return (order.Select(i => a[i, i]).ToArray(), vecs);
        }

        /// <summary>Centroid, principal axes (largest spread first) and their variances.</summary>
        public static (Point3f c, Vector3f[] axes, double[] values) Pca(IList<Point3f> pts)
        {
            double cx = pts.Average(p => (double)p.X), cy = pts.Average(p => (double)p.Y), cz = pts.Average(p => (double)p.Z);
            var cov = new double[3, 3];
            foreach (var p in pts)
            {
                double[] d = { p.X - cx, p.Y - cy, p.Z - cz };
                for (int i = 0; i < 9; i++) cov[i / 3, i % 3] += d[i / 3] * d[i % 3] / pts.Count;
            }
            var (vals, v) = Eigen(cov);
            return (new Point3f((float)cx, (float)cy, (float)cz), Enumerable.Range(0, 3).Select(k => new Vector3f((float)v[0, k], (float)v[1, k], (float)v[2, k])).ToArray(), vals);
        }

        /// <summary>Normals in the cloud's own frame: from the grid, or for a list cloud fitted to the points within radius.</summary>
        public static Vector3f[] Normals(Pointcloud c, float radius)
        {
            if (c.Organized) return c.CellNormals();
            var tree = new KdTree(c.Points);
            var n = new Vector3f[c.Points.Length];
            foreach (int i in c.ValidIndices())
            {
                var nb = tree.Within(c.Points[i], radius);
                if (nb.Count >= 3) n[i] = Pca(nb.Select(j => c.Points[j]).ToList()).axes[2];
            }
            return n;
        }

        /// <summary>Rotation of the unit quaternion (w, x, y, z), then translation.</summary>
        static Matrix44d Rigid(double w, double x, double y, double z, double tx, double ty, double tz)
        {
            var m = new Matrix44d();
            m[0, 0] = 1 - 2 * (y * y + z * z); m[0, 1] = 2 * (x * y - w * z); m[0, 2] = 2 * (x * z + w * y);
            m[1, 0] = 2 * (x * y + w * z); m[1, 1] = 1 - 2 * (x * x + z * z); m[1, 2] = 2 * (y * z - w * x);
            m[2, 0] = 2 * (x * z - w * y); m[2, 1] = 2 * (y * z + w * x); m[2, 2] = 1 - 2 * (x * x + y * y);
            m[0, 3] = tx; m[1, 3] = ty; m[2, 3] = tz;
            return m;
        }

        /// <summary>Best rigid step q -> s (Horn's quaternion method).</summary>
        public static Matrix44d PointStep(List<(Point3f q, Point3f s, Vector3f n, double d2)> pairs)
        {
            var cq = Pca(pairs.Select(p => p.q).ToList()).c;
            var cs = Pca(pairs.Select(p => p.s).ToList()).c;
            var S = new double[3, 3];
            foreach (var p in pairs)
            {
                double[] a = { p.q.X - cq.X, p.q.Y - cq.Y, p.q.Z - cq.Z }, b = { p.s.X - cs.X, p.s.Y - cs.Y, p.s.Z - cs.Z };
                for (int i = 0; i < 9; i++) S[i / 3, i % 3] += a[i / 3] * b[i % 3];
            }
            double xx = S[0, 0], xy = S[0, 1], xz = S[0, 2], yx = S[1, 0], yy = S[1, 1], yz = S[1, 2], zx = S[2, 0], zy = S[2, 1], zz = S[2, 2];
            var v = Eigen(new double[,] {
                { xx + yy + zz, yz - zy, zx - xz, xy - yx },
                { yz - zy, xx - yy - zz, xy + yx, zx + xz },
                { zx - xz, xy + yx, -xx + yy - zz, yz + zy },
                { xy - yx, zx + xz, yz + zy, -xx - yy + zz } }).vectors;
            var m = Rigid(v[0, 0], v[1, 0], v[2, 0], v[3, 0], 0, 0, 0);
            var rq = m.Transform(cq);
            m[0, 3] = cs.X - rq.X; m[1, 3] = cs.Y - rq.Y; m[2, 3] = cs.Z - rq.Z;
            return m;
        }

        /// <summary>
        /// Linearized point-to-plane step minimizing the sum of ((q + w x q + t - s) . n)^2, solved
        /// through the eigenvectors; directions the pairs do not constrain (e.g. along a plane) stay still.
        /// </summary>
        public static Matrix44d PlaneStep(List<(Point3f q, Point3f s, Vector3f n, double d2)> pairs)
        {
            var A = new double[6, 6];
            var b = new double[6];
            foreach (var (q, s, n, _) in pairs)
            {
                var c = new Vector3f(q.X, q.Y, q.Z).Cross(n);
                double[] a = { c.X, c.Y, c.Z, n.X, n.Y, n.Z };
                double r = (q.X - s.X) * n.X + (q.Y - s.Y) * n.Y + (q.Z - s.Z) * n.Z;
                for (int i = 0; i < 36; i++) A[i / 6, i % 6] += a[i / 6] * a[i % 6];
                for (int i = 0; i < 6; i++) b[i] -= a[i] * r;
            }
            var (l, V) = Eigen(A);
            var x = new double[6];
            for (int k = 0; k < 6 && l[k] > 1e-9 * l[0]; k++)
            {
                double f = Enumerable.Range(0, 6).Sum(j => V[j, k] * b[j]) / l[k];
                for (int i = 0; i < 6; i++) x[i] += V[i, k] * f;
            }
            double angle = System.Math.Sqrt(x[0] * x[0] + x[1] * x[1] + x[2] * x[2]), k2 = angle > 0 ? System.Math.Sin(angle / 2) / angle : 0.5;
            return Rigid(System.Math.Cos(angle / 2), x[0] * k2, x[1] * k2, x[2] * k2, x[3], x[4], x[5]);
        }
    }
}
