// Stand-in for the vendor's LotusAPI controls: the log view, screen crops, property editors and
// type converters, the login dialog and the log file watcher.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LotusAPI
{
    /// <summary>The stand-in's modal dialogs: a body above OK/Cancel.</summary>
    internal static class DialogForm
    {
        internal static Form Make(string title, Control body, int width, int height)
        {
            var f = new Form { Text = title, Size = new Size(width, height), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, ShowInTaskbar = false };
            AddButtons(f, body);
            return f;
        }

        internal static void AddButtons(Form f, Control body)
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var bar = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            bar.Controls.Add(ok);
            bar.Controls.Add(cancel);
            body.Dock = DockStyle.Fill;
            f.Controls.Add(body);
            f.Controls.Add(bar);
            f.AcceptButton = ok;
            f.CancelButton = cancel;
        }

        /// <summary>True on OK. When DialogUtils.Answer is set, nothing is shown and that is the answer.</summary>
        internal static bool Show(Form f) => DialogUtils.Answer ?? f.ShowDialog() == DialogResult.OK;
    }
}

namespace LotusAPI.Controls
{
    /// <summary>
    /// A log: lines from any thread are queued and written on the UI thread every UpdateInterval ms,
    /// coloured by level; the oldest lines go beyond LineBuffer.
    /// </summary>
    public class LogView : RichTextBox
    {
        readonly ConcurrentQueue<Tuple<LogLevel, DateTime, string>> _queue = new ConcurrentQueue<Tuple<LogLevel, DateTime, string>>();
        readonly Timer _timer = new Timer { Interval = 100 };

        public Color ColorDateTime { get; set; } = Color.Gray;
        public Color ColorDebug { get; set; } = Color.Gray;
        public Color ColorError { get; set; } = Color.Red;
        public Color ColorFatal { get; set; } = Color.Magenta;
        public Color ColorInfo { get; set; } = Color.Blue;
        /// <summary>Lines of no other level.</summary>
        public Color ColorNormal { get; set; } = Color.Black;
        /// <summary>Kept for the designer; LogLevel has no trace level.</summary>
        public Color ColorTrace { get; set; } = Color.Gray;
        public Color ColorWarning { get; set; } = Color.Orange;
        public int LineBuffer { get; set; } = 1000;
        public bool ShowDateTime { get; set; }
        public int UpdateInterval { get => _timer.Interval; set => _timer.Interval = System.Math.Max(1, value); }

        public LogView()
        {
            _timer.Tick += (o, e) => Flush();
            _timer.Start();
        }

        internal void Enqueue(LogLevel level, DateTime time, string message)
        {
            _queue.Enqueue(Tuple.Create(level, time, message));
            while (_queue.Count > System.Math.Max(1, LineBuffer) && _queue.TryDequeue(out _)) { }
        }

        void Flush()
        {
            if (_queue.IsEmpty || IsDisposed) return;
            bool ro = ReadOnly;
            ReadOnly = false;
            while (_queue.TryDequeue(out var l))
            {
                if (ShowDateTime) Append($"{l.Item2:yyyy-MM-dd HH:mm:ss.fff} ", ColorDateTime);
                Append($"[{l.Item1}] {l.Item3}\n", ColorOf(l.Item1));
            }
            var t = Text;
            int extra = t.Count(c => c == '\n') - LineBuffer, i = 0;
            while (extra-- > 0) i = t.IndexOf('\n', i) + 1;
            if (i > 0) { Select(0, i); SelectedText = ""; }
            ReadOnly = ro;
            Select(TextLength, 0);
            ScrollToCaret();
        }

        void Append(string s, Color c)
        {
            int start = TextLength;
            AppendText(s);
            Select(start, s.Length);
            SelectionColor = c;
        }

        Color ColorOf(LogLevel l) => l == LogLevel.Debug ? ColorDebug : l == LogLevel.Info ? ColorInfo : l == LogLevel.Warning ? ColorWarning
            : l == LogLevel.Error ? ColorError : l == LogLevel.Fatal ? ColorFatal : ColorNormal;

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>Queues the Logger's lines into a LogView.</summary>
    public class LogViewLogger
    {
        readonly LogView _view;
        public LogViewLogger(LogView view) { _view = view; }
        public void Write(LogLevel level, DateTime time, string message) => _view.Enqueue(level, time, message);
    }

    public static class ControlUtils
    {
        /// <summary>
        /// The control's client area as shown on screen (Mono's DrawToBitmap leaves out child
        /// controls); a control not on screen is drawn into the bitmap instead.
        /// </summary>
        public static Bitmap GetScreenCrop(Control control)
        {
            var r = control.RectangleToScreen(control.ClientRectangle);
            var bmp = new Bitmap(System.Math.Max(1, r.Width), System.Math.Max(1, r.Height));
            if (!control.IsHandleCreated || !control.Visible) control.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            else
            {
                // Lets pending paints (of a page just switched to) reach the screen first.
                control.Refresh();
                Application.DoEvents();
                // A screen of another depth than the bitmap (Xvfb's default of 8 bits) can't be copied.
                try { using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(r.Location, Point.Empty, bmp.Size); }
                catch (Exception) { control.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size)); }
            }
            return bmp;
        }
    }
}

