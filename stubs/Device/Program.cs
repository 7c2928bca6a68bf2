// Stand-in for the phone (an Android device with the app installed). It installs the app (its
// manifest, string resources, data and assets folders), runs the main thread, launches the
// manifest's launcher activity as Android does (OnCreate, OnStart, OnResume), then takes one
// command a line from stdin so that scripts can drive it: read the screen, touch it, switch
// radios, put beacons in the air, deliver pushes. Type `help` for the commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Firebase.Messaging;
using Phone;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Activity = Android.App.Activity;
using Application = Xamarin.Forms.Application;

namespace PhoneDevice
{
    /// <summary>
    /// Plays an Android device on the desktop: Main parses the options, prepares the data and asset
    /// folders, loads the app assemblies, reads the manifest and string resources, launches the
    /// launcher activity on the MainLoop thread, then reads one command a line from stdin and waits
    /// after each for the main thread to go quiet. Unlike a device, an exception from the app's
    /// code is printed and the run goes on, a command that fails prints an error line, and every
    /// touch, dialog answer and lifecycle call is made directly on the loop rather than through
    /// input events or the system.
    /// </summary>
    public static class Program
    {
        private const string DefaultUuid = "A0B13730-3A9A-11E3-AA6E-0800200C9A66";

        private const string Help = @"Commands (one a line; # starts a comment; quote an argument that has spaces):
  screen                      print the screen: page title, what it shows (numbered: entries,
                              buttons/toolbar/flyout/tappables, list items), dialog, loading,
                              new toasts, notifications, badge
  type <entry> <text>         type into an entry (its number, placeholder or x:Name)
  tap <target>                tap a button, toolbar item, switch, picker (its list opens as a
                              dialog), tappable view or open-flyout item (its number or text)
  select <item>               select a list item (its number or text)
  refresh                     pull to refresh the list on screen
  answer <button>             press a button of the open dialog (its number or text)
  back                        the hardware back button
  flyout                      open the shell's flyout and print the screen
  goto <route>                go to a shell route (e.g. //signup), as a link into the app would
  beacon <major> <minor> <distance> [uuid]   put a beacon in the air (or move it)
  nobeacon <major> <minor>    take a beacon out of the air
  bluetooth|location|network on|off          switch the radio, the location permission, the network
  push <alert> <badge>        deliver a push message to the app's messaging service
  newtoken                    the push token changes (the messaging service's OnNewToken)
  sleep / resume              the app leaves the screen / comes back
  wait <ms>                   let the app run
  waitfor <text> [ms]         wait until the screen shows text (default 10000 ms; quote a text
                              that ends in a number)
  log                         print the phone's new log lines
  resource <key>              print an app resource (a colour as #AARRGGBB)
  help, quit
Options: --data DIR (app data, default under the temp folder), --fresh (clear it first),
  --config FILE (installed as the asset config.json), --activity TYPE (instead of the launcher),
  --app ASSEMBLY.dll (load another app assembly beside the referenced ones),
  --app-type TYPE (the app built as another AppType, e.g. Personal or Courier: once the app is
  composed, its IAppData and the AppSetup copied from it get that type and the main page is set
  again, which picks that type's shell)";

        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static MainLoop loop;
        private static XDocument manifest;
        private static Activity activity;
        private static List<Assembly> app;
        private static int logSeen, toastsSeen;

        public static int Main(string[] args)
        {
            var data = Path.Combine(Path.GetTempPath(), "daylocker-phone", "data");
            string config = null, activityName = null, appType = null;
            var fresh = false;
            var extra = new List<string>();
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": data = Path.GetFullPath(args[++i]); break;
                    case "--fresh": fresh = true; break;
                    case "--config": config = Path.GetFullPath(args[++i]); break;
                    case "--app": extra.Add(Path.GetFullPath(args[++i])); break;
                    case "--activity": activityName = args[++i]; break;
                    case "--app-type": appType = args[++i]; break;
                    default:
                        Console.Error.WriteLine("usage: Device [--data DIR] [--fresh] [--config FILE] [--app ASSEMBLY.dll] [--activity TYPE] [--app-type TYPE] < script");
                        return 2;
                }
            }
            Install(data, fresh, config);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Crash((Exception)e.ExceptionObject);
            TaskScheduler.UnobservedTaskException += (s, e) => Console.Error.WriteLine("unobserved task exception: " + e.Exception.GetBaseException());

            loop = new MainLoop();
            PhoneState.MainThread = loop;
            app = AppAssemblies(extra);
            // The manifest and string resources come from beside the first --app assembly if one
            // is given, else from beside this program, where Android would read them from the
            // installed package.
            ReadPackage(extra.Count > 0 ? Path.GetDirectoryName(extra[0]) : AppContext.BaseDirectory);
            var launcher = FindLauncher(activityName);
            if (launcher == null)
            {
                Console.WriteLine("no launcher activity found (an Activity with [Activity(MainLauncher = true)])");
                return 1;
            }
            Console.WriteLine("launching " + launcher.FullName);
            loop.Run(() => RunApp(() =>
            {
                activity = (Activity)Activator.CreateInstance(launcher);
                activity.PerformCreate(null);
                if (appType != null)
                    SetAppType(appType);
                activity.PerformStart();
                activity.PerformResume();
            }));
            // A device does not wait for the app; Settle lets posted work, such as the shell's
            // content creation, run before the first command reads the screen.
            loop.Settle();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                var words = Split(line);
                if (words[0] == "quit" || words[0] == "exit")
                    break;
                try
                {
                    Execute(words[0], words.Skip(1).ToList());
                }
                catch (Exception e)
                {
                    e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                    Console.WriteLine("error: " + e.Message);
                }
                loop.Settle();
            }
            return 0;
        }

        /// <summary>An exception the app did not catch: Android would stop the app; here it is printed.</summary>
        internal static void Crash(Exception e)
        {
            Console.WriteLine("! app exception: " + e.GetType().FullName + ": " + e.Message);
            Console.Error.WriteLine(e);
            PhoneState.WriteLog("crash: " + e.GetType().FullName + ": " + e.Message);
        }

        /// <summary>
        /// The app as a head of another type composes it: IAppData.AppType picks the shell in
        /// SetMainPage, and AppSetup, built from IAppData during composition, holds the same type.
        /// The composed app has already set its main page once, so it is set again.
        /// </summary>
        private static void SetAppType(string name)
        {
            var type = (SYBEZO.Core.AppType)Enum.Parse(typeof(SYBEZO.Core.AppType), name, true);
            var host = Calmeno.Library.Composition.CompositionProvider.Current.CompositionHost;
            host.GetExport<SYBEZO.Core.Interfaces.IAppData>().AppType = type;
            host.GetExport<SYBEZO.Core.Interfaces.IAppSetupEx>().AppType = type;
            Console.WriteLine("app type " + type);
            ((SYBEZO.Core.AppBase)Application.Current).SetMainPage();
        }

        /// <summary>Runs the app's code: what it throws is a crash of the app, not a wrong command.</summary>
        private static void RunApp(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Crash(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        private static void Install(string data, bool fresh, string config)
        {
            if (fresh && Directory.Exists(data))
                Directory.Delete(data, true);
            Directory.CreateDirectory(data);
            PhoneState.DataFolder = data;
            // The assets folder beside the data folder is rebuilt on every run and holds only
            // config.json, while the data folder survives between runs unless --fresh is given, as
            // app data survives on a device until it is cleared.
            var assets = data.TrimEnd(Path.DirectorySeparatorChar) + "-assets";
            if (Directory.Exists(assets))
                Directory.Delete(assets, true);
            if (config != null)
            {
                Directory.CreateDirectory(assets);
                File.Copy(config, Path.Combine(assets, "config.json"));
                PhoneState.AssetsFolder = assets;
            }
        }

        /// <summary>The installed app: the assemblies beside this program that use Android, and those named with --app.</summary>
        private static List<Assembly> AppAssemblies(List<string> extra)
        {
            var found = new List<Assembly>();
            foreach (var path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    var name = AssemblyName.GetAssemblyName(path);
                    var assembly = Assembly.Load(name);
                    if (assembly.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android"))
                        found.Add(assembly);
                }
                catch (Exception)
                {
                    // Not an assembly this runtime can load: not part of the app.
                }
            }
            found.AddRange(extra.Select(Assembly.LoadFrom));
            return found;
        }

        private static IEnumerable<Type> AppTypes(Type baseType) =>
            app.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
               .Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>Installs the package: its manifest (name, version) and its string resources, by the ids the app was built with.</summary>
        private static void ReadPackage(string folder)
        {
            var path = Path.Combine(folder, "AndroidManifest.xml");
            if (File.Exists(path))
            {
                manifest = XDocument.Load(path);
                PackageManager.Installed.PackageName = (string)manifest.Root.Attribute("package") ?? PackageManager.Installed.PackageName;
                PackageManager.Installed.VersionName = (string)manifest.Root.Attribute(AndroidNs + "versionName") ?? PackageManager.Installed.VersionName;
            }
            // Only the default values folder and its string elements are read: qualified folders
            // such as values-fr and other resource kinds are ignored, where Android would pick the
            // strings by the device's locale.
            var values = Path.Combine(folder, "Resources", "values");
            if (!Directory.Exists(values))
                return;
            var ids = AppTypes(typeof(object)).Where(t => t.Name == "String" && t.DeclaringType?.Name == "Resource")
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                .GroupBy(f => f.Name).ToDictionary(g => g.Key, g => (int)g.First().GetRawConstantValue());
            foreach (var file in Directory.GetFiles(values, "*.xml"))
            {
                foreach (var text in XDocument.Load(file).Root.Elements("string"))
                {
                    if (ids.TryGetValue((string)text.Attribute("name") ?? string.Empty, out var id))
                        lock (Resources.App.Strings) Resources.App.Strings[id] = text.Value;
                }
            }
        }

        /// <summary>The class of the manifest's component (activity, service) whose intent filter has the action (and category).</summary>
        private static Type Declared<T>(string element, string action, string category = null)
        {
            string Name(XElement e) => (string)e.Attribute(AndroidNs + "name");
            var declared = manifest?.Descendants(element).FirstOrDefault(e =>
                e.Descendants("action").Any(a => Name(a) == action) && (category == null || e.Descendants("category").Any(c => Name(c) == category)));
            return declared == null ? null : AppTypes(typeof(T)).FirstOrDefault(t => t.FullName == Name(declared));
        }

        /// <summary>The activity Android starts: the manifest's MAIN/LAUNCHER one, else the one marked MainLauncher.</summary>
        private static Type FindLauncher(string name)
        {
            if (name != null)
                return AppTypes(typeof(Activity)).FirstOrDefault(t => t.FullName == name || t.Name == name);
            // Without a manifest the MainLauncher attribute decides, which in a Xamarin.Android
            // build only feeds the generated manifest.
            return Declared<Activity>("activity", "android.intent.action.MAIN", "android.intent.category.LAUNCHER")
                ?? AppTypes(typeof(Activity)).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        }

        private static Page TopPage() =>
            (activity as FormsAppCompatActivity)?.CurrentPage ?? Application.Current?.NavigationProxy.ModalStack.LastOrDefault() ?? Application.Current?.MainPage;

        private static Screen Read() => loop.Run(() => Screen.Read(TopPage()));

        private static void Execute(string command, List<string> words)
        {
            var rest = string.Join(" ", words);
            switch (command)
            {
                case "help":
                    Console.WriteLine(Help);
                    break;
                case "screen":
                    Console.WriteLine(ScreenText(true));
                    break;
                case "type":
                    if (words.Count < 1)
                        throw new ArgumentException("type <entry> <text>");
                    var text = string.Join(" ", words.Skip(1));
                    loop.Run(() =>
                    {
                        var entry = (InputView)Find(Screen.Read(TopPage()).Entries, words[0], "entry",
                            t => t.Text ?? string.Empty, t => t.Element.StyleId ?? t.Element.AutomationId ?? string.Empty).Element;
                        entry.Text = text;
                    });
                    break;
                case "tap":
                    loop.Run(() =>
                    {
                        var target = Find(Screen.Read(TopPage()).Taps, rest, "button, item or view", t => t.Text ?? string.Empty, t => t.Element.StyleId ?? string.Empty);
                        if (target.Element is VisualElement visual && !visual.IsEnabled || target.Element is MenuItem menu && !menu.IsEnabled)
                            throw new InvalidOperationException("'" + target.Text + "' is disabled");
                        RunApp(target.Act);
                    });
                    break;
                case "select":
                    loop.Run(() => RunApp(Find(Screen.Read(TopPage()).Items, rest, "list item", t => t.Text ?? string.Empty, t => string.Empty).Act));
                    break;
                case "refresh":
                    loop.Run(() =>
                    {
                        var refresher = Screen.Read(TopPage()).Refreshers.FirstOrDefault() ?? throw new InvalidOperationException("nothing to refresh on screen");
                        RunApp(refresher.Act);
                    });
                    break;
                case "answer":
                    loop.Run(() =>
                    {
                        var dialog = PhoneState.Dialogs.LastOrDefault() ?? throw new InvalidOperationException("no dialog is open");
                        var index = int.TryParse(rest, out var n) ? n - 1 : dialog.Buttons.FindIndex(b => string.Equals(b, rest, StringComparison.OrdinalIgnoreCase));
                        if (index < 0 || index >= dialog.Buttons.Count)
                            throw new ArgumentException("the dialog has no button '" + rest + "'");
                        RunApp(() => PhoneState.Press(index));
                    });
                    break;
                case "back":
                    loop.Run(() =>
                    {
                        // An activity that is not a Forms one gets no OnBackPressed here: the page
                        // on top hears the button directly, where Android would call the
                        // activity's OnBackPressed, which by default finishes it.
                        if (activity is FormsAppCompatActivity forms)
                            RunApp(forms.OnBackPressed);
                        else if (TopPage() is Page page)
                            RunApp(() => page.SendBackButtonPressed());
                    });
                    break;
                case "flyout":
                    loop.Run(() =>
                    {
                        if (!(Application.Current?.MainPage is Shell shell))
                            throw new InvalidOperationException("the app has no shell");
                        RunApp(() => shell.FlyoutIsPresented = true);
                    });
                    loop.Settle();
                    Console.WriteLine(ScreenText(true));
                    break;
                case "goto":
                    loop.Run(() =>
                    {
                        if (!(Application.Current?.MainPage is Shell shell))
                            throw new InvalidOperationException("the app has no shell");
                        RunApp(() => shell.GoToAsync(rest));
                    });
                    break;
                case "beacon":
                    if (words.Count < 3)
                        throw new ArgumentException("beacon <major> <minor> <distance> [uuid]");
                    lock (PhoneState.BeaconsInAir)
                    {
                        PhoneState.BeaconsInAir.RemoveAll(b => b.Major == words[0] && b.Minor == words[1]);
                        PhoneState.BeaconsInAir.Add(new BeaconInAir
                        {
                            Major = words[0],
                            Minor = words[1],
                            Distance = double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture),
                            Uuid = words.Count > 3 ? words[3] : DefaultUuid,
                        });
                    }
                    break;
                case "nobeacon":
                    lock (PhoneState.BeaconsInAir)
                        PhoneState.BeaconsInAir.RemoveAll(b => b.Major == words[0] && b.Minor == words[1]);
                    break;
                case "bluetooth":
                    PhoneState.Bluetooth = OnOff(words);
                    break;
                case "location":
                    PhoneState.LocationGranted = OnOff(words);
                    break;
                case "network":
                    PhoneState.Network = OnOff(words);
                    break;
                case "push":
                    if (words.Count < 2)
                        throw new ArgumentException("push <alert> <badge>");
                    var data = new Dictionary<string, string> { ["alert"] = string.Join(" ", words.Take(words.Count - 1)), ["badge"] = words.Last() };
                    Deliver(service => service.OnMessageReceived(new RemoteMessage(data)));
                    break;
                case "newtoken":
                    // The old instance id is deleted only while the network is on, and the new
                    // token is a random GUID, not one issued by Firebase.
                    if (PhoneState.Network)
                        Firebase.Iid.FirebaseInstanceId.Instance.DeleteInstanceId();
                    var token = Guid.NewGuid().ToString("N");
                    Deliver(service => service.OnNewToken(token));
                    break;
                case "sleep":
                    loop.Run(() => RunApp(() => { activity.PerformPause(); activity.PerformStop(); }));
                    break;
                case "resume":
                    loop.Run(() => RunApp(() => { activity.PerformStart(); activity.PerformResume(); }));
                    break;
                case "wait":
                    Thread.Sleep(int.Parse(rest));
                    break;
                case "waitfor":
                    var ms = 10000;
                    var wanted = rest;
                    if (words.Count > 1 && int.TryParse(words.Last(), out var limit))
                    {
                        ms = limit;
                        wanted = string.Join(" ", words.Take(words.Count - 1));
                    }
                    var clock = Stopwatch.StartNew();
                    while (!ScreenText(false).Contains(wanted, StringComparison.OrdinalIgnoreCase))
                    {
                        if (clock.ElapsedMilliseconds > ms)
                        {
                            Console.WriteLine("timeout waiting for " + wanted);
                            break;
                        }
                        Thread.Sleep(100);
                    }
                    break;
                case "log":
                    var lines = Copy(PhoneState.Log);
                    foreach (var l in lines.Skip(logSeen))
                        Console.WriteLine("  " + l);
                    logSeen = lines.Count;
                    break;
                case "resource":
                    loop.Run(() => Console.WriteLine("  " + rest + ": " + (Application.Current.Resources.TryGetValue(rest, out var value) ? value is Color color ? color.ToHex() : value : "none")));
                    break;
                default:
                    throw new ArgumentException("unknown command '" + command + "' (try help)");
            }
        }

        /// <summary>The app's messaging service (the one whose intent filter takes Firebase messages) gets a call off the main thread.</summary>
        private static void Deliver(Action<FirebaseMessagingService> call)
        {
            var type = Declared<FirebaseMessagingService>("service", "com.google.firebase.MESSAGING_EVENT")
                ?? AppTypes(typeof(FirebaseMessagingService)).FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains("com.google.firebase.MESSAGING_EVENT")))
                ?? throw new InvalidOperationException("the app has no Firebase messaging service");
            FirebaseMessagingService service = null;
            // A new service instance is made for each delivery and then called on a thread-pool
            // thread; the command waits for the call to end, so the next line sees its effects.
            loop.Run(() => RunApp(() => service = (FirebaseMessagingService)Activator.CreateInstance(type)));
            if (service != null)
                Task.Run(() => RunApp(() => call(service))).GetAwaiter().GetResult();
        }

