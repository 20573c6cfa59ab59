/*
 * HoleROI describes one hole to locate in a scan: a small ROI around the hole in the model's
 * normal image and a larger search region around it. Init cuts the ROI out of the model cloud's
 * normal image as a template, hands it to the matcher, and computes the reference HolePosition on
 * the model itself. CalcHolePosition later matches that template inside the search region of a new
 * cloud, moves from the match corner to the ROI center, fits a plane from the surrounding points
 * within a radius band, and projects the center onto that plane. Parent is filled in by
 * MultiHoleLocatorConfig.Init.
 */
using System.Drawing;
using LotusAPI.Robotics;
using System;
using LotusAPI;
using LotusAPI.MV;
using Point2i = LotusAPI.Math.Point2i;
using Rect2i = LotusAPI.Math.Rect2i;
using Math = System.Math;
using Image = LotusAPI.MV.Image;
using LotusAPI.Math;

namespace WELDEFEN.App.ValleNor
{
    [JsonSerializable()]
    public class HoleROI
    {
        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public ScanPosition Parent { get; internal set; } = null;
        RectangleF _search_region = new RectangleF();
        RectangleF _ROI = new RectangleF();

        [System.ComponentModel.ReadOnly(true)]
        public RectangleF SearchRegion { get => _search_region; set => _search_region = value; }
        [System.ComponentModel.ReadOnly(true)]
        public RectangleF ROI { get => _ROI; set => _ROI = value; }

        [System.ComponentModel.Browsable(false)]
        public TemplateMatcher Matcher { get; set; } = new TemplateMatcher();
        public float MinRadius { get; set; } = 10;
        public float MaxRadius { get; set; } = 50;

        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public Image TemplateImage { get; internal set; } = null;

        /// <summary>
        /// Half the ROI size, added to the match position to go from the template's corner to its
        /// center; e.g. a 40x30 ROI gives an offset of (20, 15).
        /// </summary>
        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public Point2f CenterOffset => new Point2f(ROI.Width / 2f, ROI.Height / 2f);
        

        /// <summary>
        /// Area must exceed 100 square pixels: 10x10 = 100 is invalid, 11x10 = 110 is valid.
        /// </summary>
        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public bool ROIValid => ROI.Width * ROI.Height > 100;

        /// <summary>
        /// Area must exceed 2500: a 50x50 region is invalid, 51x50 is valid.
        /// </summary>
        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public bool SearchRegionValid => SearchRegion.Width * SearchRegion.Height > 2500;

        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public bool Valid => ROIValid && SearchRegionValid;

        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public Plane3f HolePosition { get; internal set; } = null;

        /// <summary>
        /// Detection runs on the search region sub-image, so peak positions are local to it; adding
        /// the region's location maps the first peak back to full image coordinates. No peak
        /// throws, so callers must handle a missed hole.
        /// </summary>
        public Point2f Match(Pointcloud cloud, Image score_map)
        {
            var maxs = Matcher.Detect(cloud.NormalMat.SubImage((Rect2i)SearchRegion), score_map);
            if (maxs.Length == 0) throw new Exception("Failed to detect template");
            var max = maxs[0];
            Logger.Debug("Peak pos: " + max.Position + ", Score: " + max.Score);
            return max.Position + (Point2f)SearchRegion.Location;
        }
        public Plane3f CalcHolePosition(AbeoScan scanner, Pointcloud cloud, Image scoremap = null)
        {
            Point2f center = Match(cloud, scoremap) + CenterOffset;

            // The plane is estimated from cloud points around the center between MinRadius and
            // MaxRadius; the returned plane keeps that normal but is anchored at the center
            // projected onto it.
            Plane3f plane = Utils.EstimatePlane(cloud, scanner.Camera.ROI, scanner.Decoder, center, MinRadius, MaxRadius);
            Point3f pos = scanner.Decoder.ProjectToPlane(plane, center);

            return new Plane3f(pos, plane.Normal);
        }

        /// <summary>
        /// Zero radii get replacement values here; note that a zero MaxRadius becomes 20, not the
        /// 50 property default.
        /// </summary>
        public void Init(AbeoScan scanner, Pointcloud model_cloud)
        {
            if(MinRadius == 0)
                MinRadius = 10;
            if(MaxRadius == 0)
                MaxRadius = 20;
            // The template must be set before CalcHolePosition below, because that call runs Match
            // with this matcher.
            TemplateImage = model_cloud.NormalMat.SubImage((Rect2i)ROI).Clone() as Image;
            Matcher.SetTemplate(TemplateImage);
            // Run on the model cloud itself, so HolePosition is the hole's reference position on
            // the model; a failed match throws out of Init.
            HolePosition = CalcHolePosition(scanner, model_cloud);
            Logger.Debug("HolePos: " + HolePosition);
        }

        public float Xoffset { get; set; } = 0;
        public float Yoffset { get; set; } = 0;
        public float Zoffset { get; set; } = 0;

        public override string ToString()
        {
            return ROI.ToString();
        }
    }
}
