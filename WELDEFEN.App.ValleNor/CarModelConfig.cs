/*
 * Holds one car model's settings: its name, its scan positions, its shift-variable start number
 * and a file of user-frame poses. Assigning UserFramePoseFile loads the poses at once and checks
 * that there are three of them. Init hands a scanner to every scan position and then checks the
 * start number. Both paths log their errors instead of throwing, so a bad model still loads and
 * keeps whatever was read.
 */
using Abeo.Controls.Common;
using LotusAPI;
using LotusAPI.Controls.Editors;
using LotusAPI.Data;
using LotusAPI.HW;
using LotusAPI.MV;
using LotusAPI.Robotics;
using LotusAPI.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace WELDEFEN.App.ValleNor
{
    [JsonSerializable]
    public class CarModelConfig
    {
        public string Name { get; set; } = "MODEL0";

        [Editor(typeof(JsonFileLocationEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string UserFramePoseFile
        {
            get => _ufPoseFile;
            // Loading happens inside the setter, so the poses follow the path each time it is
            // assigned. A null read or a null parse gives an empty array, which then fails the
            // three-pose check.
            set
            {
                try
                {
                    Logger.Debug($"Loading UF poses @[{value}]...");
                    _ufPoseFile = value ?? "";
                    var json = Json.ReadFromFile(_ufPoseFile) ?? new Json();
                    UserFramePoses = JsonUtils.Read<RobotPoseEx[]>(json) ?? new RobotPoseEx[0];
                    for (int i = 0; i < UserFramePoses.Length; i++)
                    {
                        Logger.Debug($"{this.Name}.UF_Point[{i}]: " + UserFramePoses[i].Pose?.ToString());
                    }
                    // The poses stay assigned even when this check throws. The count error is only
                    // logged by the catch below.
                    this.AssertUFPoses();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
        }

        public void AssertUFPoses()
        {
            if (this.UserFramePoses.Length != 3) { throw new Exception("Invalid UF file, UF requires exactly 3 poses."); }
        }

        public void AssertShiftVariableStartIndex()
        {
            // With the default of -1, this logs an error during Init but nothing stops. Any value
            // of 0 or above passes.
            if (ShiftVariableStartNumber < 0) Logger.Error($"Model[{Name}] Invalid shift variable start index");
        }

        public void Init(AbeoScan scanner)
        {
            try
            {
                Logger.Debug($"Initializing model [{Name}]...");
                // If one scan position throws, the positions after it are not initialised and the
                // start-number check is skipped, because the catch below ends the method.
                ScanPositions.ForEach(x => x.Init(scanner));
                this.AssertShiftVariableStartIndex();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public override string ToString() => Name ?? "";

        [Editor(typeof(ObjectListEditor_<ScanPosition>), typeof(System.Drawing.Design.UITypeEditor))]
        public List<ScanPosition> ScanPositions { get; set; } = new List<ScanPosition>();

        /// <summary>
        /// Not serialized itself. It is rebuilt from UserFramePoseFile whenever that path is set.
        /// </summary>
        [JsonSkip, ReadOnly(true)]
        public RobotPoseEx[] UserFramePoses { get; protected set; } = new RobotPoseEx[0];
        string _ufPoseFile = "";

        public int ShiftVariableStartNumber { get; set; } = -1;
    }
}
