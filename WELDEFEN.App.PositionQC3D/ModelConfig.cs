/*
 * Describes one inspection model: a name, a car type, a scanner ROI and two reference points A and
 * B, each a PointData. Configuration values are stored in model.json. Members marked JsonSkip (the
 * reference plane, its rotation matrix, the masks and the reference point cloud) are rebuilt at
 * runtime by Init from the stored file paths. ModelConfig.Init makes sure both points exist and
 * initializes each one. PointData.Init fixes degenerate spec limits, then loads the plane, masks
 * and cloud re-expressed relative to the point's Center, logging any load error instead of
 * rethrowing it.
 */
using System;
using System.Linq;

using LotusAPI;
using LotusAPI.Data;
using LotusAPI.Controls.Editors;
using LotusAPI.Controls.TypeConverter;
using LotusAPI.Filters;
using LotusAPI.Math;
using LotusAPI.MV;


using Abeo.Controls;
using Abeo.Controls.Common;

using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WELDEFEN.App.PositionQC3D
{
    [JsonSerializable]
    public class ModelConfig
    {
        [JsonSerializable]
        public class PointData
        {
            [JsonSkip, Category("REF"), Browsable(false)]
            public Matrix33d RefPlaneMatrix;

            [Category("REF")]
            [Editor(typeof(JsonFileLocationEditor), typeof(UITypeEditor))]
            public string RefPlaneFile { get; set; }

            [JsonSkip, Category("REF"), Browsable(false)]
            public Plane3f RefPlane { get; set; }

            [JsonSkip, Category("REF"), Browsable(false)]
            public Pointcloud RefCloud { get; set; }

            [JsonSkip, Category("REF"), Browsable(false)]
            public Image PlaneMask { get; set; }

            [JsonSkip, Category("REF"), Browsable(false)]
            public Image AlignMask { get; set; }

            [Category("REF")]
            [Editor(typeof(PlyFileLocationEditor), typeof(UITypeEditor))]
            public string RefCloudFile { get; set; } = "";

            [Category("REF")]
            [Editor(typeof(ImageFileLocationEditor), typeof(UITypeEditor))]
            public string BasePlaneMaskFile { get; set; } = "";

            [Category("REF")]
            [Editor(typeof(ImageFileLocationEditor), typeof(UITypeEditor))]
            public string AlignMaskFile { get; set; } = "";

            [Category("REF")]
            [TypeConverter(typeof(PointTypeConverter_<Point3f>))]
            public Point3f P0 { get; set; } = new Point3f(0, 0, 0);

            [Category("REF")]
            [TypeConverter(typeof(PointTypeConverter_<Point3f>))]
            public Point3f P1 { get; set; } = new Point3f(0, 0, 0);

            [Category("REF")]
            [TypeConverter(typeof(PointTypeConverter_<Point3f>))]
            public Point3f P2 { get; set; } = new Point3f(0, 0, 0);

            [Category("REF")]
            [TypeConverter(typeof(PointTypeConverter_<Point3f>))]
            public Point3f P3 { get; set; } = new Point3f(0, 0, 0);

            [Category("Cpk")]
            [TypeConverter(typeof(PointTypeConverter_<Point2f>))]
            public Point2f X_SpecLimit { get; set; } = new Point2f(-1, 1);

            [Category("Cpk")]
            [TypeConverter(typeof(PointTypeConverter_<Point2f>))]
            public Point2f Y_SpecLimit { get; set; } = new Point2f(-1, 1);

            [Category("Cpk")]
            [TypeConverter(typeof(PointTypeConverter_<Point2f>))]
            public Point2f Z_SpecLimit { get; set; } = new Point2f(-1, 1);

            [Category("Cpk")]
            [TypeConverter(typeof(PointTypeConverter_<Point2f>))]
            public Point2f Z0_SpecLimit { get; set; } = new Point2f(-1, 1);

            [Category("Cpk")]
            [TypeConverter(typeof(PointTypeConverter_<Point2f>))]
            public Point2f Z1_SpecLimit { get; set; } = new Point2f(-1, 1);

            [Category("Cpk")]
            [TypeConverter(typeof(PointTypeConverter_<Point2f>))]
            public Point2f Z2_SpecLimit { get; set; } = new Point2f(-1, 1);

            [Category("Cpk")]
            [TypeConverter(typeof(PointTypeConverter_<Point2f>))]
            public Point2f Z3_SpecLimit { get; set; } = new Point2f(-1, 1);

            [Category("OFFSET")]
            [TypeConverter(typeof(PointTypeConverter_<Point3f>))]
            public Point3f Offset { get; set; } = new Point3f(0, 0, 0);

            [Category("OFFSET")]
            public float OffsetZ0 { get; set; }

            [Category("OFFSET")]
            public float OffsetZ1 { get; set; }

            [Category("OFFSET")]
            public float OffsetZ2 { get; set; }

            [Category("OFFSET")]
            public float OffsetZ3 { get; set; }

            [Category("LIMIT")]
            [TypeConverter(typeof(PointTypeConverter_<Point3f>))]
            public Point3f MinLimit { get; set; } = new Point3f(0, 0, 0);

            [Category("LIMIT")]
            public float MinZ0 { get; set; }

            [Category("LIMIT")]
            public float MinZ1 { get; set; }

            [Category("LIMIT")]
            public float MinZ2 { get; set; }

            [Category("LIMIT")]
            public float MinZ3 { get; set; }

            [Category("LIMIT")]
            [TypeConverter(typeof(PointTypeConverter_<Point3f>))]
            public Point3f MaxLimit { get; set; } = new Point3f(0, 0, 0);

            [Category("LIMIT")]
            public float MaxZ0 { get; set; }

            [Category("LIMIT")]
            public float MaxZ1 { get; set; }

            [Category("LIMIT")]
            public float MaxZ2 { get; set; }

            [Category("LIMIT")]
            public float MaxZ3 { get; set; }

            [JsonSkip, Browsable(false)]
            public double MinSpec
            {
                get
                {
                    return Math.Min(Math.Min(X_SpecLimit.X, Y_SpecLimit.X), Z_SpecLimit.X);
                }
            }

            [JsonSkip, Browsable(false)]
            public double MaxSpec
            {
                get
                {
                    return Math.Max(Math.Max(X_SpecLimit.Y, Y_SpecLimit.Y), Z_SpecLimit.Y);
                }
            }

            [JsonSkip, Browsable(false)]
            public Point3f Center { get => (P0 + P1 + P2 + P3)/ 4; }

            void AssertFileExist(string file)
            {
                if (!File.Exists(file)) throw new Exception($"File does not exist [{file}]");
            }

            /// <summary>
            /// Steps run in order, and the first missing file throws to the catch, so items after
            /// it keep their previous values. The spec-limit reset always happens, because it comes
            /// before any file access.
            /// </summary>
            public void Init()
            {
                try
                {
                    ///Load specs
                    if (X_SpecLimit.X == X_SpecLimit.Y) X_SpecLimit = new Point2f(-1, 1);
                    if (Y_SpecLimit.X == Y_SpecLimit.Y) Y_SpecLimit = new Point2f(-1, 1);
                    if (Z_SpecLimit.X == Z_SpecLimit.Y) Z_SpecLimit = new Point2f(-1, 1);
                    if (Z0_SpecLimit.X == Z0_SpecLimit.Y) Z0_SpecLimit = new Point2f(-1, 1);
                    if (Z1_SpecLimit.X == Z1_SpecLimit.Y) Z1_SpecLimit = new Point2f(-1, 1);
                    if (Z2_SpecLimit.X == Z2_SpecLimit.Y) Z2_SpecLimit = new Point2f(-1, 1);
                    if (Z3_SpecLimit.X == Z3_SpecLimit.Y) Z3_SpecLimit = new Point2f(-1, 1);
                    // Center is captured once so that the plane and the cloud are shifted by the
                    // same amount.
                    Point3f center = Center;
                    var file = RefPlaneFile;

                    AssertFileExist(file);
                    RefPlane = JsonUtils.Read<Plane3f>(Json.ReadFromFile(file));
                    // Moves the plane's point into coordinates centered on Center and keeps the
                    // normal; a plane through (2,2,5) with Center (2,2,0) becomes one through
                    // (0,0,5).
                    RefPlane = new Plane3f(RefPlane.Point - center, RefPlane.Normal);

                    //A vector parallel to fit plane
                    var vx = new Vector3f(1, 0, 0);
                    //Normal vector of fit plane
                    var vz = RefPlane.Normal;
                    //The left vector
                    var vy = vz.Cross(vx);
                    //Let vx along the plane
                    vx = vy.Cross(vz);
                    // vx, vy and vz become the matrix columns. For normal (0,0,1), vy = (0,1,0)
                    // and vx = (1,0,0), which gives the identity. The construction needs a normal
                    // that is not parallel to (1,0,0), since vz cross (1,0,0) is then zero.
                    RefPlaneMatrix = new Matrix33d(
                        vx[0], vy[0], vz[0],
                        vx[1], vy[1], vz[1],
                        vx[2], vy[2], vz[2]
                        );

                    Logger.Debug($"Reference plane: {RefPlane}");
                    Logger.Debug($"Reference plane matrix: {RefPlaneMatrix}");

                    ///Load Masks
                    file = BasePlaneMaskFile;
                    AssertFileExist(file);
                    // Both masks are converted to gray after loading.
                    PlaneMask = Image.FromFile(file).ToGray();

                    file = AlignMaskFile;
                    AssertFileExist(file);
                    AlignMask = Image.FromFile(file).ToGray();

                    file = RefCloudFile;
                    AssertFileExist(file);
                    RefCloud = new Pointcloud(GObject.ReadPLY(file));
                    // Translates the cloud by minus Center and bakes the transform into its
                    // points, so the cloud shares the plane's centered frame.
                    RefCloud.Matrix = Utils.Trans4(-Utils.ToVector3d(center));
                    RefCloud.ApplyTransform();
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message);
                }
            }

            public override string ToString()
            {
                return $"{Center}";
            }
        }

        [Category("GENERAL")]
        public string Name { get; set; } = "Model0";

        [Category("GENERAL")]
        public string CarType { get; set; } = "";

        [Category("SCANNER")]
        [TypeConverter(typeof(RectTypeConverter_<Rect2i>))]
        public Rect2i ROI { get; set; } = new Rect2i(0, 0, 0, 0);

        [Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
        public PointData PointA { get; set; } = new PointData();

        [Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
        public PointData PointB { get; set; } = new PointData();

        /// <summary>
        /// Builds a new Result bound to this model.
        /// </summary>
        public Result CreateResult()
        {
            return new Result(this);
        }

        /// <summary>
        /// Replaces a null PointA or PointB (as left by JSON without those entries) with defaults
        /// before initializing them. A point with no files set only logs an error from its own
        /// Init.
        /// </summary>
        public void Init()
        {
            try
            {
                Logger.Debug($"Initializing model [{ToString()}]...");
                PointA = PointA ?? new PointData();
                PointB = PointB ?? new PointData();
                PointA.Init();
                PointB.Init();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Name and CarType joined by a dot, for example "Model0." when CarType is empty.
        /// </summary>
        public override string ToString()
        {
            return Name + "." + CarType;
        }
    }
}
