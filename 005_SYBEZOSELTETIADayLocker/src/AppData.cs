/*
 * Supplies the DayLocker app's settings through IAppData: server address and endpoint prefix,
 * resource name, API key pair, App Center and FCM identifiers, toast durations, iBeacon parameters
 * and help links. The parameterless constructor fills in the defaults. The importing constructor
 * runs it first, then lets a configured BaseUrl replace the server address.
 */
using System;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using System.Composition;
using SYBEZO.Core;
using SYBEZO.Core.Configuration;
using SYBEZO.Core.Helpers;
using System.Threading;
using Xamarin.Forms;

namespace SYBEZO.SELTETIA.DayLocker
{
    /// <summary>
    /// Shared makes the composition container hand out a single AppData instance, so AppSetup and
    /// any other importer see the same values, including an overridden ApiBaseUrl.
    /// </summary>
    [Shared]
    [Export(typeof(IAppData))]
    public class AppData : IAppData
    {
        /// <summary>
        /// The container builds AppData here: a BaseUrl in the app's configuration replaces the
        /// server address before AppSetup copies it.
        /// </summary>
        [ImportingConstructor]
        public AppData(IConfigurationManager configurationManager) : this()
        {
            // A constructor cannot await, so the asynchronous configuration read goes through
            // AsyncHelper.RunSync and its result is used directly below.
            var config = AsyncHelper.RunSync(() => configurationManager.GetAsync(CancellationToken.None));
            // A null configuration, or a null or empty BaseUrl, keeps the default address already
            // set by this().
            if (!string.IsNullOrEmpty(config?.BaseUrl))
            {
                ApiBaseUrl = config.BaseUrl;
            }
        }

        public AppData()
        {
            AppType = AppType.DayLocker;
            ApiBaseUrl = "https://demo.lockerservice.example:444/api/";
            // ApiBaseSite is the prefix that AppSetup joins directly in front of every endpoint
            // path, so its value decides how each entry in AppSetup.ApiUrls begins.
            ApiBaseSite = "";
            ResourceId = "SYBEZO.SELTETIA.DayLocker.Resources.AppResources";
            AkavacheRegistration = "TZCourierDay";
            AppKey = new ApplicationKey() {
                ApiKey = "YOUR_API_KEY",
                ApiSecret = "YOUR_API_SECRET"
            };

            AppCenterKeyIOS = "YOUR_APPCENTER_IOS_KEY";
            AppCenterKeyAndroid = "YOUR_APPCENTER_ANDROID_KEY";

            ToastShortLength = TimeSpan.FromSeconds(2);
            ToastLongLength = TimeSpan.FromSeconds(3.5);
            iBeaconHardwareDeviceUUID = "A0B13730-3A9A-11E3-AA6E-0800200C9A66";
            iBeaconId = "Courier";
            iBeaconExitThreshold = 10;
            if (Device.RuntimePlatform == Device.iOS)
            {
                iBeaconRange = 3;
            }
            else
            {
                iBeaconRange = 3;
            }
            iBeaconRangeDelta = 2;

            HelpUrl = "https://www.lockerservice.example/contact/";
            TermsOfUseUrl = "https://www.lockerservice.example/terms-of-use/";
            TZServicesUrl = "https://www.lockerservice.example/corporate/";

            FCMSenderId = "YOUR_FCM_SENDER_ID";
        }

        public AppType AppType { get; set; }
        public string ApiBaseUrl { get; set; }
        public string ApiBaseSite { get; set; }
        public string ResourceId { get; set; }
        public string HelpUrl { get; set; }
        public string TermsOfUseUrl { get; set; }
        public string TZServicesUrl { get; set; }
        public ApplicationKey AppKey { get; set; }
        public string AppCenterKeyIOS { get; set; }
        public string AppCenterKeyAndroid { get; set; }
        public TimeSpan ToastShortLength { get; set; }
        public TimeSpan ToastLongLength { get; set; }
        public string iBeaconHardwareDeviceUUID { get; set; }
        public string iBeaconId { get; set; }
        public int iBeaconExitThreshold { get; set; }
        public float iBeaconRange { get; set; }
        public float iBeaconRangeDelta { get; set; }
        /// <summary>
        /// LockerCloseTimeout and AgentSessionTimeout are never assigned in this class, so they
        /// stay 0 unless a caller sets them, and AppSetup copies that 0.
        /// </summary>
        public int LockerCloseTimeout { get; set; }
        public int AgentSessionTimeout { get; set; }
        public string AkavacheRegistration { get; set; }
        public string FCMSenderId { get; set; }
    }
}
