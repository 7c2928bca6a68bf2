/*
 * In-memory versions of the app's preferences, setup, metrics and authentication services, plus a
 * factory for a configured Flurl HttpTest. Tests hand FakeUserPreference to the code under test
 * and read its properties back afterwards, so each property is a plain auto-property that stores
 * nothing elsewhere. FakeAuthenticationService writes into that same preference object on refresh,
 * which lets tests see how callers react to a token that did or did not change. Its other members
 * throw NotSupportedException, so any call to them fails the test.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Flurl.Http.Testing;
using Prism.Events;
using SYBEZO.Core;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace DayLocker.Tests
{
    /// <summary>The user's stored preferences, kept in memory.</summary>
    public class FakeUserPreference : IUserPreferenceEx
    {
        /// <summary>
        /// These three start empty rather than null, since the authentication tests compare them
        /// with string.Empty after a clear.
        /// </summary>
        public string AuthToken { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string DeviceToken { get; set; } = string.Empty;
        public bool PushNotificationEnabled { get; set; }
        public bool EmailNotificationEnabled { get; set; }
        public string PushRegistrationId { get; set; }
        public string ThemeColor { get; set; }
        public string CompanyLogoBase64 { get; set; }
        public bool SmsNotificationEnabled { get; set; }
        public bool SmsNotificationHasValue { get; set; }
        public string LockerAccessCode { get; set; }
        public int OrganisationCategory { get; set; }
        public bool IsSubscribedForMobileApp { get; set; }
        public bool IsSubscribedForLastMileWorkflow { get; set; }
        public bool IsSubscribedForPersonalLockers { get; set; }
    }

    /// <summary>The app's setup: the test server's address and the URL table keyed by ApiUrl.</summary>
    public class FakeAppSetup : IAppSetupEx
    {
        /// <summary>
        /// Holds a single entry, and GetUrl indexes the dictionary directly, so asking for any
        /// other ApiUrl throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, string> ApiUrls { get; } = new Dictionary<int, string>
        {
            { (int)ApiUrl.Locker_Reservations, "locker/reservations" },
        };

        /// <summary>
        /// The authentication tests expect request URLs to be this base followed by paths such as
        /// auth/login, so the trailing slash matters.
        /// </summary>
        public string ApiBaseUrl { get; set; } = "http://server.test/api/";
        public ApplicationKey AppKey { get; set; } = new ApplicationKey();
        public string GetUrl(int apiUrl) => ApiUrls[apiUrl];
        public AppType AppType { get; set; } = AppType.DayLocker;
        public string ApiBaseSite { get; set; } = string.Empty;
        public string ResourceId { get; set; }
        public string HelpUrl { get; set; }
        public string TermsOfUseUrl { get; set; }
        public string TZServicesUrl { get; set; }
        public TimeSpan ToastShortLength { get; set; }
        public TimeSpan ToastLongLength { get; set; }
        public string iBeaconHardwareDeviceUUID { get; set; }
        public string iBeaconId { get; set; }
        public int iBeaconExitThreshold { get; set; }
        public float iBeaconRange { get; set; }
        public float iBeaconRangeDelta { get; set; }
    }

    public class FakeMetricsService : IMetricsService
    {
        /// <summary>
        /// Each tracked event, kept in call order.
        /// </summary>
        public List<string> Events { get; } = new List<string>();
        public void TrackEvent(string evt) => Events.Add(evt);
    }

    /// <summary>
    /// An authentication service whose token refresh stores NewToken and answers Refreshes.
    /// </summary>
    public class FakeAuthenticationService : IAuthenticationServiceEx
    {
        private readonly IUserPreferenceEx _pref;

        public FakeAuthenticationService(IUserPreferenceEx pref, bool refreshes)
        {
            _pref = pref;
            Refreshes = refreshes;
        }

        /// <summary>
        /// Set once in the constructor; it decides both what RefreshToken returns and whether it
        /// overwrites the stored token.
        /// </summary>
        public bool Refreshes { get; }
        /// <summary>
        /// Counts each RefreshToken call, whether or not it refreshed.
        /// </summary>
        public int RefreshCount { get; private set; }
        public string NewToken { get; set; } = "{\"AccessToken\":\"fresh\",\"IsActuallyValid\":true}";

        /// <summary>
        /// The forced flag is ignored. With Refreshes true a call stores NewToken in the shared
        /// preferences and returns true; with false it leaves the stored token alone and returns
        /// false.
        /// </summary>
        public Task<bool> RefreshToken(bool forced = false)
        {
            RefreshCount++;
            if (Refreshes)
                _pref.AuthToken = NewToken;
            return Task.FromResult(Refreshes);
        }

        public bool IsUserAuthenticated() => throw new NotSupportedException();
        public Task<bool> ValidateCredentials() => throw new NotSupportedException();
        public Task<bool> Login(string email, string password) => throw new NotSupportedException();
        public Task<bool> Logout() => throw new NotSupportedException();
        public Task<bool> Authenticate(string email, string password, string organisationSystemName) => throw new NotSupportedException();
        public Task<IApiResponse<Account>> ValidateAccount(string email, string password) => throw new NotSupportedException();
        public Task<IApiResponse<bool>> SendVerificationCode(string email) => throw new NotSupportedException();
        public Task<IApiResponse<Account>> GetAccount(string email, string verificationCode) => throw new NotSupportedException();
        public Task<bool> RegisterUser(string email, string verificationCode, string password, Guid organisationId, Guid userId) => throw new NotSupportedException();
        public IEventAggregator EventAggregator { get; set; }
    }

    public static class TestServer
    {
        /// <summary>
        /// Flurl's stand-in server, answering the way the app configures Flurl: every status comes
        /// back as a response, while a transport failure stays an exception.
        /// </summary>
        public static HttpTest Start()
        {
            return new HttpTest().Configure(c =>
            {
                // A range of "*" lets every HTTP status come back as a response, so a 401 reaches
                // the service's own status handling instead of raising FlurlHttpException.
                c.AllowedHttpStatusRange = "*";
                // With both handlers nulled, no hook acts on calls or errors during a test.
                c.OnError = null;
                c.BeforeCall = null;
            });
        }
    }
}
