/*
 * Result holds one inspection result for one FDS side: a VisionData entry per index with images,
 * clouds, an OK flag and shift poses. Overall OK requires every entry to be OK. SaveDB writes one
 * database row with X/Y/Z columns for each shift amount, and SaveResult writes images, clouds and
 * per-entry JSON under a folder built from the result date, model and FDS name. Both methods log
 * errors instead of throwing.
 */
using LotusAPI;
using LotusAPI.Data;
using LotusAPI.MV;
using LotusAPI.Robotics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Image = LotusAPI.MV.Image;

namespace WELDEFEN.App.ValleNor
{
    [JsonSerializable()]
    public class Result
    {
        [JsonSerializable()]
        public class VisionData
        {
            /// <summary>
            /// Images and clouds are excluded from the JSON and written as separate files by
            /// SaveResult.
            /// </summary>
            [JsonSkip]
            public Image ImageBefore { get; set; } = null;

            [JsonSkip]
            public Image ImageAfter { get; set; } = null;

            [JsonSkip]
            public Pointcloud Scene { get; set; } = null;

            [JsonSkip]
            public Pointcloud SceneRaw { get; set; } = null;

            public bool OK { get; set; } = false;
            public List<RobotPose> ShiftData { get; set; } = new List<RobotPose>();
            public List<RobotPose> ShiftAmount { get; set; } = new List<RobotPose>();
        }

        public string FDSName { get; set; } = "";

        public CarModelConfig Model { get; protected set; } = null;

        public Dictionary<int, VisionData> Data { get; protected set; } = new Dictionary<int, VisionData>();

        public DateTime Date { get; set; } = DateTime.Now;

        [JsonSkip]
        public Bitmap Screenshot { get; set; } = null;

        public Result(string fdsname, CarModelConfig model)
        {
            Model = model;
            FDSName = fdsname;
        }

        /// <summary>
        /// True when no entry is NG, so an empty Data counts as OK.
        /// </summary>
        public bool OK => Data.Count(x => !x.Value.OK) == 0;

        public void SaveDB(MyDatabase db)
        {
            try
            {
                Logger.Debug("[" + FDSName + "] Saving database [" + (Model?.Name ?? "UnknownModel") + "]...");
                Row row = db.MyTable.NewRow();
                row["Date"] = Date;
                // Unlike the log line above, this reads Model.Name directly; with no model the
                // exception is logged and no row is inserted.
                row["Model"] = Model.Name;
                row["Result"] = OK ? "OK" : "NG";
                row["ResultDir"] = MyDir;
                foreach(var d in Data)
                {
                    // Column names join the data key and the shift index: key 1, index 2 writes
                    // X12, Y12 and Z12.
                    for(int i=0; i<d.Value.ShiftAmount.Count; i++)
                    {
                        RobotPose p = d.Value.ShiftAmount[i];
                        row[$"X{d.Key}{i}"] = (float)p.X;
                        row[$"Y{d.Key}{i}"] = (float)p.Y;
                        row[$"Z{d.Key}{i}"] = (float)p.Z;
                    }
                }
                db.MyTable.InsertRow(row);
            }
            catch(Exception ex_)
            {
                Logger.Error(ex_.Message);
            }
        }

        /// <summary>
        /// Built as &lt;ResultDir&gt;/&lt;yyyyMMdd&gt;/&lt;model or
        /// UnknownModel&gt;/&lt;HHmmss&gt;/&lt;FDSName&gt; from Date, so the folder stored by
        /// SaveDB and the one written by SaveResult match while Date is unchanged.
        /// </summary>
        private string MyDir => $"{Global.Settings.ResultDir.Value}/{Date.ToString("yyyyMMdd")}/{Model?.Name ?? "UnknownModel"}/{Date.ToString("HHmmss")}/{FDSName}";

        public void SaveResult()
        {
            try
            {
                string result_dir = MyDir;
                System.IO.Directory.CreateDirectory(result_dir);
                Logger.Debug("[" + FDSName + "] Saving result @[" + result_dir + "]...");
                // A null Screenshot throws here, so no per-entry files are written; the error is
                // only logged.
                Screenshot.Save(result_dir + "/screenshot.png");
                foreach (var d in Data)
                {
                    // Two-digit file suffix, e.g. key 3 gives "result_03.json" and
                    // "img_before_03.png".
                    string suffix = d.Key.ToString("00");
                    Json.WriteToFile(result_dir + "/result_" + suffix + ".json", JsonUtils.ToJson(d.Value, BindingFlags.Public | BindingFlags.Instance));
                    d.Value.ImageBefore?.Save(result_dir + "/img_before_" + suffix + ".png");
                    d.Value.ImageAfter?.Save(result_dir + "/img_after_" + suffix + ".png");
                    if (d.Value.Scene != null)
                        GObject.WriteASD(result_dir + "/cloud_" + suffix + ".asd", d.Value.Scene);
                    if (d.Value.SceneRaw != null)
                        GObject.WriteASD(result_dir + "/cloud_" + suffix + "_raw.asd", d.Value.SceneRaw);
                }
            }catch(Exception ex_)
            {
                Logger.Error(ex_.Message);
            }
        }
    }
}
