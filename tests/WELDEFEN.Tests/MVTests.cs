/*
 * Tests the machine-vision pieces on synthetic point clouds. The hole locator is taught from a
 * model file and then finds a hole's move in scans served by a file-backed scanner. A
 * ModelLocatorConfig matches a moved copy of its model surface and rejects a flat one.
 * PositionQC3D's PointData Init centres its plane, masks and reference cloud. Each test gets its
 * own temporary folder, deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using LotusAPI;
using LotusAPI.Math;
using LotusAPI.MV;
using WELDEFEN.App.ValleNor;
using Xunit;
using ModelConfig = WELDEFEN.App.PositionQC3D.ModelConfig;

namespace WELDEFEN.Tests
{
    public class MVTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "mv_" + Guid.NewGuid().ToString("N"));
        static readonly Plane3f Z300 = new Plane3f(new Point3f(0, 0, 300), new Vector3f(0, 0, -1));

        public MVTests() => Directory.CreateDirectory(_dir);
        public void Dispose() => Directory.Delete(_dir, true);

        string F(string name) => Path.Combine(_dir, name);

        /// <summary>
        /// Passes only if every axis differs by less than tol.
        /// </summary>
        static void Near(Point3f expected, Point3f actual, double tol)
        {
            Assert.True(Math.Abs(expected.X - actual.X) < tol && Math.Abs(expected.Y - actual.Y) < tol && Math.Abs(expected.Z - actual.Z) < tol, $"{expected} != {actual}");
        }

        [Fact]
        public void ModelLoadTeachesHoleAndCalcFindsItsMove()
        {
            var dec = CloudMaker.Decoder();
            // The hole centre (-20, 10, 300) is pixel (60, 70); in the first scan it moved by (5, -3, 0).
            string model = CloudMaker.Write(CloudMaker.Plate(dec, Z300, 6, new Point3f(-20, 10, 300)), F("model.asd"));
            string moved = CloudMaker.Write(CloudMaker.Plate(dec, Z300, 6, new Point3f(-15, 7, 300)), F("moved.asd"));
            // The plate without holes is served as the second scan.
            string plain = CloudMaker.Write(CloudMaker.Plate(dec, Z300, 6), F("plain.asd"));
            var json = Json.ReadFromFile(CloudMaker.ScannerFile(F("scanner.json"), dec, "Default", moved, plain));
            var scanner = LotusAPI.HW.Utils.ConnectScanner(json, CloudMaker.Signature, "Default");

            // The ROI spans 45..75 by 55..85, centred on pixel (60, 70) where the hole lies; the
            // search region reaches from (20, 30) to (110, 110).
            var roi = new HoleROI { ROI = new RectangleF(45, 55, 30, 30), SearchRegion = new RectangleF(20, 30, 90, 80) };
            var models = new List<CarModelConfig> { new CarModelConfig { ScanPositions = { new ScanPosition { HoleLocatorConfig = new MultiHoleLocatorConfig { ModelFile = model, ROIs = { roi } } } } } };
            // Saved and read back as FDSProg keeps them in models.json.
            models = JsonUtils.Read<List<CarModelConfig>>(JsonUtils.ToJson(models));
            // Init loads the model file and teaches each ROI's hole with the connected scanner.
            models[0].Init(scanner);

            Assert.True(models[0].ScanPositions[0].HoleLocatorConfig.Trained);
            // A model file without holes is not trained.
            Assert.False(new MultiHoleLocatorConfig { ModelFile = model }.Trained);
            var hole = models[0].ScanPositions[0].HoleLocatorConfig.ROIs[0];
            Near(new Point3f(-20, 10, 300), hole.HolePosition.Point, 0.01);
            // The first scan is the moved plate, so the found point should differ from the taught
            // point by the move.
            var found = hole.CalcHolePosition(scanner, scanner.Scan());
            Near(new Point3f(5, -3, 0), found.Point - hole.HolePosition.Point, 0.01);
            // A normal pointing along -z faces the scanner above the plate.
            Assert.True(found.Normal.Z < -0.999, $"normal {found.Normal} does not face the camera");

            // The next scan has no hole: no template peak.
            var ex = Assert.Throws<Exception>(() => hole.CalcHolePosition(scanner, scanner.Scan()));
            Assert.Equal("Failed to detect template", ex.Message);
        }

        [Fact]
        public void ModelLocatorMatchesMovedModelOnly()
        {
            // An off-centre, elongated bump on an 80 x 50 mm patch, points 1 mm apart.
            var bump = CloudMaker.Surface(80, 50, 1, (x, y) => 8 * (float)Math.Exp(-(x - 25) * (x - 25) / 50.0 - (y - 20) * (y - 20) / 400.0));
            var cfg = new ModelLocatorConfig { ModelFile = CloudMaker.Write(bump, F("model.ply")) };
            cfg.Init();
            var pose = CloudMaker.Pose(10, 30, -20, 5);

            Assert.True(cfg.FindMatch(CloudMaker.Moved(bump, pose), out var result, out var overlap, out var fitness));
            Assert.True(fitness < 0.01 && overlap == 100, $"fitness {fitness}, overlap {overlap}");
            // The first twelve matrix entries, the rotation and translation rows, must match the
            // applied pose to three decimals.
            for (int i = 0; i < 12; i++) Assert.Equal(pose.Data[i], result.Matrix.Data[i], 3);

            var flat = CloudMaker.Surface(80, 50, 1, (x, y) => 0);
            // The flat patch has no bump to lock onto, so no match is reported.
            Assert.False(cfg.FindMatch(CloudMaker.Moved(flat, pose), out _, out overlap, out fitness));
        }

        [Fact]
        public void QcModelInitCentresPlaneAndCloud()
        {
            JsonUtils.ToJson(new Plane3f(new Point3f(10, 20, 30), new Vector3f(0, 0.6f, 0.8f))).Save(F("plane.json"));
            // The 4×3 mask has one red pixel at (1, 2).
            using (var bmp = new Bitmap(4, 3)) { bmp.SetPixel(1, 2, Color.Red); bmp.Save(F("mask.png")); }
            // Height z = x + y, so each point is distinct.
            var cloud = CloudMaker.Surface(4, 3, 1, (x, y) => x + y);
            var p = new ModelConfig.PointData
            {
                RefPlaneFile = F("plane.json"), BasePlaneMaskFile = F("mask.png"), AlignMaskFile = F("mask.png"),
                RefCloudFile = CloudMaker.Write(cloud, F("ref.ply")),
                P0 = new Point3f(0, 0, 0), P1 = new Point3f(4, 0, 0), P2 = new Point3f(4, 2, 0), P3 = new Point3f(0, 2, 0),
            };
            // Init loads every file and shifts them by the centre c of P0..P3, here (2, 1, 0).
            new ModelConfig { PointA = p }.Init();

            var c = new Point3f(2, 1, 0);
            // (10, 20, 30) − (2, 1, 0) = (8, 19, 30).
            Near(new Point3f(8, 19, 30), p.RefPlane.Point, 1e-5);
            // The matrix columns are the in-plane axes (1, 0, 0) and (0, 0.8, −0.6) and the normal
            // (0, 0.6, 0.8); indices [i % 3, i / 3] walk column by column.
            double[] cols = { 1, 0, 0, 0, 0.8, -0.6, 0, 0.6, 0.8 };
            for (int i = 0; i < 9; i++) Assert.Equal(cols[i], p.RefPlaneMatrix[i % 3, i / 3], 5);
            Assert.Equal(1, p.PlaneMask.Channels);
            // The red pixel reads back as 76, about 0.299 × 255, the red weight of a grey
            // conversion.
            using (var g = p.AlignMask.ToBitmap()) Assert.Equal(76, g.GetPixel(1, 2).G);
            Assert.Equal(cloud.Points.Select(x => x - c), p.RefCloud.Points);
        }
    }
}
