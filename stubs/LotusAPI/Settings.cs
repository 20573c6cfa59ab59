// Stand-in for the vendor's settings objects: typed properties saved to a JSON file and shown in a PropertyGrid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LotusAPI.Settings
{
    public enum WriteProtectionType { None, Developer, Admin, ReadOnly, Hidden, Disabled }

    /// <summary>One named setting; Name is the name of the SettingObject property that holds it.</summary>
    public abstract class Property
    {
        public string Name { get; internal set; } = "";
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Group { get; }
        public Type Editor { get; }
        public WriteProtectionType Protection { get; }
        internal SettingObject Owner;

        protected Property(Type editor, WriteProtectionType protection, string displayName, string description, string group)
        {
            Editor = editor; Protection = protection; DisplayName = displayName; Description = description; Group = group;
        }

        internal abstract Type ValueType { get; }
        internal abstract object ObjectValue { get; set; }
        internal abstract void Load(Json json);
        internal abstract JToken ToToken();
    }

    /// <summary>
    /// A setting of type T. The two trailing bools of the vendor's constructors are kept for their
    /// callers; the stand-in does not use them.
    /// </summary>
    public class Property_<T> : Property
    {
        T _value;

        public Property_(T value, Type editor, WriteProtectionType protection, string displayName, string description, string group, bool option1, bool option2)
            : base(editor, protection, displayName, description, group) { _value = value; }
        public Property_(T value, WriteProtectionType protection, string displayName, string description, string group, bool option1, bool option2)
            : this(value, null, protection, displayName, description, group, option1, option2) { }
        public Property_(T value, string group, WriteProtectionType protection)
            : this(value, null, protection, "", "", group, false, false) { }
        public Property_(T value, string group, Type editor, WriteProtectionType protection)
            : this(value, editor, protection, "", "", group, false, false) { }
        public Property_(T value, string group, bool option1 = false, bool option2 = false)
            : this(value, null, WriteProtectionType.None, "", "", group, option1, option2) { }

        /// <summary>Setting the value saves the owner's file and raises its PropertyChangedEvent.</summary>
        public T Value
        {
            get => _value;
            set { _value = value; Owner?.OnPropertyChanged(this); }
        }

        public static implicit operator T(Property_<T> p) => p.Value;

        public override string ToString() => _value?.ToString() ?? "";

        internal override Type ValueType => typeof(T);
        internal override object ObjectValue { get => _value; set => Value = (T)value; }
        internal override void Load(Json json) => _value = json.To(_value);
        internal override JToken ToToken() => JsonUtils.ToJson(_value).Token;
    }

    /// <summary>Reads and writes a SettingObject's values as one JSON object keyed by property name.</summary>
    public class JsonSerializer
    {
        public string File { get; }
        public JsonSerializer(string file) { File = file; }

        /// <summary>Values missing from the file keep their defaults; a missing file is written with them.</summary>
        internal void Load(SettingObject setting)
        {
            var json = Json.ReadFromFile(File);
            if (json != null)
            {
                foreach (var p in setting.Properties.Where(x => json.Contains(x.Name))) p.Load(json[p.Name]);
            }
            else if (!System.IO.File.Exists(File)) Save(setting);
        }

        internal void Save(SettingObject setting)
        {
            var obj = new JObject();
            foreach (var p in setting.Properties) obj[p.Name] = p.ToToken();
            new Json(obj).Save(File);
        }
    }

    /// <summary>
    /// Base of a group of settings: every public Property it holds is found by reflection, shown in a
    /// PropertyGrid as a value of its type, and saved through the Serializer on each change.
    /// </summary>
    public class SettingObject : ICustomTypeDescriptor
    {
        public event EventHandler<Property> PropertyChangedEvent;
        JsonSerializer _serializer;

        internal List<Property> Properties { get; } = new List<Property>();

        public SettingObject()
        {
            foreach (var pi in GetType().GetProperties().Where(x => typeof(Property).IsAssignableFrom(x.PropertyType)))
            {
                if (!(pi.GetValue(this) is Property p)) continue;
                p.Name = pi.Name;
                p.Owner = this;
                Properties.Add(p);
            }
        }

        /// <summary>Setting the serializer loads its file at once.</summary>
        public JsonSerializer Serializer
        {
            get => _serializer;
            set { _serializer = value; _serializer?.Load(this); }
        }

        internal void OnPropertyChanged(Property p)
        {
            try { _serializer?.Save(this); }
            catch (Exception ex) { Logger.Error(ex.Message); }
            PropertyChangedEvent?.Invoke(this, p);
        }

        /// <summary>Reads display names and descriptions from a type info file (see TypeUtils).</summary>
        public void Localize(string file)
        {
            var json = Json.ReadFromFile(file);
            if (json == null) return;
            foreach (var p in Properties.Where(x => json.Contains(x.Name)))
            {
                var info = json[p.Name];
                if (info.Contains("DisplayName")) p.DisplayName = info["DisplayName"].To("");
                if (info.Contains("Description")) p.Description = info["Description"].To("");
            }
        }

        class Descriptor : PropertyDescriptor
        {
            readonly Property _p;
            public Descriptor(Property p) : base(p.Name, MakeAttributes(p)) { _p = p; }

            static Attribute[] MakeAttributes(Property p)
            {
                var list = new List<Attribute>
                {
                    new CategoryAttribute(p.Group),
                    new DisplayNameAttribute(string.IsNullOrEmpty(p.DisplayName) ? p.Name : p.DisplayName),
                    new DescriptionAttribute(p.Description ?? ""),
                };
                if (p.Editor != null) list.Add(new EditorAttribute(p.Editor, typeof(UITypeEditor)));
                if (p.Protection == WriteProtectionType.ReadOnly || p.Protection == WriteProtectionType.Disabled) list.Add(ReadOnlyAttribute.Yes);
                if (!p.ValueType.IsPrimitive && !p.ValueType.IsEnum && p.ValueType != typeof(string)) list.Add(new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
                return list.ToArray();
            }

            public override Type ComponentType => typeof(SettingObject);
            public override bool IsReadOnly => Attributes.Contains(ReadOnlyAttribute.Yes);
            public override Type PropertyType => _p.ValueType;
            public override object GetValue(object component) => _p.ObjectValue;
            public override void SetValue(object component, object value) => _p.ObjectValue = value;
            public override bool CanResetValue(object component) => false;
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) => false;
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
        string ICustomTypeDescriptor.GetComponentName() => null;
        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => null;
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => null;
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => null;
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => EventDescriptorCollection.Empty;
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => EventDescriptorCollection.Empty;
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => ((ICustomTypeDescriptor)this).GetProperties(null);
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
            => new PropertyDescriptorCollection(Properties.Where(x => x.Protection != WriteProtectionType.Hidden).Select(x => (PropertyDescriptor)new Descriptor(x)).ToArray());
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;
    }
}
