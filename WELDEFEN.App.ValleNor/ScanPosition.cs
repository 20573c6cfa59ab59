/*
 * ScanPosition is one named robot scan position: a robot pose read from a JSON file and the hole
 * locator configuration used at that pose. Assigning ScanPoseFile reads the file and accepts it
 * only if it holds exactly one pose. Init links HoleLocatorConfig back to this position and
 * initializes it with the scanner.
 */
using LotusAPI;
using LotusAPI.Controls.Editors;
using LotusAPI.MV;
using LotusAPI.Robotics;
using Abeo.Controls.Common;
using WELDEFEN.App.ValleNor.UI;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;

namespace WELDEFEN.App.ValleNor
{
    [JsonSerializable()]
    public class ScanPosition
    {
        [Category("Abeo")]
        [DisplayName("Name")]
        public string Name { get; set; } = "Position0";

        [Editor(typeof(JsonFileLocationEditor), typeof(UITypeEditor))]
        public string ScanPoseFile
        {
            get => _scanPoseFile;
            // The path is stored before reading, so a bad file keeps the new path but the previous
            // ScanPose; null is stored as "". A missing file yields an empty Json, zero poses and
            // a logged error.
            set
            {
                try
                {
                    Logger.Debug("Loading scan pose file @[" + value + "]...");
                    _scanPoseFile = value ?? "";
                    Json json = Json.ReadFromFile(_scanPoseFile) ?? new Json();
                    var poses = JsonUtils.Read<RobotPoseEx[]>(json, BindingFlags.Public | BindingFlags.Instance) ?? new RobotPoseEx[0];
                    // Exactly one pose is accepted; a file with zero or two poses is rejected.
                    if (poses.Length == 1)
                        ScanPose = poses[0];
                    else throw new Exception("Invalid file format (File must contain exactly 1 pose)");
                    Logger.Debug(Name + ".ScanPose: " + ScanPose.Pose?.ToString());
                }
                catch (Exception ex_)
                {
                    Logger.Error(ex_.Message);
                }
            }
        }

        public bool TranslationOnly { get; set; } = true;

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(MultiHoleLocatorConfigEditor), typeof(UITypeEditor))]
        public MultiHoleLocatorConfig HoleLocatorConfig { get; set; } = new MultiHoleLocatorConfig();

        [JsonSkip]
        [ReadOnly(true)]
        public RobotPoseEx ScanPose { get; protected set; } = new RobotPoseEx();



        public void Init(AbeoScan scanner)
        {
            Logger.Debug("Initializing scan position [" + Name + "]");

            // Parent is set first because HoleLocatorConfig.Init hands it to each HoleROI.
            HoleLocatorConfig.Parent = this;
            HoleLocatorConfig.Init(scanner);
        }

        public override string ToString() => Name;

        private string _scanPoseFile = "";
    }
}
