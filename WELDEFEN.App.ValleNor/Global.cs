/*
 * Global holds the application-wide static state: file and folder paths, display colors, the
 * running mode flag, the main form and the MySetting instance that stores user settings. Init
 * first binds the settings to a JSON file in the settings folder, then runs Localize. Localize
 * loads the type info for the current language folder, applies it to the settings and to a fixed
 * list of types, and saves it back. Failures at each stage are logged rather than thrown, so
 * startup goes on with whatever state was reached. MySetting watches its own property changes and
 * creates the result folder when ResultDir changes.
 */
using Abeo.Controls;
using Abeo.Controls.Common;
using WELDEFEN.App.ValleNor.UI;
using LotusAPI;
using LotusAPI.Controls.Common;
using LotusAPI.Data;
using LotusAPI.MV;
using LotusAPI.Settings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace WELDEFEN.App.ValleNor
{
    public class Global
    {
        #region Init methods
        /// <summary>
        /// Used as a guard: it returns silently when manual signals are enabled and throws
        /// otherwise, so callers stop before doing any manual I/O.
        /// </summary>
        public void AssertManualSignal()
        {
            if (Settings.EnableManualSignal == false)
            {
                throw new Exception("Manual signal is disabled!");
            }
        }
        /// <summary>
        /// Rebuilt on every read, so a change to Settings.Language moves the folder; with the
        /// default "ko" it gives "./&lt;ProductName&gt;.Settings/Language/ko".
        /// </summary>
        public static string CurrentLanguageDir => LanguageDir + "/" + Settings.Language;
        public static void InitModels()
        {
        }
        public static void LocalizeType(Type type) => TypeUtils.SetPropertyInfo(type);
        public static void Localize()
        {
            try
            {
                // The type info is loaded before the per-type calls and saved after them, so the
                // saved file holds the info as it stands once every listed type has been
                // processed; an exception at any step skips the rest, including the save.
                TypeUtils.LoadTypeInfo(CurrentLanguageDir);
                Settings.Localize(TypeUtils.GetCurrentTypeInfoFilePath("Setting"));

                LocalizeType(typeof(CarModelConfig));
                LocalizeType(typeof(ScanPosition));
                LocalizeType(typeof(TemplateMatcher));
                LocalizeType(typeof(HoleROI));
                LocalizeType(typeof(LotusAPI.HW.PinInfo));

                TypeUtils.SaveTypeInfo(CurrentLanguageDir);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public static void Init()
        {
            try
            {
                // This shares one try block with Localize, so a failure creating the serializer
                // also skips localization and only logs the message.
                Settings.Serializer = new LotusAPI.Settings.JsonSerializer(SettingFile);

                Localize();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        public static void DisconnectAll()
        {
        }
        internal static void Terminate()
        {
            try
            {
              // Closing only records an event log entry; a failure there is logged and does not
              // block shutdown.
              EventLog.Info("App closed by user.", 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        #endregion

        #region Variables & Settings
        public static Color Color_PinON = SolarizedColorPalette.Green;
        public static Color Color_PinOFF = SolarizedColorPalette.Base03;
        public static Color Color_OK = SolarizedColorPalette.Green;
        public static Color Color_NG = SolarizedColorPalette.Red;
        public static Color Color_IDLE = SolarizedColorPalette.Yellow;
        public static string FDSID_LH = "LH";
        public static string FDSID_RH = "RH";
        public static Dictionary<string, Color> ChartColorMap = new Dictionary<string, Color>()
        {
            ["NG"] = SolarizedColorPalette.Red,
            ["OK"] = SolarizedColorPalette.Green
        };

        /// <summary>
        /// These are static field initializers, so they run once in textual order: SettingFile and
        /// LanguageDir are built from SettingDir's initial value and do not follow later
        /// assignments to SettingDir.
        /// </summary>
        public static string SettingDir = "./" + Application.ProductName + ".Settings";
        public static string SettingFile = SettingDir + "/setting.json";
        public static string LanguageDir = SettingDir + "/Language";
        /// <summary>
        /// Also seeds the default of MySetting.ResultDir.
        /// </summary>
        public static string ResultDir = @"D:/Results";
        public static string LogDir = @"D:/Results/Logs";
        public static bool IsAuto = false;
        

        /// <summary>
        /// Declared after the path fields on purpose: MySetting's property defaults read
        /// Global.ResultDir and Global.SettingDir, which would still be null if this initializer
        /// ran first.
        /// </summary>
        public static MySetting Settings = new MySetting();
        public class MySetting : SettingObject
        {
            public Property_<string> ResultDir { get; } = new Property_<string>(Global.ResultDir, WriteProtectionType.None, "", "", "GENERAL", true, true);
            public Property_<string> SettingDir { get; } = new Property_<string>(Global.SettingDir, WriteProtectionType.None, "", "", "GENERAL", true, true);
            public Property_<bool> SimpleIOView { get; } = new Property_<bool>(true, WriteProtectionType.None, "", "", "GENERAL", true, false);

            /// <summary>
            /// Defaults to off, so AssertManualSignal throws until a developer enables it.
            /// </summary>
            public Property_<bool> EnableManualSignal { get; } = new Property_<bool>(false, WriteProtectionType.Developer, "", "", "SIGNALS", true, false);
            /// <summary>
            /// Byte indices on the robot read by RobotInputScanner: the input byte, the output
            /// byte, and the check byte it toggles.
            /// </summary>
            public Property_<int> RobotInputByte { get; } = new Property_<int>(0, WriteProtectionType.Developer, "", "", "SIGNALS", true, false);
            public Property_<int> RobotOutputByte { get; } = new Property_<int>(1, WriteProtectionType.Developer, "", "", "SIGNALS", true, false);
            public Property_<int> RobotCheckByte { get; } = new Property_<int>(2, WriteProtectionType.Developer, "", "", "SIGNALS", true, false);
            public Property_<int> VisionPassByte { get; } = new Property_<int>(3, WriteProtectionType.Developer, "", "", "SIGNALS", true, false);

            public Property_<int> PointcloudStep { get; } = new Property_<int>(6, WriteProtectionType.Developer, "", "", "DISPLAY", true, false);
            /// <summary>
            /// Value in milliseconds.
            /// </summary>
            public Property_<int> RobotPollInterval { get; } = new Property_<int>(200, WriteProtectionType.Developer, "", "", "SIGNALS", true, false); //ms


            public Property_<string> Language { get; } = new Property_<string>("ko", WriteProtectionType.Admin, "", "", "GENERAL", true, false);

            public MySetting()
            {
                // Subscribing in the constructor routes every property change of this instance
                // through the handler, but only ResultDir is acted on.
                PropertyChangedEvent += MySetting_PropertyChangedEvent;
            }

            private void MySetting_PropertyChangedEvent(object sender, Property e)
            {
                try
                {
                    switch (e.Name)
                    {
                        // Creates the new result folder at once so later saves can write into it;
                        // an invalid path is logged, not thrown, and the value stays set.
                        case nameof(ResultDir): System.IO.Directory.CreateDirectory(ResultDir); break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
        }
        public static FormMain MainForm = null;
        #endregion
    }
}
