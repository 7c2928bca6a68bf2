// Stand-in for Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes:
// starting, analytics events and tracked errors are written to the phone's log instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Phone;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// The app secret is ignored here, while the library needs it to start its services.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            PhoneState.WriteLog("appcenter: start " + string.Join(", ", (services ?? new Type[0]).Select(s => s.Name)));
        }

        internal static string Describe(IDictionary<string, string> properties)
        {
            if (properties == null || properties.Count == 0) return string.Empty;
            return " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        private static volatile bool _enabled = true;

        public static Task SetEnabledAsync(bool enabled)
        {
            _enabled = enabled;
            return Task.CompletedTask;
        }

        public static Task<bool> IsEnabledAsync() => Task.FromResult(_enabled);

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (_enabled) PhoneState.WriteLog("analytics: " + name + AppCenter.Describe(properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorAttachmentLog
    {
    }

    public static class Crashes
    {
        /// <summary>
        /// The attachments are ignored here; the library sends them with the error report.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            PhoneState.WriteLog("analytics: error " + exception.GetType().Name + ": " + exception.Message + AppCenter.Describe(properties));
        }
    }
}