namespace LotusAPI.Controls.Editors
{
    using static UITypeEditorEditStyle;

    /// <summary>An OpenFileDialog for a path property; Cancel keeps the old path.</summary>
    internal static class FilePicker
    {
        internal static object Pick(object value, string filter)
        {
            if (DialogUtils.Answer != null) return value;
            using (var d = new OpenFileDialog { Filter = filter + "|All files|*.*" })
            {
                var s = value as string;
                if (!string.IsNullOrEmpty(s) && File.Exists(s)) { d.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(s)); d.FileName = Path.GetFileName(s); }
                return d.ShowDialog() == DialogResult.OK ? d.FileName : value;
            }
        }
    }

    public class JsonFileLocationEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext c) => Modal;
        public override object EditValue(ITypeDescriptorContext c, IServiceProvider p, object v) => FilePicker.Pick(v, "JSON files|*.json");
    }

    public class PlyFileLocationEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext c) => Modal;
        public override object EditValue(ITypeDescriptorContext c, IServiceProvider p, object v) => FilePicker.Pick(v, "PLY files|*.ply");
    }

    public class ImageFileLocationEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext c) => Modal;
        public override object EditValue(ITypeDescriptorContext c, IServiceProvider p, object v) => FilePicker.Pick(v, "Images|*.png;*.bmp;*.jpg;*.jpeg;*.tif;*.tiff");
    }

    /// <summary>Edits the object itself in a FormObjectEditor (its values not kept in JSON stay).</summary>
    public class ObjectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext c) => Modal;
        public override object EditValue(ITypeDescriptorContext c, IServiceProvider p, object v)
        {
            if (v != null) using (var f = new FormObjectEditor(v)) DialogForm.Show(f);
            return v;
        }
    }

    /// <summary>Edits a copy of the value; OK returns the copy (so the owner sees a new value), Cancel the old one.</summary>
    public class PropertyEditor_<T> : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext c) => Modal;
        public override object EditValue(ITypeDescriptorContext c, IServiceProvider p, object v)
        {
            if (!(v is T t)) return v;
            var copy = JsonUtils.Read<T>(JsonUtils.ToJson(t));
            if (copy == null) return v;
            using (var f = new FormObjectEditor(copy)) return DialogForm.Show(f) ? copy : v;
        }
    }

    /// <summary>A list of the items with Add (a new T) / Remove and a property grid of the selected one.</summary>
    public class ObjectListEditor_<T> : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext c) => Modal;
        public override object EditValue(ITypeDescriptorContext c, IServiceProvider p, object v)
        {
            var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            foreach (var x in (v as IEnumerable<T>) ?? new T[0]) list.Items.Add(x);
            var grid = new PropertyGrid { Dock = DockStyle.Fill };
            list.SelectedIndexChanged += (o, e) => grid.SelectedObject = list.SelectedItem;
            grid.PropertyValueChanged += (o, e) => { if (list.SelectedIndex >= 0) list.Items[list.SelectedIndex] = grid.SelectedObject; };
            var add = new Button { Text = "Add", Dock = DockStyle.Bottom };
            add.Click += (o, e) => list.SelectedIndex = list.Items.Add(Activator.CreateInstance<T>());
            var remove = new Button { Text = "Remove", Dock = DockStyle.Bottom };
            remove.Click += (o, e) => { if (list.SelectedIndex >= 0) list.Items.RemoveAt(list.SelectedIndex); grid.SelectedObject = list.SelectedItem; };
            var split = new SplitContainer();
            split.Panel1.Controls.AddRange(new Control[] { list, remove, add });
            split.Panel2.Controls.Add(grid);
            using (var f = DialogForm.Make(typeof(T).Name, split, 800, 500))
                return DialogForm.Show(f) ? list.Items.Cast<T>().ToList() : v;
        }
    }

    /// <summary>A PropertyGrid of the object with OK/Cancel.</summary>
    public class FormObjectEditor : Form
    {
        public FormObjectEditor(object obj)
        {
            Text = obj?.GetType().Name ?? "";
            Size = new Size(500, 600);
            StartPosition = FormStartPosition.CenterParent;
            DialogForm.AddButtons(this, new PropertyGrid { SelectedObject = obj });
        }

        /// <summary>When DialogUtils.Answer is set, ShowDialog closes at once with that answer.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DialogUtils.Answer is bool a) DialogResult = a ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}

namespace LotusAPI.Controls.TypeConverter
{
    /// <summary>Text "a, b, ..." to and from a T through its named properties (brackets around it are allowed).</summary>
    internal static class Fields
    {
        static PropertyInfo[] Props(Type t, string[] names) => names.Select(n => t.GetProperty(n)).Where(p => p != null).ToArray();

        internal static string Format(object v, string[] names)
            => string.Join(", ", Props(v.GetType(), names).Select(p => Convert.ToString(p.GetValue(v), CultureInfo.InvariantCulture)));

        internal static object Parse(Type t, string s, string[] names)
        {
            var props = Props(t, names);
            var parts = s.Trim(' ', '(', ')', '[', ']').Split(',');
            if (parts.Length != props.Length) throw new FormatException($"{props.Length} values expected: {string.Join(", ", props.Select(p => p.Name))}");
            object o = Activator.CreateInstance(t);
            for (int i = 0; i < props.Length; i++)
                props[i].SetValue(o, Convert.ChangeType(double.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture), props[i].PropertyType, CultureInfo.InvariantCulture));
            return o;
        }
    }

    /// <summary>"x, y[, z]" through T's X, Y (and Z) properties.</summary>
    public class PointTypeConverter_<T> : System.ComponentModel.TypeConverter
    {
        static readonly string[] Names = { "X", "Y", "Z" };
        public override bool CanConvertFrom(ITypeDescriptorContext c, Type t) => t == typeof(string) || base.CanConvertFrom(c, t);
        public override bool CanConvertTo(ITypeDescriptorContext c, Type t) => t == typeof(string) || base.CanConvertTo(c, t);
        public override object ConvertFrom(ITypeDescriptorContext c, CultureInfo ci, object v) => v is string s ? Fields.Parse(typeof(T), s, Names) : base.ConvertFrom(c, ci, v);
        public override object ConvertTo(ITypeDescriptorContext c, CultureInfo ci, object v, Type t) => t == typeof(string) && v is T ? Fields.Format(v, Names) : base.ConvertTo(c, ci, v, t);
    }

    /// <summary>"x, y, width, height" through T's X, Y, Width and Height properties.</summary>
    public class RectTypeConverter_<T> : System.ComponentModel.TypeConverter
    {
        static readonly string[] Names = { "X", "Y", "Width", "Height" };
        public override bool CanConvertFrom(ITypeDescriptorContext c, Type t) => t == typeof(string) || base.CanConvertFrom(c, t);
        public override bool CanConvertTo(ITypeDescriptorContext c, Type t) => t == typeof(string) || base.CanConvertTo(c, t);
        public override object ConvertFrom(ITypeDescriptorContext c, CultureInfo ci, object v) => v is string s ? Fields.Parse(typeof(T), s, Names) : base.ConvertFrom(c, ci, v);
        public override object ConvertTo(ITypeDescriptorContext c, CultureInfo ci, object v, Type t) => t == typeof(string) && v is T ? Fields.Format(v, Names) : base.ConvertTo(c, ci, v, t);
    }
}

