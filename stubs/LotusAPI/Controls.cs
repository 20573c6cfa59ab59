// Stand-in for the vendor's LotusAPI controls: log view, editors and type converters, the login
// dialog, the log file watcher and the type info (display names) files.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace LotusAPI
{
    /// <summary>
    /// Display names and descriptions of types' properties, one JSON file per type in the language
    /// folder: {"Property": {"DisplayName": "...", "Description": "..."}}.
    /// </summary>
    public static class TypeUtils
    {
        public static void SetPropertyInfo(Type type) => throw new NotImplementedException();
        public static void LoadTypeInfo(string dir) => throw new NotImplementedException();
        public static void SaveTypeInfo(string dir) => throw new NotImplementedException();
        public static string GetCurrentTypeInfoFilePath(string name) => throw new NotImplementedException();
        public static bool ShowTypeEditorDialog(bool readOnly) => throw new NotImplementedException();
    }
}

namespace LotusAPI.Controls
{
    public class LogView : RichTextBox
    {
        public Color ColorDateTime { get; set; }
        public Color ColorDebug { get; set; }
        public Color ColorError { get; set; }
        public Color ColorFatal { get; set; }
        public Color ColorInfo { get; set; }
        public Color ColorNormal { get; set; }
        public Color ColorTrace { get; set; }
        public Color ColorWarning { get; set; }
        public int LineBuffer { get; set; }
        public bool ShowDateTime { get; set; }
        public int UpdateInterval { get; set; }
    }

    public class LogViewLogger
    {
        public LogViewLogger(LogView view) => throw new NotImplementedException();
        public void Write(LogLevel level, DateTime time, string message) => throw new NotImplementedException();
    }

    public static class ControlUtils
    {
        public static Bitmap GetScreenCrop(Control control) => throw new NotImplementedException();
    }
}

namespace LotusAPI.Controls.Editors
{
    public class JsonFileLocationEditor : UITypeEditor { }
    public class PlyFileLocationEditor : UITypeEditor { }
    public class ImageFileLocationEditor : UITypeEditor { }
    public class ObjectEditor : UITypeEditor { }
    public class ObjectListEditor_<T> : UITypeEditor { }
    public class PropertyEditor_<T> : UITypeEditor { }

    public class FormObjectEditor : Form
    {
        public FormObjectEditor(object obj) => throw new NotImplementedException();
    }
}

namespace LotusAPI.Controls.TypeConverter
{
    public class PointTypeConverter_<T> : System.ComponentModel.TypeConverter { }
    public class RectTypeConverter_<T> : System.ComponentModel.TypeConverter { }
}

namespace LotusAPI.Dialogs
{
    /// <summary>The login dialog: a code typed into it runs the action registered for that code.</summary>
    public static class DialogLogin
    {
        public static void AddAction(string code, Action action) => throw new NotImplementedException();
        internal static bool Show(string title) => throw new NotImplementedException();
    }
}

namespace LotusAPI.Utils
{
    public class LogFileWatcher : Component
    {
        public delegate void LogFileChangedEventHandler();
        public event LogFileChangedEventHandler LogFileChangedEvent;
        public LogFileWatcher(IContainer container) => throw new NotImplementedException();
        public int Interval { get; set; }
        public string LogDirectory { get; set; }
        public void Start() => throw new NotImplementedException();
    }
}
