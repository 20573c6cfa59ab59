/*
 * Holds the application's shared hardware, settings, model list and database as static state, and
 * brings them up in a fixed order. Init first points the general setting at its JSON file. It then
 * starts the scanners (which read their setting path, signatures and profile from that setting),
 * the PLC, the dot-pin machine and the database, loads the models, and applies localization last.
 * Each Init step catches and logs its own exceptions, so startup continues past a failing device
 * and callers must check connection state with the Assert helpers. Terminate disconnects the PLC
 * and the scanners.
 */
using System;
using System.Collections.Generic;

using LotusAPI;
using LotusAPI.Data;
using LotusAPI.Controls.Editors;
using LotusAPI.Controls.TypeConverter;
using LotusAPI.Filters;
using LotusAPI.Math;
using LotusAPI.MV;
using LotusAPI.HW;
using LotusAPI.HW.PLC;
using LotusAPI.Controls;
using LotusAPI.Settings;

using Abeo.Controls;
using Abeo.Controls.Common;

using System.Drawing;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;


namespace WELDEFEN.App.PositionQC3D
{
    static class Global
    {
        /// <summary>
        /// Maps the two result labels to chart colors; a label other than "NG" or "OK" has no
        /// entry, so indexing with it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, Color> ChartColorMap = new Dictionary<string, Color>()
        {
            ["NG"] = SolarizedColorPalette.Red,
            ["OK"] = SolarizedColorPalette.Green,
        };

        /// <summary>
        /// Relative to the working directory, so the setting files move with it. Static fields
        /// initialize in textual order, so this value is set before DB below, whose constructor
        /// reads DbFile, which is built from it.
        /// </summary>
        public static string SettingDir = $"./{Application.ProductName}.Settings";
        public static string GeneralSettingFile => $"{SettingDir}/setting.json";
        public static string ResultDir => "D:/Results";

        /// <summary>
        /// ScannerCount sets how many slots InitScanners keeps in Scanners and how many signatures
        /// it looks up.
        /// </summary>
        public const int ScannerCount = 1;
        public const int CameraCount = 0;
        public const int RobotCount = 0;

        public static PlcMelsec Plc = new PlcMelsec("Melsec");
        public static string PlcSettingFile => $"{SettingDir}/plc.json";

        /// <summary>
        /// Returns the first PLC memory block whose Name matches exactly, turning a missing name
        /// into an exception instead of a null result.
        /// </summary>
        public static IPLC.MemoryBlock GetMemoryBlock(string name)
        {
            var r = Plc.MemoryBlocks.Find(x => x.Name == name);
            if (r == null) throw new Exception($"Failed to find memory block with Name='{name}'");
            return r;
        }

        /// <summary>
        /// Looks the name up among output pins; GetDIPin below does the same for input pins, and
        /// both throw when the map yields null.
        /// </summary>
        public static PinInfo GetDOPin(string name)
        {
            var r = Plc.PinMap[PinFunc.OUTPUT, name];
            if (r == null) throw new Exception($"Failed to find DO pin with Name='{name}'");
            return r;
        }

        public static PinInfo GetDIPin(string name)
        {
            var r = Plc.PinMap[PinFunc.INPUT, name];
            if (r == null) throw new Exception($"Failed to find DI pin with Name='{name}'");
            return r;
        }

