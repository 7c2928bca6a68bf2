// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res of Mono.Android: the
// app's context on the phone stand-in. Shared preferences persist as JSON in the app's data
// folder, assets are read from the phone's assets folder, system services are the stand-in
// managers, and the installed package and its string resources are described in PackageManager
// and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Phone;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
    }

    /// <summary>The app's context: every context of the one installed app sees the same phone.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string NotificationService = "notification";

        public virtual Context ApplicationContext => Application.Context;

        public virtual string PackageName => PackageManager.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Installed;

        public virtual Resources Resources => Resources.App;

        public virtual AssetManager Assets => AssetManager.App;

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// The mode argument is ignored and the values are kept as JSON in the phone's data folder,
        /// whereas Android keeps each preferences file as XML and, from Android 7, throws a
        /// SecurityException for the world-readable and world-writable modes.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name);
        }

        /// <summary>
        /// Only the notification and activity names give a manager here, and any other name gives
        /// null, whereas Android also serves many other system services by name.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case NotificationService: return NotificationManager.Instance;
                case ActivityService: return ActivityManager.Instance;
                default: return null;
            }
        }
    }

    /// <summary>Passes everything to its base context once one is attached, else acts as the app context.</summary>
    public class ContextWrapper : Context
    {
        /// <summary>
        /// With no base context, every member below falls back to the app context, whereas on
        /// Android a ContextWrapper without a base fails with a NullPointerException on the first
        /// call that needs one.
        /// </summary>
        public ContextWrapper() { }

        public ContextWrapper(Context baseContext)
        {
            BaseContext = baseContext;
        }

        public Context BaseContext { get; private set; }

        /// <summary>
        /// This replaces a base that is already set, whereas Android throws an
        /// IllegalStateException when a second base context is attached.
        /// </summary>
        protected virtual void AttachBaseContext(Context baseContext)
        {
            BaseContext = baseContext;
        }

        public override Context ApplicationContext => BaseContext?.ApplicationContext ?? base.ApplicationContext;
        public override string PackageName => BaseContext?.PackageName ?? base.PackageName;
        public override PackageManager PackageManager => BaseContext?.PackageManager ?? base.PackageManager;
        public override Resources Resources => BaseContext?.Resources ?? base.Resources;
        public override AssetManager Assets => BaseContext?.Assets ?? base.Assets;

        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return BaseContext != null ? BaseContext.GetSharedPreferences(name, mode) : base.GetSharedPreferences(name, mode);
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            return BaseContext != null ? BaseContext.GetSystemService(name) : base.GetSystemService(name);
        }
    }

    public class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type)
        {
            PackageContext = packageContext;
            Component = type;
        }

        public Context PackageContext { get; }

        /// <summary>The activity or service class the intent starts.</summary>
        public Type Component { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    public interface ISharedPreferences : IJavaObject
    {
        bool Contains(string key);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    /// <summary>One preferences file, kept in memory and written whole as JSON on each commit.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Files = new Dictionary<string, SharedPreferences>();
        private readonly string path;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path))
                return;
            using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (var p in doc.RootElement.EnumerateObject())
                {
                    switch (p.Value.ValueKind)
                    {
                        case JsonValueKind.String: values[p.Name] = p.Value.GetString(); break;
                        case JsonValueKind.True: values[p.Name] = true; break;
                        case JsonValueKind.False: values[p.Name] = false; break;
                        case JsonValueKind.Number: values[p.Name] = p.Value.GetInt32(); break;
                    }
                }
            }
        }

        /// <summary>One instance per file, as on Android.</summary>
        internal static SharedPreferences Open(string name)
        {
            var file = PhoneState.DataFile(name + ".json");
            lock (Files)
            {
                if (!Files.TryGetValue(file, out var prefs))
                    Files[file] = prefs = new SharedPreferences(file);
                return prefs;
            }
        }

        public bool Contains(string key)
        {
            lock (values) return values.ContainsKey(key);
        }

        public bool GetBoolean(string key, bool defValue) => (bool)Get(key, defValue);

        public int GetInt(string key, int defValue) => (int)Get(key, defValue);

        public string GetString(string key, string defValue) => (string)Get(key, defValue);

        private object Get(string key, object defValue)
        {
            lock (values) return values.TryGetValue(key, out var v) ? v : defValue;
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private bool Apply(List<KeyValuePair<string, object>> changes)
        {
            lock (values)
            {
                foreach (var change in changes)
                {
                    if (change.Value == null)
                        values.Remove(change.Key);
                    else
                        values[change.Key] = change.Value;
                }
                try
                {
                    File.WriteAllText(path, JsonSerializer.Serialize(values));
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences owner;
            private readonly List<KeyValuePair<string, object>> changes = new List<KeyValuePair<string, object>>();

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                changes.Add(new KeyValuePair<string, object>(key, value));
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public bool Commit()
            {
                var result = owner.Apply(changes);
                changes.Clear();
                return result;
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum PackageInfoFlags
    {
        None = 0,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
    }

    /// <summary>Knows the one installed app and the phone's hardware features.</summary>
    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureBluetoothLe = "android.hardware.bluetooth_le";

        /// <summary>The phone's package manager.</summary>
        public static PackageManager Installed { get; } = new PackageManager();

        /// <summary>The installed app's package name and version (set by whoever installs the app).</summary>
        public string PackageName { get; set; } = "com.sybezo.seltetia.daylocker";
        public string VersionName { get; set; } = "1.0";

        /// <summary>The phone's hardware features.</summary>
        public ISet<string> Features { get; } = new HashSet<string> { FeatureBluetoothLe };

        public bool HasSystemFeature(string name)
        {
            return Features.Contains(name);
        }

        /// <summary>
        /// Only the one package set on this manager is known and the flags are ignored, so any
        /// other name throws NameNotFoundException, whereas Android looks the name up among all
        /// installed packages.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = PackageName, VersionName = VersionName };
        }

        public class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>The app's resources: string values by resource id, registered by the app's head.</summary>
    public class Resources : Java.Lang.Object
    {
        public static Resources App { get; } = new Resources();

        /// <summary>String resources (values/strings.xml) by id.</summary>
        public IDictionary<int, string> Strings { get; } = new Dictionary<int, string>();

        public string GetString(int id)
        {
            lock (Strings)
            {
                if (Strings.TryGetValue(id, out var s))
                    return s;
            }
            throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        public class NotFoundException : Android.Util.AndroidException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    /// <summary>The app's assets, read from the phone's assets folder.</summary>
    public class AssetManager : Java.Lang.Object
    {
        public static AssetManager App { get; } = new AssetManager();

        public Stream Open(string fileName)
        {
            var folder = PhoneState.AssetsFolder;
            if (folder == null)
                throw new Java.IO.FileNotFoundException(fileName);
            var path = Path.Combine(folder, fileName);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            try
            {
                return new MemoryStream(File.ReadAllBytes(path), false);
            }
            catch (System.IO.IOException e)
            {
                throw new Java.IO.IOException(e.Message);
            }
        }
    }
}
