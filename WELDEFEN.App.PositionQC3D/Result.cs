/*
 * Holds one inspection result: a model configuration plus two measured points, A and B, and it
 * passes only when both points pass. The creation time and the verdict choose the output folder,
 * and Save and InsertDB each recompute that folder, so the points' OK flags need to be final
 * before either is called. GetResultTable turns the points into a display table, InsertDB appends
 * a row to MyDB.MyTable, and Save writes JSON, a screenshot and the scanned scene into the folder.
 * Each of these logs exceptions instead of throwing them.
 */
using LotusAPI;
using LotusAPI.Data;
using LotusAPI.MV;
using System;
using System.Data;
using System.Drawing;

namespace WELDEFEN.App.PositionQC3D
{
    [JsonSerializable]
    public class Result
    {
        public ModelConfig Model { get; set; }

        [JsonSerializable]
        public class PointData
        {
            /// <summary>
            /// Excluded from JSON, so result.json and ToString carry no point cloud data.
            /// </summary>
            [JsonSkip]
            public LotusAPI.MV.Pointcloud Cloud { get; set; }

            /// <summary>
            /// Starts as the identity matrix, meaning no transform until one is assigned.
            /// </summary>
            public LotusAPI.Math.Matrix44d Matrix { get; set; } = LotusAPI.Math.Matrix44d.Eye();

            public float Dist { get; set; }

            public float Fitness { get; set; } = 999;


            public LotusAPI.Math.Point3f P { get; set; } = new(0, 0, 0);

            public float Z0 { get; set; } = 0;
            public float Z1 { get; set; } = 0;
            public float Z2 { get; set; } = 0;
            public float Z3 { get; set; } = 0;


            /// <summary>
            /// A point counts as NG until something sets this to true.
            /// </summary>
            public bool OK { get; set; } = false;

            public override string ToString()
                => JsonUtils.ToJson(this).ToString();
        }

        public PointData PointA { get; set; } = new();
        public PointData PointB { get; set; } = new();

        /// <summary>
        /// Set once at construction and reused for the folder, the screenshot name and the DATE
        /// column; it is not written to JSON.
        /// </summary>
        [JsonSkip]
        public DateTime Date { get; internal set; } = DateTime.Now;

        public Result(ModelConfig mdl)
        {
            Model = mdl;
        }

        public bool OK
            => PointA.OK && PointB.OK;

        /// <summary>
        /// Recomputed on every read, so a failed result gives
        /// ResultDir/NG/&lt;yyyyMMdd&gt;/&lt;Model.Name&gt;/&lt;yyyyMMdd_HHmmss&gt;. If a point's
        /// OK flag changes between two reads, the path moves between the OK and NG branches.
        /// </summary>
        public string MyDir
            => Global.ResultDir
            + "/" + (OK ? "OK" : "NG")
            + "/" + Date.ToString("yyyyMMdd")
            + "/" + Model.Name
            + "/" + Date.ToString("yyyyMMdd_HHmmss");

        [JsonSkip] public Bitmap Screenshot { get; set; }
        [JsonSkip] public Pointcloud Scene { get; set; }

        public string CommitCode { get; set; } = "";
        public string CommitNo { get; set; } = "";
        public string BodyNo { get; set; } = "";

        /// <summary>
        /// Builds a seven-column table with rows A and B, where every value is text with four
        /// decimals (1.5f becomes "1.5000"). Returns null if building the table fails.
        /// </summary>
        public DataTable GetResultTable()
        {
            try
            {
                DataTable tbl = new DataTable();
                tbl.Columns.Add(" ", typeof(string));
                tbl.Columns.Add("X(mm)", typeof(string));
                tbl.Columns.Add("Y(mm)", typeof(string));

                tbl.Columns.Add("Z0(mm)", typeof(string));
                tbl.Columns.Add("Z1(mm)", typeof(string));
                tbl.Columns.Add("Z2(mm)", typeof(string));
                tbl.Columns.Add("Z3(mm)", typeof(string));

                // Cells are filled by position, so each index must follow the column order added
                // above.
                var rowA = tbl.NewRow();
                rowA[0] = "A";
                rowA[1] = PointA.P.X.ToString("0.0000");
                rowA[2] = PointA.P.Y.ToString("0.0000");
                rowA[3] = PointA.Z0.ToString("0.0000");
                rowA[4] = PointA.Z1.ToString("0.0000");
                rowA[5] = PointA.Z2.ToString("0.0000");
                rowA[6] = PointA.Z3.ToString("0.0000");
                tbl.Rows.Add(rowA);

                var rowB = tbl.NewRow();
                rowB[0] = "B";
                rowB[1] = PointB.P.X.ToString("0.0000");
                rowB[2] = PointB.P.Y.ToString("0.0000");
                rowB[3] = PointB.Z0.ToString("0.0000");
                rowB[4] = PointB.Z1.ToString("0.0000");
                rowB[5] = PointB.Z2.ToString("0.0000");
                rowB[6] = PointB.Z3.ToString("0.0000");
                tbl.Rows.Add(rowB);

                return tbl;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            return null;
        }

        public void InsertDB()
        {
            try
            {
                Logger.Debug("Updating database...");
                var row = MyDB.MyTable.NewRow();
                row["ID"] = 0;
                row["DATE"] = Date;
                // The model column takes CarType, while the folder path uses Model.Name.
                row["MODEL"] = Model.CarType;
                row["COMMIT_CODE"] = CommitCode;
                row["COMMIT_NO"] = CommitNo;
                row["BODY_NO"] = BodyNo;
                row["RESULT"] = OK ? "OK" : "NG";
                // Stores the path as computed now, which matches Save's folder only while OK and
                // Date stay the same.
                row["RESULT_DIR"] = MyDir;
                row["AFIT"] = PointA.Fitness;
                row["ADIST"] = PointA.Dist;
                row["AX"] = PointA.P.X;
                row["AY"] = PointA.P.Y;
                row["AZ0"] = PointA.Z0;
                row["AZ1"] = PointA.Z1;
                row["AZ2"] = PointA.Z2;
                row["AZ3"] = PointA.Z3;
                row["BFIT"] = PointB.Fitness;
                row["BDIST"] = PointB.Dist;
                row["BX"] = PointB.P.X;
                row["BY"] = PointB.P.Y;
                row["BZ0"] = PointB.Z0;
                row["BZ1"] = PointB.Z1;
                row["BZ2"] = PointB.Z2;
                row["BZ3"] = PointB.Z3;
                MyDB.MyTable.InsertRow(row);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }


        public void Save()
        {
            try
            {
                Logger.Debug($"Saving result [{MyDir}]...");
                // Created first because every file below is written inside it; if creation fails,
                // the outer catch skips all the writes.
                System.IO.Directory.CreateDirectory(MyDir);
                try
                {
                    // JSON is written first, so if the screenshot is null or fails to save,
                    // result.json already exists. The scene save below still runs because it has
                    // its own try block.
                    JsonUtils.ToJson(this).Save($"{MyDir}/result.json");
                    Logger.Debug("Saving screenshot...");
                    Screenshot.Save($"{MyDir}/screenshot_{Date.ToString("yyyyMMdd_HHmmss")}.jpg");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }

                try
                {
                    Logger.Debug("Saving scan data...");
                    if (Scene is not null)
                        GObject.WritePLY($"{MyDir}/scene.ply", Scene);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }


    }
}