        /// <summary>The screen and the phone's overlays: dialog, loading, toasts since last shown, notifications, badge.</summary>
        private static string ScreenText(bool markToasts)
        {
            var lines = new List<string> { Read().ToString() };
            var dialogs = Copy(PhoneState.Dialogs);
            if (dialogs.Count > 0)
            {
                var top = dialogs.Last();
                lines.Add("-- dialog" + (dialogs.Count > 1 ? " (" + (dialogs.Count - 1) + " more below)" : string.Empty) + " --");
                if (!string.IsNullOrEmpty(top.Title))
                    lines.Add("  " + top.Title);
                if (!string.IsNullOrEmpty(top.Message))
                    lines.Add("  " + top.Message);
                lines.Add("  " + string.Join("  ", top.Buttons.Select((b, i) => "[" + (i + 1) + "] " + b)));
            }
            if (PhoneState.Loading)
                lines.Add("(loading)");
            var log = Copy(PhoneState.Log);
            // Toasts have no timeout: each shows once, in the first screen print after it was
            // logged, and waitfor scans them without marking them seen.
            var toasts = log.Skip(toastsSeen).Where(l => l.StartsWith("toast: ")).ToList();
            lines.AddRange(toasts);
            if (markToasts)
                toastsSeen = log.Count;
            foreach (var n in Copy(PhoneState.Notifications))
                lines.Add("notification: " + n.Title + ": " + n.Text + (n.Number > 0 ? " (" + n.Number + ")" : string.Empty) + " [channel " + n.Channel + "]");
            if (PhoneState.Badge != 0)
                lines.Add("badge: " + PhoneState.Badge);
            return string.Join(Environment.NewLine, lines);
        }

