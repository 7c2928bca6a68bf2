// Stand-in: the phone itself. One place holding what the Android and package stand-ins read
// (radios, permission, network, beacons in the air, the app's data folder and assets) and what
// they show (dialogs, loading, toasts, notifications, badge, log). The device
// stand-in (stubs/Device) drives it and prints it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Phone
{
    public class BeaconInAir
    {
        public string Uuid { get; set; }
        public string Major { get; set; }
        public string Minor { get; set; }
        public double Distance { get; set; }
    }

    public class Dialog
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public List<string> Buttons { get; } = new List<string>();
        /// <summary>Called with the index of the button pressed; closes the dialog.</summary>
        public Action<int> Answer { get; set; }
    }

    public class Notification
    {
        public string Channel { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public int Number { get; set; }
    }

    public static class PhoneState
    {
        private static readonly object Gate = new object();

        /// <summary>The installed app's private data folder (shared preferences, caches, tokens).</summary>
        public static string DataFolder { get; set; } = Path.Combine(Path.GetTempPath(), "phone-app-data");

        /// <summary>The installed app's assets folder (config.json and the like); null when it has none.</summary>
        public static string AssetsFolder { get; set; }

        public static bool Bluetooth { get; set; } = true;
        public static bool LocationGranted { get; set; } = true;
        public static bool Network { get; set; } = true;

        public static List<BeaconInAir> BeaconsInAir { get; } = new List<BeaconInAir>();
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();
        public static bool Loading { get; set; }
        public static List<string> Toasts { get; } = new List<string>();
        public static List<Notification> Notifications { get; } = new List<Notification>();
        public static int Badge { get; set; }
        public static List<string> Log { get; } = new List<string>();

        /// <summary>The main thread's context, set by the device stand-in's main loop.</summary>
        public static SynchronizationContext MainThread { get; set; }

        /// <summary>Runs the action on the main thread (at once when there is no main loop).</summary>
        public static void Post(Action action)
        {
            var main = MainThread;
            if (main == null || SynchronizationContext.Current == main)
                action();
            else
                main.Post(_ => action(), null);
        }

        public static void Show(Dialog dialog)
        {
            lock (Gate) Dialogs.Add(dialog);
        }

        /// <summary>Presses a button of the dialog on top.</summary>
        public static void Press(int button)
        {
            Dialog top;
            lock (Gate)
            {
                if (Dialogs.Count == 0) throw new InvalidOperationException("no dialog is open");
                top = Dialogs[Dialogs.Count - 1];
                Dialogs.RemoveAt(Dialogs.Count - 1);
            }
            top.Answer?.Invoke(button);
        }

        public static void Toast(string text)
        {
            lock (Gate) Toasts.Add(text);
            WriteLog("toast: " + text);
        }

        public static void WriteLog(string line)
        {
            lock (Gate) Log.Add(line);
        }

        public static string DataFile(string name)
        {
            Directory.CreateDirectory(DataFolder);
            return Path.Combine(DataFolder, name);
        }
    }
}