namespace LotusAPI.Dialogs
{
    /// <summary>The login dialog: a code typed into it runs the action registered for that code.</summary>
    public static class DialogLogin
    {
        static readonly Dictionary<string, Action> _actions = new Dictionary<string, Action>();

        public static void AddAction(string code, Action action) { lock (_actions) _actions[code] = action; }

        /// <summary>A password box with OK/Cancel; OK returns true, and a registered code's action runs after the dialog closes.</summary>
        internal static bool Show(string title)
        {
            var box = new TextBox { PasswordChar = '*' };
            string code;
            using (var f = DialogForm.Make(title, box, 320, 110))
            {
                if (!DialogForm.Show(f)) return false;
                code = box.Text;
            }
            Action action = null;
            lock (_actions) if (code.Length > 0) _actions.TryGetValue(code, out action);
            try { action?.Invoke(); }
            catch (Exception ex) { Logger.Error(ex.Message); }
            return true;
        }
    }
}

namespace LotusAPI.Utils
{
    /// <summary>Raises LogFileChangedEvent, on a WinForms timer, when a new *.log file (the next day's) appears
    /// in LogDirectory beside the one in use; lines written to a file do not raise it.</summary>
    public class LogFileWatcher : Component
    {
        public delegate void LogFileChangedEventHandler();
        public event LogFileChangedEventHandler LogFileChangedEvent;
        readonly Timer _timer = new Timer { Interval = 1000 };
        string[] _files = new string[0];

        public LogFileWatcher(IContainer container)
        {
            container?.Add(this);
            _timer.Tick += (o, e) => Check();
        }

        public int Interval { get => _timer.Interval; set => _timer.Interval = System.Math.Max(1, value); }
        public string LogDirectory { get; set; } = "./Logs/";

        public void Start()
        {
            _files = Files();
            _timer.Start();
        }

        void Check()
        {
            var files = Files();
            // The first file in an empty folder is the one in use, not a change.
            bool changed = _files.Length > 0 && files.Except(_files).Any();
            _files = files;
            if (changed) LogFileChangedEvent?.Invoke();
        }

        /// <summary>The *.log files in LogDirectory; none when there is no folder.</summary>
        string[] Files()
        {
            try { return Directory.Exists(LogDirectory) ? Directory.GetFiles(LogDirectory, "*.log") : new string[0]; }
            catch (Exception) { return new string[0]; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
