/*
 * Builds the app's runtime setup from the shared IAppData. The importing constructor copies the
 * configured values into its own properties, then fills a table that maps each ApiMethodEnum
 * value, cast to int, to its endpoint path. Callers look up a path with GetUrl. The copy happens
 * once, at construction, and the class is shared, so later reassignments of IAppData properties do
 * not reach this object.
 */
using System;
using System.Collections.Generic;
using System.Composition;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using SYBEZO.Core;

namespace SYBEZO.SELTETIA.DayLocker
{
    /// <summary>
    /// Exported as IAppSetupEx, and Shared means one instance per container, so the URL table is
    /// built only once.
    /// </summary>
    [Shared]
    [Export(typeof(IAppSetupEx))]
    public class AppSetup : IAppSetupEx
    {
        [ImportingConstructor]
        public AppSetup(IAppData appData)
        {
            AppType = appData.AppType;
            InitAppData(appData);
        }

        public AppType AppType { get; set; }
        /// <summary>
        /// AppAssemblies is not assigned anywhere in this class, so it stays null unless another
        /// component sets it.
        /// </summary>
        public IEnumerable<Type> AppAssemblies { get; set; }
        public string ApiBaseUrl { get; set; }
        /// <summary>
        /// Keys are ApiMethodEnum values cast to int, and values are endpoint paths that SetAppUrls
        /// prefixes with ApiBaseSite.
        /// </summary>
        public Dictionary<int, string> ApiUrls { get; set; }
        public string ApiBaseSite { get; set; }
        public string ResourceId { get; set; }
        public string HelpUrl { get; set; }
        public string TermsOfUseUrl { get; set; }
        public string TZServicesUrl { get; set; }
        public ApplicationKey AppKey { get; set; }
        public TimeSpan ToastShortLength { get; set; }
        public TimeSpan ToastLongLength { get; set; }
        public string iBeaconHardwareDeviceUUID { get; set; }
        public string iBeaconId { get; set; }
        public int iBeaconExitThreshold { get; set; }
        public float iBeaconRange { get; set; }
        public float iBeaconRangeDelta { get; set; }
        public int LockerCloseTimeout { get; set; }
        public int AgentSessionTimeout { get; set; }

        /// <summary>
        /// Copies settings one by one. The App Center keys, AkavacheRegistration and FCMSenderId of
        /// IAppData are not taken over, and ApiBaseUrl is stored but not used to build ApiUrls.
        /// </summary>
        private void InitAppData(IAppData appData) {
            ApiBaseUrl = appData.ApiBaseUrl;
            ApiBaseSite = appData.ApiBaseSite;
            ResourceId = appData.ResourceId;
            HelpUrl = appData.HelpUrl;
            TermsOfUseUrl = appData.TermsOfUseUrl;
            TZServicesUrl = appData.TZServicesUrl;
            AppKey = appData.AppKey;
            ToastShortLength = appData.ToastShortLength;
            ToastLongLength = appData.ToastLongLength;
            iBeaconHardwareDeviceUUID = appData.iBeaconHardwareDeviceUUID;
            iBeaconId = appData.iBeaconId;
            iBeaconExitThreshold = appData.iBeaconExitThreshold;
            iBeaconRange = appData.iBeaconRange;
            iBeaconRangeDelta = appData.iBeaconRangeDelta;
            LockerCloseTimeout = appData.LockerCloseTimeout;
            AgentSessionTimeout = appData.AgentSessionTimeout;
            // Runs last, after ApiBaseSite has been copied, and receives the same value straight
            // from appData.
            SetAppUrls(appData.ApiBaseSite);
        }

        private void SetAppUrls(string apiBaseSite)
        { 
            // A new dictionary replaces any earlier table. Add throws ArgumentException if two of
            // the enum members below cast to the same int, so each mapped member needs its own
            // value.
            ApiUrls = new Dictionary<int, string>();
            // Paths are joined by plain concatenation with no separator added: with an ApiBaseSite
            // of "v1/", GetProfile maps to "v1/api/getprofile", while "v1" would give
            // "v1api/getprofile".
            ApiUrls.Add((int)ApiMethodEnum.GetProfile, apiBaseSite + "api/getprofile");
            ApiUrls.Add((int)ApiMethodEnum.Login, apiBaseSite + "auth/login");
            ApiUrls.Add((int)ApiMethodEnum.LogOut, apiBaseSite + "auth/logout");
            ApiUrls.Add((int)ApiMethodEnum.GetDeliveryLockerUsages, apiBaseSite + "locker/reservations");
            ApiUrls.Add((int)ApiMethodEnum.OpenDeliveryLockerDoor, apiBaseSite + "locker/open");
            ApiUrls.Add((int)ApiMethodEnum.Prelogin, apiBaseSite + "accounts/presignin");
            ApiUrls.Add((int)ApiMethodEnum.Refreshtoken, apiBaseSite + "accounts/refreshtoken");
            ApiUrls.Add((int)ApiMethodEnum.ValidateEmail, apiBaseSite + "registrations/validateemail");
            ApiUrls.Add((int)ApiMethodEnum.SignUpKey, apiBaseSite + "registrations/verify-key");
            ApiUrls.Add((int)ApiMethodEnum.SignUp, apiBaseSite + "registrations/register");
            ApiUrls.Add((int)ApiMethodEnum.SetPassword, apiBaseSite + "auth/setpassword");
            ApiUrls.Add((int)ApiMethodEnum.Packages, apiBaseSite + "packages");
            ApiUrls.Add((int)ApiMethodEnum.RegisterPush, apiBaseSite + "pushnotificationregistrations/register");
            ApiUrls.Add((int)ApiMethodEnum.DeregisterPush, apiBaseSite + "pushnotificationregistrations/deregister");
            ApiUrls.Add((int)ApiMethodEnum.ArchivedPackages, apiBaseSite + "packages/archived");
            ApiUrls.Add((int)ApiMethodEnum.ActivePackages, apiBaseSite + "packages/active");
            ApiUrls.Add((int)ApiMethodEnum.ResetPassword, apiBaseSite + "accounts/change-password");
            ApiUrls.Add((int)ApiMethodEnum.ForgotPassword, apiBaseSite + "accounts/reset-password");
            ApiUrls.Add((int)ApiMethodEnum.ForgotEmailValidation, apiBaseSite + "accounts/validateemail");
            ApiUrls.Add((int)ApiMethodEnum.ForgotPasswordKey, apiBaseSite + "accounts/verify-key");
            // This path ends in a slash, so a further segment can be appended directly to what
            // GetUrl returns.
            ApiUrls.Add((int)ApiMethodEnum.GetAppSettings, apiBaseSite + "mobileappsettings/type/");
            ApiUrls.Add((int)ApiMethodEnum.UpdateTermsVersion, apiBaseSite + "packages/gethistory");
            ApiUrls.Add((int)ApiMethodEnum.PushNotificationSetting, apiBaseSite + "profile/pushnotification");
            ApiUrls.Add((int)ApiMethodEnum.EmailNotificationSetting, apiBaseSite + "profile/emailnotification");
            ApiUrls.Add((int)ApiMethodEnum.SMSNotificationSetting, apiBaseSite + "profile/smsnotification");
            ApiUrls.Add((int)ApiMethodEnum.UpdateResidence, apiBaseSite + "profile/resident");
        }

        /// <summary>
        /// Returns the path stored for an int-cast ApiMethodEnum value. An int with no entry makes
        /// the dictionary indexer throw KeyNotFoundException instead of returning null.
        /// </summary>
        public string GetUrl(int apiUrl)
        {
            return ApiUrls[apiUrl];
        }
    }
}
