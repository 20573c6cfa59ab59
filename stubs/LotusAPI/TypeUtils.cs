// Stand-in for the vendor's type info files: display names and descriptions of types' properties,
// read from and written to the language folder, shown by PropertyGrids, and edited in a dialog.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace LotusAPI
{
    /// <summary>
    /// Display names and descriptions of types' properties, one JSON file per type in the language
    /// folder: {dir}/{TypeName}.json = {"Property": {"DisplayName": "...", "Description": "..."}}.
    /// </summary>
    public static class TypeUtils
    {
        // File name (type name) -> property -> [display name, description], as loaded or edited.
        static Dictionary<string, Dictionary<string, string[]>> _info = new Dictionary<string, Dictionary<string, string[]>>();
        static readonly List<Type> _types = new List<Type>();
        static readonly Dictionary<Type, TypeDescriptionProvider> _providers = new Dictionary<Type, TypeDescriptionProvider>();
        static string _dir = ".";

        /// <summary>Reads every type info file of dir (a missing folder has none) and makes it the current folder.</summary>
        public static void LoadTypeInfo(string dir)
        {
            _dir = dir;
            _info = new Dictionary<string, Dictionary<string, string[]>>();
            if (!Directory.Exists(dir)) return;
            foreach (var f in Directory.GetFiles(dir, "*.json"))
            {
                if (!(Json.ReadFromFile(f)?.Token is JObject o)) continue;
                var d = _info[Path.GetFileNameWithoutExtension(f)] = new Dictionary<string, string[]>();
                foreach (var p in o.Properties())
                    if (p.Value is JObject e) d[p.Name] = new[] { (string)e["DisplayName"], (string)e["Description"] };
            }
        }

        public static string GetCurrentTypeInfoFilePath(string name) => _dir + "/" + name + ".json";

        /// <summary>Registers the type and shows its loaded names and descriptions in PropertyGrids.</summary>
        public static void SetPropertyInfo(Type type)
        {
            if (!_types.Contains(type)) _types.Add(type);
            if (_providers.TryGetValue(type, out var old)) TypeDescriptor.RemoveProvider(old, type);
            var p = _providers[type] = new Provider(TypeDescriptor.GetProvider(type), Entries(type));
            TypeDescriptor.AddProvider(p, type);
        }

        /// <summary>Writes the entries of every registered type into dir.</summary>
        public static void SaveTypeInfo(string dir)
        {
            foreach (var t in _types)
            {
                var o = new JObject();
                foreach (var e in Entries(t)) o[e.Key] = new JObject { ["DisplayName"] = e.Value[0], ["Description"] = e.Value[1] };
                new Json(o).Save(dir + "/" + t.Name + ".json");
            }
        }

        /// <summary>A grid of all registered types' entries; OK saves them to the current folder.</summary>
        public static bool ShowTypeEditorDialog(bool readOnly)
        {
            var grid = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = readOnly, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (var h in new[] { "Type", "Property", "DisplayName", "Description" }) grid.Columns.Add(h, h);
            grid.Columns[0].ReadOnly = grid.Columns[1].ReadOnly = true;
            var rows = new List<string[]>();
            foreach (var t in _types)
                foreach (var e in Entries(t)) { grid.Rows.Add(t.Name, e.Key, e.Value[0], e.Value[1]); rows.Add(e.Value); }
            using (var f = DialogForm.Make("Type info", grid, 800, 600))
            {
                if (!DialogForm.Show(f)) return false;
                grid.EndEdit();
                for (int i = 0; i < rows.Count && !readOnly; i++)
                    for (int c = 0; c < 2; c++) rows[i][c] = grid.Rows[i].Cells[c + 2].Value as string ?? "";
            }
            SaveTypeInfo(_dir);
            return true;
        }

        /// <summary>The type's entries, with the property name and "" for what is not loaded.</summary>
        static Dictionary<string, string[]> Entries(Type t)
        {
            if (!_info.TryGetValue(t.Name, out var d)) _info[t.Name] = d = new Dictionary<string, string[]>();
            foreach (var p in t.GetProperties())
            {
                if (!d.TryGetValue(p.Name, out var e)) d[p.Name] = e = new string[2];
                e[0] = e[0] ?? p.Name;
                e[1] = e[1] ?? "";
            }
            return d;
        }

        /// <summary>Forgets the registered types and loaded entries (tests restore the process state with it).</summary>
        internal static void Reset()
        {
            foreach (var p in _providers) TypeDescriptor.RemoveProvider(p.Value, p.Key);
            _providers.Clear(); _types.Clear(); _info.Clear(); _dir = ".";
        }

        class Provider : TypeDescriptionProvider
        {
            readonly Dictionary<string, string[]> _d;
            public Provider(TypeDescriptionProvider parent, Dictionary<string, string[]> d) : base(parent) { _d = d; }
            public override ICustomTypeDescriptor GetTypeDescriptor(Type t, object o) => new Descriptor(base.GetTypeDescriptor(t, o), _d);
        }

        class Descriptor : CustomTypeDescriptor
        {
            readonly Dictionary<string, string[]> _d;
            public Descriptor(ICustomTypeDescriptor parent, Dictionary<string, string[]> d) : base(parent) { _d = d; }
            public override PropertyDescriptorCollection GetProperties() => Wrap(base.GetProperties());
            public override PropertyDescriptorCollection GetProperties(Attribute[] a) => Wrap(base.GetProperties(a));
            PropertyDescriptorCollection Wrap(PropertyDescriptorCollection c)
                => new PropertyDescriptorCollection(c.Cast<PropertyDescriptor>().Select(p => _d.TryGetValue(p.Name, out var e) ? new Named(p, e) : p).ToArray());
        }

        /// <summary>A property shown with the entry's display name and description (where not empty).</summary>
        class Named : PropertyDescriptor
        {
            readonly PropertyDescriptor _p;
            readonly string[] _e;
            public Named(PropertyDescriptor p, string[] e) : base(p) { _p = p; _e = e; }
            public override string DisplayName => string.IsNullOrEmpty(_e[0]) ? _p.DisplayName : _e[0];
            public override string Description => string.IsNullOrEmpty(_e[1]) ? _p.Description : _e[1];
            public override Type ComponentType => _p.ComponentType;
            public override bool IsReadOnly => _p.IsReadOnly;
            public override Type PropertyType => _p.PropertyType;
            public override TypeConverter Converter => _p.Converter;
            public override object GetEditor(Type t) => _p.GetEditor(t);
            public override object GetValue(object c) => _p.GetValue(c);
            public override void SetValue(object c, object v) => _p.SetValue(c, v);
            public override bool CanResetValue(object c) => _p.CanResetValue(c);
            public override void ResetValue(object c) => _p.ResetValue(c);
            public override bool ShouldSerializeValue(object c) => _p.ShouldSerializeValue(c);
        }
    }
}