        /// <summary>
        /// Drops any live connection, binds the PLC setting to plc.json, then calls Invalidate;
        /// failures are only logged, so the PLC may stay disconnected.
        /// </summary>
        static void InitPlc()
        {
            try
            {
                if (Plc.IsConnected) Plc.Disconnect();
                Logger.Info("Initializing PLC...");
                Plc.Setting.Serializer = new JsonSerializer(PlcSettingFile);
                Plc.Invalidate();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public static string ScannerSettingFile => $"{SettingDir}/scanner.json";

        /// <summary>
        /// Needs a non-empty scanner setting path in Setting and parses that file; an empty path
        /// throws before any file access.
        /// </summary>
        public static Json ReadScannerSettingFile()
        {
            if ((string)Setting.ScannerSettingFile == "")
                throw new Exception("No scanner setting file!");
            return Json.ReadFromFile((string)Setting.ScannerSettingFile);
        }

        public static List<AbeoScan> Scanners = new List<AbeoScan>();

        static void InitScanners()
        {
            try
            {
                // Only when the count differs, disconnects the old instances and rebuilds the list
                // as exactly ScannerCount null slots, so Scanners[i] below is always a valid
                // index. With ScannerCount 1 and an empty list this gives one null slot.
                if (Scanners.Count != ScannerCount)
                {
                    Scanners.ForEach(x => x?.Disconnect());
                    Scanners.Clear();
                    for (int i = 0; i < ScannerCount; i++)
                        Scanners.Add(null);
                }

                Logger.Info("Initializing Scanners...");
                Json json = ReadScannerSettingFile();
                Logger.Info("Connecting scanners...");
                var dict = Setting.ScannerSignatures.Value as Dictionary<string, string>;
                for (int i = 0; i < ScannerCount; i++)
                {
                    Logger.Debug($"Connecting scanner [{i}]...");
                    try
                    {
                        // Signatures are keyed by the scanner index as text, so scanner 0 needs
                        // the key "0". A missing key or a failed connect is logged, and that slot
                        // keeps its prior value (null on a first run) without stopping the other
                        // scanners.
                        var sig = dict[$"{i}"];
                        Scanners[i] = LotusAPI.HW.Utils.ConnectScanner(json, sig, (string)Setting.ScannerProfile);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Its serializer is set in Init, so Init must run before anything reads setting values.
        /// </summary>
        public static MySetting Setting = new MySetting();
        public static string LanguageDir => $"{SettingDir}/Language";
        public static string CurrentLanguageDir => $"{LanguageDir}/{(string)Setting.Language}";

        public static List<ModelConfig> Models = new List<ModelConfig>();
        public static string ModelSettingFile => $"{SettingDir}/model.json";

        static void InitModels()
        {
            try
            {
                Models?.ForEach(x => x.Init());
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Replaces the whole list from model.json, falling back to an empty list when the file
        /// parses to null. It then runs each model's Init to load the files the model refers to.
        /// </summary>
        public static void LoadModels()
        {
            try
            {
                Logger.Info("Loading models...");
                Models = JsonUtils.Read<List<ModelConfig>>(Json.ReadFromFile(ModelSettingFile)) ?? new List<ModelConfig>();
                InitModels();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public static void SaveModels()
        {
            try
            {
                // Returns without saving when the user declines.
                if (!DialogUtils.AskForPermission()) return;
                Logger.Info($"Saving model to {ModelSettingFile}...");
                JsonUtils.ToJson(Models).Save(ModelSettingFile);
                DialogUtils.ShowInfoMsg($"Model saved! ({ModelSettingFile})");
                // Re-initializes after saving so the runtime data is reloaded from the file paths
                // just saved.
                InitModels();
            }
            catch (Exception e) { Logger.Error(e.Message); }
        }

        public static string DbFile => $"{SettingDir}/database.db";

        public static MyDB DB = new MyDB();

        public static void InitDB()
        {
            try
            {
                DB.Connect();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public static void LocalizeType(Type type)
        {
            TypeUtils.SetPropertyInfo(type);
        }

        /// <summary>
        /// Loads type info from the current language folder and applies it to Setting and the PLC
        /// settings, using files named after those members. It then registers property info for the
        /// listed types and writes the type info back to the same folder.
        /// </summary>
        public static void Localize()
        {
            try
            {
                TypeUtils.LoadTypeInfo(CurrentLanguageDir);

                Setting.Localize(TypeUtils.GetCurrentTypeInfoFilePath(nameof(Setting)));
                Plc.Setting.Localize(TypeUtils.GetCurrentTypeInfoFilePath(nameof(Plc)));

                LocalizeType(typeof(ModelConfig));
                LocalizeType(typeof(PinInfo));
                LocalizeType(typeof(PinMap));
                LocalizeType(typeof(IPLC.MemoryBlock));
                LocalizeType(typeof(ICPAligner));

                TypeUtils.SaveTypeInfo(CurrentLanguageDir);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }


        public static string DotPinSettingFile => $"{SettingDir}/dotpin.json";

        public static DotPinMachine DotPin = new DotPinMachine();

        public static void InitDotPin()
        {
            try
            {
                Logger.Info("Initializing DotPin machine...");
                DotPin.Setting.Serializer = new JsonSerializer(DotPinSettingFile);
                // The exception is thrown when Connect returns false.
                if (!DotPin.Connect()) throw new Exception("Failed!");
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Order matters: the general setting's serializer comes first because InitScanners reads
        /// scanner values from it, and Localize runs last.
        /// </summary>
        public static void Init()
        {
            Setting.Serializer = new JsonSerializer(GeneralSettingFile);

            InitScanners();
            InitPlc();
            InitDotPin();
            InitDB();

            LoadModels();

            Localize();
        }

        internal static void Terminate()
        {
            try
            {
                LotusAPI.EventLog.Info("App terminated by user.", 0);
                Plc?.Disconnect();
                // Each scanner disconnects in its own try block so one failure does not skip the
                // rest; those errors are discarded rather than logged.
                Scanners.ForEach(x =>
                {
                    try
                    {
                        x?.Disconnect();
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public static void AssertPlcConnected()
        {
            if (!Plc.IsConnected) throw new Exception($"Plc not connected!");
        }

        /// <summary>
        /// idx must be within 0 to ScannerCount - 1.
        /// </summary>
        public static void AssertScannerConnected(int idx)
        {
            if (!Scanners[idx].IsConnected) throw new Exception($"Scanner[{idx}] not connected!");
        }
    }
}
