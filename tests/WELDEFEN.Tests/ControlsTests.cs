/*
 * Tests that ValleNor's Global.Localize writes one JSON type-info file per editor type into the
 * current language folder, and that names and descriptions edited in those files reach the
 * properties through TypeDescriptor. The constructor points Global.LanguageDir at a fresh
 * temporary folder. Dispose puts back the language folder and the ResultDir name and description
 * captured at construction, calls TypeUtils.Reset and deletes the folder, so later tests see the
 * untouched names.
 */
using System;
using System.ComponentModel;
using System.IO;
using LotusAPI;
using WELDEFEN.App.ValleNor;
using Xunit;

namespace WELDEFEN.Tests
{
    /// <summary>Type info files (display names of the editors' types and settings) through ValleNor's Global.Localize.</summary>
    public class ControlsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps the language files of separate tests apart.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "lang_" + Guid.NewGuid().ToString("N"));
        readonly string _languageDir = Global.LanguageDir;
        /// <summary>
        /// Captured before any Localize call, because Localize changes these values in place and
        /// Dispose must write the originals back.
        /// </summary>
        readonly string _name = Global.Settings.ResultDir.DisplayName, _desc = Global.Settings.ResultDir.Description;

        /// <summary>
        /// The "/a" subfolder leaves room for a sibling "/b" folder under the same root, so a test
        /// can switch folders and still check what stayed in "/a".
        /// </summary>
        public ControlsTests() => Global.LanguageDir = _root + "/a";

        public void Dispose()
        {
            Global.LanguageDir = _languageDir;
            Global.Settings.ResultDir.DisplayName = _name;
            Global.Settings.ResultDir.Description = _desc;
            TypeUtils.Reset();
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Global.CurrentLanguageDir is LanguageDir plus the Settings.Language value, as the check
        /// at the end of the second test shows.
        /// </summary>
        static string File_(string type) => Global.CurrentLanguageDir + "/" + type + ".json";
        static string Entry(string type, string prop, string key) => Json.ReadFromFile(File_(type))[prop][key].To("?");
        static PropertyDescriptor CarName => TypeDescriptor.GetProperties(typeof(CarModelConfig))["Name"];

        [Fact]
        public void LocalizeWritesTypeInfoAndShowsEditedNames()
        {
            // On an empty folder this creates a file for each listed type, with the property name
            // as DisplayName and an empty Description.
            Global.Localize();
            foreach (var t in new[] { "CarModelConfig", "ScanPosition", "TemplateMatcher", "HoleROI", "PinInfo" }) Assert.True(File.Exists(File_(t)), t);
            Assert.Equal("ScanPositions", Entry("CarModelConfig", "ScanPositions", "DisplayName"));
            Assert.Equal("", Entry("CarModelConfig", "ScanPositions", "Description"));

            // The overwrite leaves only the Name entry, so the later read-back shows whether the
            // missing entries come back.
            File.WriteAllText(File_("CarModelConfig"), "{\"Name\": {\"DisplayName\": \"Modellname\", \"Description\": \"Name des Modells\"}}");
            File.WriteAllText(File_("Setting"), "{\"ResultDir\": {\"DisplayName\": \"Ergebnisordner\", \"Description\": \"Ordner\"}}");
            // The second run reads the edited files, applies them to the property descriptors and
            // then saves again.
            Global.Localize();

            Assert.Equal("Modellname", CarName.DisplayName);
            Assert.Equal("Name des Modells", CarName.Description);
            // An instance's properties show the same localized name as the type's properties.
            Assert.Equal("Modellname", TypeDescriptor.GetProperties(new CarModelConfig())["Name"].DisplayName);
            var dir = TypeDescriptor.GetProperties(Global.Settings)["ResultDir"];
            Assert.Equal("Ergebnisordner", dir.DisplayName);
            Assert.Equal("Ordner", dir.Description);
            // The save that ends Localize keeps the edited entry and adds the missing ones.
            Assert.Equal("Modellname", Entry("CarModelConfig", "Name", "DisplayName"));
            Assert.Equal("ScanPositions", Entry("CarModelConfig", "ScanPositions", "DisplayName"));
        }

        [Fact]
        public void AnotherLanguageFolderReplacesTheNamesAndABrokenFileIsRewritten()
        {
            // The folder is made by hand because the files are written before Localize has ever
            // run.
            Directory.CreateDirectory(Global.CurrentLanguageDir);
            // Only DisplayName is given; the save fills Description in as an empty string.
            File.WriteAllText(File_("CarModelConfig"), "{\"Name\": {\"DisplayName\": \"Modellname\"}}");
            // An unparseable file does not stop Localize; it is rewritten with default entries.
            File.WriteAllText(File_("ScanPosition"), "{ not json");
            Global.Localize();
            Assert.Equal("Modellname", CarName.DisplayName);
            Assert.Equal("", Entry("CarModelConfig", "Name", "Description"));
            Assert.Equal("Name", Entry("ScanPosition", "Name", "DisplayName"));

            // The new folder has no files, so names go back to the property names and fresh files
            // are written, while the "/a" files stay.
            Global.LanguageDir = _root + "/b";
            Global.Localize();
            Assert.Equal("Name", CarName.DisplayName);
            Assert.Equal("Name", Entry("CarModelConfig", "Name", "DisplayName"));
            Assert.True(File.Exists(_root + "/a/" + Global.Settings.Language.Value + "/CarModelConfig.json"));
        }
    }
}