        private static List<T> Copy<T>(List<T> list)
        {
            lock (list)
            {
                while (true)
                {
                    try { return list.ToList(); }
                    catch (InvalidOperationException) { }
                }
            }
        }

        private static Target Find(List<Target> targets, string what, string kind, Func<Target, string> text, Func<Target, string> name)
        {
            if (int.TryParse(what, out var n) && n >= 1 && n <= targets.Count)
                return targets[n - 1];
            return targets.FirstOrDefault(t => string.Equals(text(t).Trim(), what, StringComparison.OrdinalIgnoreCase))
                ?? targets.FirstOrDefault(t => string.Equals(name(t), what, StringComparison.OrdinalIgnoreCase))
                ?? targets.FirstOrDefault(t => text(t).Contains(what, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException("no " + kind + " '" + what + "' on screen");
        }

        private static bool OnOff(List<string> words)
        {
            if (words.Count == 1 && (words[0] == "on" || words[0] == "off"))
                return words[0] == "on";
            throw new ArgumentException("on or off");
        }

        private static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new System.Text.StringBuilder();
            var quoted = false;
            var any = false;
            foreach (var c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any)
                        words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else
                {
                    word.Append(c);
                    any = true;
                }
            }
            if (any)
                words.Add(word.ToString());
            return words;
        }
    }
}
