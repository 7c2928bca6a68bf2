/*
 * Sends each named event to App Center Analytics with two properties: the user name from the
 * imported preferences and the current UTC time.
 */
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;
using System.Composition;
using SYBEZO.Core.Interfaces;

namespace SYBEZO.Core.Android.Services
{
    [Export(typeof(IMetricsService))]
    [Shared]
    public class MetricsService : IMetricsService
    {
        [Import] public IUserPreferenceEx UserPreference { get; set; }

        public MetricsService()
        {
        }

        public void TrackEvent(string evt)
        {
            IDictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("UserName", UserPreference.UserName);
            // HH gives a 24-hour clock, so 2 PM is written as 14.
            dic.Add("EventTime", System.DateTime.UtcNow.ToString("yyyy.MM.dd-HH.mm.ss"));
            Analytics.TrackEvent(evt, dic);
        }
    }
}
