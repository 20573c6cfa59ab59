/*
 * Declares the application's settings as Property_ members of a SettingObject, each built with a
 * default value and a group name (GENERAL, REGISTRATION or SCANNER), some with a dedicated editor
 * type. The constructor hooks a handler to PropertyChangedEvent so changes to these properties
 * reach it.
 */
using Abeo.Controls.Common;
using LotusAPI;
using LotusAPI.Controls.Editors;
using LotusAPI.MV;
using LotusAPI.Settings;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WELDEFEN.App.PositionQC3D
{
    public class MySetting : SettingObject
    {
        public Property_<bool> SimpleIOView { get; } = new(true, "GENERAL", WriteProtectionType.Disabled);
        public Property_<string> Language { get; } = new("ko", "GENERAL", WriteProtectionType.Disabled);
        public Property_<bool> EnableManualIO { get; } = new(false, "GENERAL", WriteProtectionType.Disabled);
        /// <summary>
        /// Kept as text in "07:00" form rather than as a time type, so any reader has to parse it.
        /// </summary>
        public Property_<string> ResetTime { get; } = new("07:00", "GENERAL", WriteProtectionType.Disabled);
        /// <summary>
        /// Unlike its neighbours, this one is built without a WriteProtectionType argument.
        /// </summary>
        public Property_<int> CpkHistogramBinCount { get; } = new(50, "GENERAL");
        public Property_<bool> VisionPass { get; } = new(false, "GENERAL", WriteProtectionType.Disabled);

        /// <summary>
        /// Defaults to a fresh ICPAligner and is edited through PropertyEditor_&lt;ICPAligner&gt;.
        /// </summary>
        public Property_<ICPAligner> Aligner { get; } = new(new ICPAligner(), "REGISTRATION", typeof(PropertyEditor_<ICPAligner>), WriteProtectionType.Disabled);
        public Property_<float> MaxError { get; } = new(.8f, "REGISTRATION", WriteProtectionType.Disabled);

        public Property_<string> ScannerSettingFile { get; } = new("", "SCANNER", typeof(JsonFileLocationEditor), WriteProtectionType.Disabled);
        public Property_<string> ScannerProfile { get; } = new("Default", "SCANNER", WriteProtectionType.Disabled);

        public Property_<Dictionary<string, string>> ScannerSignatures { get; } = new(new(), "SCANNER", true, true);

        public MySetting()
        {
            PropertyChangedEvent += MySetting_PropertyChangedEvent;
        }

        private void MySetting_PropertyChangedEvent(object sender, Property e)
        {
        }
    }
}
