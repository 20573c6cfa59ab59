/*
 * ModelLocatorConfig finds a model point cloud inside a scene cloud. Assigning ModelFile reads a
 * PLY file into Model. Init then trains the 3D pattern search on Model and precomputes the sample
 * indices used by ICP and by the overlap count, so it must run after a model is loaded and before
 * FindMatch. FindMatch takes the first coarse match, refines it with two ICP passes, measures the
 * share of overlapping samples, and accepts the match only if fitness and overlap both pass their
 * limits.
 */
using LotusAPI;
using LotusAPI.MV;
using LotusAPI.Math;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using LotusAPI.Controls.Editors;
using Abeo.Controls.Common;

namespace WELDEFEN.App.ValleNor
{
    [JsonSerializable()]
    public class ModelLocatorConfig
    {
        string _modelFile = "";

        [Editor(typeof(JsonFileLocationEditor), typeof(UITypeEditor))]
        public string ModelFile
        {
            get => _modelFile;
            // Model is assigned before _modelFile, so if reading fails neither changes: the
            // previous file and model stay in place and the error is only logged.
            set
            {
                try
                {
                    Logger.Debug("Loading model file [" + value + "]");
                    Model = new Pointcloud(GObject.ReadPLY(value));
                    _modelFile = value;
                }catch(Exception ex_)
                {
                    Logger.Error(ex_.Message);
                }
            }
        }

        [Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
        public ICPAligner Aligner { get; set; } = new ICPAligner();

        [Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
        public PatternSearch3D Locator { get; set; } = new PatternSearch3D();

        [Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
        public CircleDetector CircleDetector { get; set; } = new CircleDetector();

        public bool AddConeFeature { get; set; } = true;

        public float ConeRadius { get; set; } = 20;

        public float ConeHeight { get; set; } = 50;

        public int ConeStep { get; set; } = 100;

        public float OverlapSamplingRadius { get; set; } = 2;

        /// <summary>
        /// MaxFitness is an upper bound on the final ICP fitness; MinOverlap is a percentage from 0
        /// to 100, matching the scale computed in FindMatch.
        /// </summary>
        public double MaxFitness { get; set; } = 0.5;
        public double MinOverlap { get; set; } = 80; //Percent

        [JsonSkip]
        public Pointcloud Model { get; protected set; } = null;

        [JsonSkip]
        public uint[] ICPSamples { get; protected set; } = null;

        [JsonSkip]
        public uint[] OverlapSamples { get; protected set; } = null;



        /// <summary>
        /// Locator.Model must be set before Train; an exception at any step leaves the remaining
        /// sample arrays unset and is only logged.
        /// </summary>
        public void Init()
        {
            try
            {
                Logger.Debug("Training model...");
                Locator.Model = Model;
                Locator.Train();
                Logger.Debug("Computing icp samples...");
                ICPSamples = Aligner.GetSamples(Model);
                OverlapSamples = Model.ComputeUniformSamples(OverlapSamplingRadius);
            }
            catch(Exception ex_)
            {
                Logger.Error(ex_.Message);
            }
        }

        public bool FindMatch(Pointcloud scene, out Pointcloud result, out double overlap, out double fitness)
        {
            // These defaults make the return value false whenever an exception occurs before real
            // values are computed, since 999 fails MaxFitness and 0 fails MinOverlap.
            result = null;
            fitness = 999;
            overlap = 0;
            try
            {
                var transforms = Locator.FindMatches(scene);
                result = Model.Clone() as Pointcloud;
                Logger.Debug($"Found {transforms.Length} results");
                // With no coarse match the clone keeps the model's own matrix, and ICP starts from
                // there.
                if (transforms.Length != 0) result.Matrix = transforms[0];
                // The point-to-plane pass refines the pose first and the point-to-point pass then
                // overwrites fitness, so only the second value is tested; the metric is left at
                // PointToPoint afterwards.
                Aligner.Metric = ICPAligner_Metric.PointToPlane;
                fitness = Aligner.Apply(scene, result, ICPSamples);
                Aligner.Metric = ICPAligner_Metric.PointToPoint;
                fitness = Aligner.Apply(scene, result, ICPSamples);

                // Percentage of overlap samples that overlap the scene, e.g. 850 of 1000 samples
                // gives 85.0, which passes the default MinOverlap of 80.
                overlap = (double)(100 * result.CountOverlap(scene, OverlapSamples)) / OverlapSamples.Length;
            }
            catch (Exception ex_)
            {
                Logger.Error(ex_.Message);
            }
            Logger.Debug("Fitness: " + fitness.ToString("0.000"));
            Logger.Debug("Overlap: " + overlap.ToString("0.000"));
            // Both comparisons are strict: an overlap of exactly 80 or a fitness of exactly 0.5
            // fails with the defaults.
            return fitness < MaxFitness && overlap > MinOverlap;
        }

        public override string ToString() => ModelFile;
    }
}
