// Stand-in for the Java class library as Mono.Android binds it (java.lang, java.io, java.util,
// java.text): only what 001, 004 and 006 use. Java.Lang.Object is a managed object with no Java
// peer; TimeZone and DateFormat work over .NET's TimeZoneInfo and CultureInfo.
using System;
using System.Globalization;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        private static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));
        private IntPtr handle;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            this.handle = handle;
        }

        /// <summary>The JNI handle of the Java peer; always zero here, as objects live only in .NET.</summary>
        public IntPtr Handle => handle;

        public virtual JniPeerMembers JniPeerMembers => members;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        /// <summary>
        /// Android wraps a non-zero handle in a managed peer, but here only the zero handle is
        /// handled, giving null, and any other handle throws NotSupportedException.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            throw new NotSupportedException("No Java VM on this device stand-in: cannot wrap a Java object as " + typeof(T).Name + ".");
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This releases nothing, since there is no JNI reference to drop, whereas on Android
        /// disposing deletes the object's Java reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
    }

    public abstract class Number : Object
    {
        protected Number() { }
        protected Number(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public sealed class Double : Number
    {
        public Double(double value) { Value = value; }
        public double Value { get; }
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public sealed class Long : Number
    {
        public Long(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }
}

namespace Java.IO
{
    public interface ISerializable : IJavaObject
    {
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }

        public Date(long date)
        {
            Time = date;
        }

        /// <summary>Milliseconds since 1970-01-01T00:00Z.</summary>
        public long Time { get; set; }

        internal DateTimeOffset Instant => DateTimeOffset.FromUnixTimeMilliseconds(Time);
    }

    public enum TimeZoneStyle
    {
        Short = 0,
        Long = 1,
    }

    public class Locale : Java.Lang.Object
    {
        private Locale(CultureInfo culture)
        {
            Culture = culture;
        }

        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        internal CultureInfo Culture { get; }
    }

    /// <summary>A Java time zone over a .NET TimeZoneInfo.</summary>
    public class TimeZone : Java.Lang.Object
    {
        private readonly TimeZoneInfo zone;

        private TimeZone(TimeZoneInfo zone)
        {
            this.zone = zone;
        }

        /// <summary>The device's zone.</summary>
        public static TimeZone Default => new TimeZone(TimeZoneInfo.Local);

        /// <summary>As in Java, an unknown id gives GMT rather than an error (a null id throws).</summary>
        public static TimeZone GetTimeZone(string id)
        {
            if (id == null)
                throw new ArgumentNullException(nameof(id));
            if (id == "UTC" || id == "GMT")
                return new TimeZone(TimeZoneInfo.Utc);
            try
            {
                return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id));
            }
            catch (TimeZoneNotFoundException)
            {
                return new TimeZone(TimeZoneInfo.Utc);
            }
            catch (InvalidTimeZoneException)
            {
                return new TimeZone(TimeZoneInfo.Utc);
            }
        }

        internal TimeZoneInfo Zone => zone;

        /// <summary>Offset from UTC without daylight saving, in milliseconds.</summary>
        public int RawOffset => (int)zone.BaseUtcOffset.TotalMilliseconds;

        /// <summary>Daylight-saving shift in milliseconds (0 for a zone without daylight saving).</summary>
        public int DSTSavings
        {
            get
            {
                if (!zone.SupportsDaylightSavingTime)
                    return 0;
                var now = DateTime.UtcNow;
                foreach (var rule in zone.GetAdjustmentRules())
                {
                    if (rule.DateStart <= now && now <= rule.DateEnd && rule.DaylightDelta != TimeSpan.Zero)
                        return (int)rule.DaylightDelta.TotalMilliseconds;
                }
                return 3600000;
            }
        }

        public bool InDaylightTime(Date date)
        {
            return zone.IsDaylightSavingTime(date.Instant);
        }

        /// <summary>
        /// The locale is ignored: the long name is whatever .NET reports for the zone and the short
        /// name is always a GMT offset such as GMT+01:00, whereas Java gives a localized name, or
        /// an abbreviation such as CET where the locale has one.
        /// </summary>
        public string GetDisplayName(bool daylight, TimeZoneStyle style, Locale locale)
        {
            if (style == TimeZoneStyle.Long)
                return daylight ? zone.DaylightName : zone.StandardName;
            var offset = TimeSpan.FromMilliseconds(RawOffset + (daylight ? DSTSavings : 0));
            return "GMT" + (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString(@"hh\:mm", CultureInfo.InvariantCulture);
        }
    }
}

namespace Java.Text
{
    /// <summary>A date or time pattern; Format renders in the device's default zone, as Java does.</summary>
    public class DateFormat : Java.Lang.Object
    {
        private readonly string pattern;
        private readonly CultureInfo culture;

        internal DateFormat(string pattern, CultureInfo culture)
        {
            this.pattern = pattern;
            this.culture = culture;
        }

        /// <summary>
        /// The pattern is read as a .NET custom format string, whose letters partly differ from
        /// Java's SimpleDateFormat pattern letters.
        /// </summary>
        public string Format(Java.Util.Date date)
        {
            var local = TimeZoneInfo.ConvertTime(date.Instant, Java.Util.TimeZone.Default.Zone);
            return local.ToString(pattern, culture);
        }
    }
}
