// Stand-in for Android.OS, Android.Util, Android.Widget, Android.Bluetooth, Android.Media,
// Android.Net and Android.Text.Format of Mono.Android: the OS version, the main looper (posting
// goes to the phone stand-in's main thread), toasts, the log and the Bluetooth radio of
// PhoneState.
using System;
using System.Globalization;
using Android.Content;
using Android.Runtime;
using Phone;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The phone's API level (Android 10 unless the host says otherwise).</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }

    public sealed class Looper : Java.Lang.Object
    {
        private Looper() { }

        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Posts work to its looper; the only looper here is the phone's main thread.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
            Looper = looper;
        }

        public Looper Looper { get; }

        /// <summary>
        /// The looper given to the constructor is ignored: every action goes to the phone's main
        /// thread, and the call always returns true. Android's Handler posts to its own looper and
        /// returns false when that looper is quitting.
        /// </summary>
        public bool Post(Action action)
        {
            PhoneState.Post(action);
            return true;
        }
    }

    public static class Process
    {
        public static int MyPid() => Environment.ProcessId;

        /// <summary>Only recorded: the phone stand-in decides what a killed app means.</summary>
        public static void KillProcess(int pid)
        {
            PhoneState.WriteLog("Process.KillProcess(" + pid + ")");
        }
    }

    public class RemoteException : Android.Util.AndroidException
    {
        public RemoteException() { }
        public RemoteException(string message) : base(message) { }
    }

    public sealed class Parcel : Java.Lang.Object
    {
    }

    public enum ParcelableWriteFlags
    {
        None = 0,
        ReturnValue = 1,
    }

    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : IJavaObject
    {
    }
}

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException() { }
        public AndroidException(string message) : base(message) { }
    }

    public static class Log
    {
        /// <summary>
        /// Returns the length in characters of the formatted line, whereas Android's Log returns
        /// the number of bytes written.
        /// </summary>
        private static int Write(string level, string tag, string msg)
        {
            var line = level + "/" + tag + ": " + msg;
            PhoneState.WriteLog(line);
            return line.Length;
        }

        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string text;

        private Toast(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Both the context and the duration are dropped, so only the text reaches
        /// PhoneState.Toast.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            PhoneState.Toast(text);
        }
    }
}

namespace Android.Bluetooth
{
    /// <summary>The phone's Bluetooth radio (PhoneState.Bluetooth).</summary>
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        private BluetoothAdapter() { }

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool IsEnabled => PhoneState.Bluetooth;

        /// <summary>
        /// The radio state changes at once here. On Android, Enable only starts turning the radio
        /// on, so IsEnabled becomes true later, and the call can return false.
        /// </summary>
        public bool Enable()
        {
            PhoneState.Bluetooth = true;
            return true;
        }

        public bool Disable()
        {
            PhoneState.Bluetooth = false;
            return true;
        }
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }
}

namespace Android.Media
{
    [Flags]
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4,
        All = 7,
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            var name = type == RingtoneType.Notification ? "notification_sound" : type == RingtoneType.Alarm ? "alarm_alert" : "ringtone";
            return Android.Net.Uri.Parse("content://settings/system/" + name);
        }
    }

    public enum AudioContentType
    {
        Unknown = 0,
        Speech = 1,
        Music = 2,
        Movie = 3,
        Sonification = 4,
    }

    public enum AudioUsageKind
    {
        Unknown = 0,
        Media = 1,
        Alarm = 4,
        Notification = 5,
    }

    public sealed class AudioAttributes : Java.Lang.Object
    {
        private AudioAttributes(AudioContentType contentType, AudioUsageKind usage)
        {
            ContentType = contentType;
            Usage = usage;
        }

        public AudioContentType ContentType { get; }
        public AudioUsageKind Usage { get; }

        public sealed class Builder : Java.Lang.Object
        {
            private AudioContentType contentType;
            private AudioUsageKind usage;

            public Builder SetContentType(AudioContentType value)
            {
                contentType = value;
                return this;
            }

            public Builder SetUsage(AudioUsageKind value)
            {
                usage = value;
                return this;
            }

            public AudioAttributes Build() => new AudioAttributes(contentType, usage);
        }
    }
}

namespace Android.Text.Format
{
    /// <summary>The device's short date and time formats (its current culture).</summary>
    public static class DateFormat
    {
        public static Java.Text.DateFormat GetDateFormat(Context context)
        {
            var culture = CultureInfo.CurrentCulture;
            return new Java.Text.DateFormat(culture.DateTimeFormat.ShortDatePattern, culture);
        }

        public static Java.Text.DateFormat GetTimeFormat(Context context)
        {
            var culture = CultureInfo.CurrentCulture;
            return new Java.Text.DateFormat(culture.DateTimeFormat.ShortTimePattern, culture);
        }
    }
}
