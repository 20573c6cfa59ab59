// Stand-in for the vendor's LotusAPI core: logging, JSON files, flags, dialogs and app helpers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace LotusAPI
{
    public enum LogLevel { Debug, Info, Warning, Error, Fatal }

    /// <summary>Writes each line to the console, the day's file in LogDirectory and every added logger.</summary>
    public static class Logger
    {
        static readonly List<Controls.LogViewLogger> _loggers = new List<Controls.LogViewLogger>();
        static readonly object _lock = new object();

        public static string LogDirectory { get; set; } = "./Logs";

        /// <summary>Debug lines are written only while this is on.</summary>
        public static bool EnableDevDebug { get; set; }

        public static void Add(Controls.LogViewLogger logger) { lock (_lock) _loggers.Add(logger); }

        public static void Debug(string msg) { if (EnableDevDebug) Write(LogLevel.Debug, msg); }
        public static void Info(string msg) => Write(LogLevel.Info, msg);
        public static void Warn(string msg) => Write(LogLevel.Warning, msg);
        public static void Error(string msg) => Write(LogLevel.Error, msg);
        public static void Fatal(string msg) => Write(LogLevel.Fatal, msg);

        static void Write(LogLevel level, string msg)
        {
            var now = DateTime.Now;
            string line = $"{now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {msg}";
            lock (_lock)
            {
                Console.WriteLine(line);
                try
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(Path.Combine(LogDirectory, now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
                }
                catch (Exception) { }
                foreach (var l in _loggers) l.Write(level, now, msg);
            }
        }
    }

    /// <summary>Application event log: events go to the log with their code.</summary>
    public static class EventLog
    {
        public static void Info(string msg, int code = 0) => Logger.Info($"[EVENT {code}] {msg}");
    }

    public static class Registry
    {
        public static string ApplicationName { get; private set; } = "";
        public static bool ReloadOnRead { get; set; }
        public static void SetApplicationName(string name) => ApplicationName = name;
    }

    public static class Library
    {
        public static void Initialize() => Logger.Info("LotusAPI initialized.");
    }

    public static class AppUtils
    {
        /// <summary>Unhandled exceptions of any thread are logged as fatal.</summary>
        public static void RegisterUnhandledExceptionHandler()
        {
            Application.ThreadException += (o, e) => Logger.Fatal(e.Exception.ToString());
            AppDomain.CurrentDomain.UnhandledException += (o, e) => Logger.Fatal(e.ExceptionObject.ToString());
        }
    }

    public static class ThreadUtils
    {
        /// <summary>True when another process runs this program's entry assembly.</summary>
        public static bool IsAppRunning()
        {
            string exe = Path.GetFileName(Assembly.GetEntryAssembly().Location);
            int me = Process.GetCurrentProcess().Id;
            foreach (var p in Process.GetProcesses())
            {
                try
                {
                    if (p.Id == me) continue;
                    var cmd = File.Exists($"/proc/{p.Id}/cmdline") ? File.ReadAllText($"/proc/{p.Id}/cmdline").Split('\0') : new[] { p.MainModule.FileName };
                    // The program a process runs is its own file or mono's first argument that is no option;
                    // a shell or xvfb-run that starts the program only names it.
                    var prog = Path.GetFileName(cmd[0]).StartsWith("mono") ? cmd.Skip(1).FirstOrDefault(a => !a.StartsWith("-")) : cmd[0];
                    if (Path.GetFileName(prog ?? "") == exe) return true;
                }
                catch (Exception) { }
            }
            return false;
        }
    }

    /// <summary>A value shared between threads, read as a bool or as an int.</summary>
    public class ThreadSafeFlag
    {
        volatile int _value;
        public ThreadSafeFlag(bool value) : this(value ? 1 : 0) { }
        public ThreadSafeFlag(int value) { _value = value; }
        public void Set(bool value) => _value = value ? 1 : 0;
        public void Set(int value) => _value = value;
        public static implicit operator bool(ThreadSafeFlag f) => f._value != 0;
        public static implicit operator int(ThreadSafeFlag f) => f._value;
    }

    /// <summary>Message boxes and the permission dialog.</summary>
    public static class DialogUtils
    {
        /// <summary>
        /// Null by default, so dialogs are shown. When a test sets it, nothing is shown: messages are
        /// only logged and every question gets this answer.
        /// </summary>
        public static bool? Answer { get; set; }

        public static void ShowErrMsg(string msg)
        {
            Logger.Error(msg);
            if (Answer == null) MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfoMsg(string msg)
        {
            Logger.Info(msg);
            if (Answer == null) MessageBox.Show(msg, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Shows the login dialog; OK grants permission, and a registered code runs its action.</summary>
        public static bool AskForPermission()
        {
            Logger.Info("Asking for permission...");
            if (Answer != null) return Answer.Value;
            return Dialogs.DialogLogin.Show("Permission");
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JsonSerializableAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonSkipAttribute : Attribute { }

    /// <summary>A JSON node (object, array or value).</summary>
    public class Json
    {
        internal JToken Token;
        public Json() : this(new JObject()) { }
        internal Json(JToken token) { Token = token; }

        /// <summary>Null when the file is missing or is not JSON.</summary>
        public static Json ReadFromFile(string file)
        {
            if (!File.Exists(file)) return null;
            try { return new Json(JToken.Parse(File.ReadAllText(file))); }
            catch (Exception ex) { Logger.Error($"Invalid JSON file [{file}]: {ex.Message}"); return null; }
        }

        public static void WriteToFile(string file, Json json) => json.Save(file);

        public void Save(string file)
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, Token.ToString(Formatting.Indented));
        }

        public Json this[string key] => Token[key] is JToken t ? new Json(t) : null;

        public bool Contains(string key) => Token is JObject o && o.ContainsKey(key);

        public T To<T>(T dflt)
        {
            try
            {
                var v = Token.ToObject<T>(JsonUtils.Serializer);
                return v == null ? dflt : v;
            }
            catch (Exception) { return dflt; }
        }

        public override string ToString() => Token.ToString(Formatting.Indented);
    }

    /// <summary>Objects to and from Json; members marked [JsonSkip] are left out.</summary>
    public static class JsonUtils
    {
        class Resolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                if (member.GetCustomAttribute<JsonSkipAttribute>() != null) p.Ignored = true;
                return p;
            }
        }

        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Converters = { new StringEnumConverter() },
        });

        /// <summary>Default (null) when the node is null or does not fit T.</summary>
        public static T Read<T>(Json json) => Read<T>(json, BindingFlags.Public | BindingFlags.Instance);

        public static T Read<T>(Json json, BindingFlags flags)
        {
            if (json == null) return default(T);
            try { return json.Token.ToObject<T>(Serializer); }
            catch (Exception ex) { Logger.Error(ex.Message); return default(T); }
        }

        public static Json ToJson(object obj) => ToJson(obj, BindingFlags.Public | BindingFlags.Instance);

        public static Json ToJson(object obj, BindingFlags flags) => new Json(obj == null ? JValue.CreateNull() : JToken.FromObject(obj, Serializer));
    }
}

namespace LotusAPI.Net
{
    public class PacketBuilder
    {
        public List<byte> Buffer { get; } = new List<byte>();
        public void AppendString(string s) => Buffer.AddRange(System.Text.Encoding.ASCII.GetBytes(s));
        public void AppendByte(byte b) => Buffer.Add(b);
    }
}

namespace LotusAPI.Filters
{
    /// <summary>Placeholder: the programs import this namespace but use nothing in it.</summary>
    internal static class Placeholder { }
}

namespace LotusAPI.Controls.Common
{
    /// <summary>Placeholder: the programs import this namespace but use nothing in it.</summary>
    internal static class Placeholder { }
}
