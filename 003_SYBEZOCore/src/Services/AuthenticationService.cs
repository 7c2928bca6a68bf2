/*
 * Runs the app's sign-in and account flows against an HTTP API rooted at BaseApiUrl and keeps the
 * session outcome in UserPreference. Authenticate and Login post credentials and pull an OAuth
 * token from the reply. They store the token's JSON and the email only when the token is marked
 * valid, and blank both otherwise. IsUserAuthenticated later reads that stored value.
 * ValidateAccount, SendVerificationCode, GetAccount and RegisterUser return a bool or an
 * ApiResponse that carries the HTTP status. Each network call turns exceptions into false or a
 * RequestTimeout status, several of them report calls slower than five seconds to MetricsService,
 * and Logout clears the stored session whatever the server answers.
 */
using System;
using System.Composition;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using Prism.Events;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using Xamarin.Essentials;
using static SYBEZO.Core.Helpers.LocatorService;

namespace SYBEZO.Core.Services
{
    /// <summary>
    /// In System.Composition, Shared makes the container hand out a single instance, so the
    /// injected setup is shared by every importer of IAuthenticationServiceEx.
    /// </summary>
    [Export(typeof(IAuthenticationServiceEx)), Shared]
    public class AuthenticationService : ServiceBase, IAuthenticationServiceEx, IAuthenticationService
    {
        /// <summary>
        /// Kept alongside the base class so the methods below can resolve endpoint paths through
        /// GetUrl and choose the login body through AppType.
        /// </summary>
        private IAppSetupEx _appSetup;
        private static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
        public IEventAggregator EventAggregator { get; set; }

        [ImportingConstructor]
        public AuthenticationService(IAppSetupEx appSetup, IUserPreferenceEx pref, IMetricsService metricsService) : base(appSetup, pref, metricsService)
        {
            _appSetup = appSetup;
        }

        /// <summary>
        /// This only checks that some non-empty string is stored, with no expiry check and no
        /// server call. It follows the last outcome because Authenticate and Login write an empty
        /// string on failure and Logout clears it.
        /// </summary>
        public bool IsUserAuthenticated()
        {
            return !string.IsNullOrEmpty(UserPreference.AuthToken);
        }

        /// <summary>
        /// Asks the server whether the stored token is still accepted; a failure or an exception
        /// gives false and leaves the stored token as it is.
        /// </summary>
        public async Task<bool> ValidateCredentials()
        {
            try
            {
                // Passing false as fullyEncode leaves the slash unencoded, so the path stays as
                // the two segments auth and getprofile.
                var response = await BaseApiUrl.AppendPathSegment("auth/getprofile", false)
                    .WithOAuthBearerToken(AuthToken.AccessToken)
                    .GetAsync()
                    .ConfigureAwait(false);
                return response.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                MetricsService.TrackEvent($"ValidateCredentials Exception in " + e.Message);
                return false;
            }
        }

        public async Task<bool> Authenticate(string email, string password, string organisationSystemName)
        {
            // Captured before the try so the finally block can time the call even when it throws
            // or returns early.
            var start = DateTime.UtcNow;
            try
            {
                var response = await BaseApiUrl
                    .AppendPathSegment(_appSetup.GetUrl(AppUrlKey.Signin))
                    .PostJsonAsync(new
                        {
                            email,
                            password,
                            ApiKey = AppKey.ApiKey,
                            SharedSecret = AppKey.ApiSecret,
                            SystemName = organisationSystemName,
                        })
                    .ConfigureAwait(false);

                OAuthToken token = null;
                if (response.IsSuccessStatusCode)
                {
                    var resultString = await response.Content.ReadAsStringAsync();
                    // The token is read from the Token property of the JSON reply. If that
                    // property is missing or the body does not parse to an object, token stays
                    // null and the sign-in counts as failed.
                    var obj = resultString.ToObject<Newtonsoft.Json.Linq.JObject>();
                    if (obj != null && obj.TryGetValue("Token", out Newtonsoft.Json.Linq.JToken t))
                    {
                        token = t.ToObject<OAuthToken>();
                    }
                }

                // The stored token and user name are overwritten on every call. For example, a
                // parsed token with IsActuallyValid false still replaces an earlier good session
                // with empty strings.
                UserPreference.AuthToken = token?.IsActuallyValid == true ? token.ToJsonString() : string.Empty;
                UserPreference.UserName = token?.IsActuallyValid == true ? email : string.Empty;

                // This branch covers both a missing token and a token marked invalid. The logged
                // status code can therefore be a success code when the body held an unusable
                // token.
                if (token is null || !token.IsActuallyValid)
                {
                    MetricsService.TrackEvent($"Signin AuthToken returns null - {response.StatusCode}");
                }
                else
                {
                    MetricsService.TrackEvent("Signin successfully");
                }

                // This uses the same test as the storage step above, so true is returned exactly
                // when a token was stored.
                return token?.IsActuallyValid == true;
            }
            catch (Exception e)
            {
                MetricsService.TrackEvent($"Signin Exception in " + e.Message);
                return false;
            }
            finally
            {
                // A call taking 6200 ms is reported and one taking exactly 5000 ms is not. The
                // check also runs after the catch has already produced false.
                if ((DateTime.UtcNow - start).TotalMilliseconds > 5000)
                {
                    MetricsService.TrackEvent("Signin takes more than 5 secs");
                }
            }
        }

        public async Task<IApiResponse<Account>> ValidateAccount(string email, string password)
        {
            var start = DateTime.UtcNow;
            try
            {
                var response = await BaseApiUrl
                    .AppendPathSegment(_appSetup.GetUrl(AppUrlKey.PreSignin))
                    .PostJsonAsync(new { email, password, ApiKey = AppKey.ApiKey, SharedSecret = AppKey.ApiSecret })
                    .ConfigureAwait(false);

                // The server's status is kept even on failure so callers can tell a rejection from
                // a timeout. Data stays null unless the body is read.
                var result = new ApiResponse<Account> { StatusCode = response.StatusCode };
                if (!response.IsSuccessStatusCode)
                {
                    MetricsService.TrackEvent($"Presignin Failed - {response.StatusCode}");
                    return result;
                }

                var resultString = await response.Content.ReadAsStringAsync();
                result.Data = resultString.ToObject<Account>();
                MetricsService.TrackEvent("Presignin Successfully");
                return result;
            }
            catch (Exception e)
            {
                // Any exception, whatever its cause, is reported to the caller as 408
                // RequestTimeout with null Data.
                var result = new ApiResponse<Account> { StatusCode = HttpStatusCode.RequestTimeout };
                MetricsService.TrackEvent($"Presignin Exception in " + e.Message);
                return result;
            }
            finally
            {
                if ((DateTime.UtcNow - start).TotalMilliseconds > 5000)
                {
                    MetricsService.TrackEvent("Presignin takes more than 5 secs");
                }
            }
        }

        public async Task<bool> RefreshToken(bool forced = false)
        {
            return false;
        }

        public async Task<IApiResponse<bool>> SendVerificationCode(string email)
        {
            var start = DateTime.UtcNow;
            try
            {
                var response = await BaseApiUrl
                    .AppendPathSegment(_appSetup.GetUrl(AppUrlKey.SignUpRequest))
                    .PostJsonAsync(new { email })
                    .ConfigureAwait(false);
                // Data is true only for exactly 200. Another success code such as 204 gives false
                // while StatusCode still holds it.
                return new ApiResponse<bool> { StatusCode = response.StatusCode, Data = response.StatusCode == HttpStatusCode.OK };
            }
            catch (Exception e)
            {
                MetricsService.TrackEvent($"Signup Exception in " + e.Message);
                return new ApiResponse<bool> { StatusCode = HttpStatusCode.RequestTimeout, Data = false };
            }
            finally
            {
                if ((DateTime.UtcNow - start).TotalMilliseconds > 5000)
                {
                    MetricsService.TrackEvent("Signup takes more than 5 secs");
                }
            }
        }

        public async Task<IApiResponse<Account>> GetAccount(string email, string verificationCode)
        {
            try
            {
                var response = await BaseApiUrl
                    .AppendPathSegment(_appSetup.GetUrl(AppUrlKey.QRCode))
                    .PostJsonAsync(new { email, verificationCode })
                    .ConfigureAwait(false);

                // Unlike ValidateAccount, this path sends nothing to MetricsService on either
                // failure or success.
                var result = new ApiResponse<Account> { StatusCode = response.StatusCode };
                if (!response.IsSuccessStatusCode)
                {
                    return result;
                }

                var resultString = await response.Content.ReadAsStringAsync();
                result.Data = resultString.ToObject<Account>();
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions map to RequestTimeout here too, so callers handle network faults and
                // timeouts the same way.
                return new ApiResponse<Account> { StatusCode = HttpStatusCode.RequestTimeout };
            }
        }

        public async Task<bool> RegisterUser(string email, string verificationCode, string newPassword, Guid organisationId, Guid userId)
        {
            try
            {
                // confirmTerms is always sent as true, and success needs a status of exactly 200.
                var response = await BaseApiUrl
                    .AppendPathSegment(_appSetup.GetUrl(AppUrlKey.UrlRegister))
                    .PostJsonAsync(new { email, newPassword, verificationCode, userId, confirmTerms = true })
                    .ConfigureAwait(false);

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public async Task<bool> Login(string email, string password)
        {
            var start = DateTime.UtcNow;
            try
            {
                HttpResponseMessage response = null;
                // Both supported app types post to the same auth/login path and differ only in how
                // the email is sent.
                if (_appSetup.AppType == AppType.Backoffice)
                {
                    response = await BaseApiUrl
                    .AppendPathSegment("auth/login")
                    .PostJsonAsync(new { email, password })
                    .ConfigureAwait(false);
                }
                else if (_appSetup.AppType == AppType.DayLocker)
                {
                    response = await BaseApiUrl
                    .AppendPathSegment("auth/login")
                    .PostJsonAsync(new { email = email.ToUpper(), password })
                    .ConfigureAwait(false);
                }
                else
                {
                    // Any other app type returns before a request is made and leaves the stored
                    // token as it was. The finally block still runs its timing check.
                    return false;
                }

                OAuthToken token = null;
                if (response.IsSuccessStatusCode && response.Content != null)
                {
                    var resultString = await response.Content.ReadAsStringAsync();
                    var account = resultString.ToObject<Account>();
                    if (account != null)
                    {
                        // A token object exists once the body parses as an Account. The top-level
                        // Token field wins over Data.Token, so a non-null but empty top-level
                        // Token yields an empty access token and Data.Token is never consulted.
                        token = new OAuthToken();
                        string accessToken = null;
                        if (account.Token != null)
                        {
                            // Replace removes every occurrence of "Bearer ", not just a leading
                            // one. For example, "Bearer abc" becomes "abc".
                            accessToken = account.Token.Replace("Bearer ", "");
                        }
                        else if (account.Data != null && !string.IsNullOrEmpty(account.Data.Token))
                        {
                            accessToken = account.Data.Token.Replace("Bearer ", "");
                        }

                        token.AccessToken = accessToken;
                        // Here validity means only that an access token string is present. No
                        // expiry or other field is set on the new token.
                        token.IsActuallyValid = !string.IsNullOrEmpty(accessToken) ? true : false;
                    }
                }

                // This follows the same rule as Authenticate: a session is stored only for a valid
                // token, and anything else blanks both stored values.
                UserPreference.AuthToken = token?.IsActuallyValid == true ? token.ToJsonString() : string.Empty;
                UserPreference.UserName = token?.IsActuallyValid == true ? email : string.Empty;

                return token?.IsActuallyValid == true;
            }
            catch (Exception e)
            {
                MetricsService.TrackEvent($"Login Exception in " + e.Message);
                return false;
            }
            finally
            {
                if ((DateTime.UtcNow - start).TotalMilliseconds > 5000)
                {
                    MetricsService.TrackEvent("Login takes more than 5 secs");
                }
            }
        }

        public async Task<bool> Logout()
        {
            var start = DateTime.UtcNow;
            try
            {
                // The logout request carries the current bearer token and an empty JSON object as
                // its body.
                var response = await BaseApiUrl.AppendPathSegment("auth/logout")
                    .WithOAuthBearerToken(AuthToken.AccessToken)
                    .PostJsonAsync(new { })
                    .ConfigureAwait(false);
                return response.IsSuccessStatusCode ? true : false;
            }
            catch (Exception e)
            {
                MetricsService.TrackEvent($"Logout Exception in " + e.Message);
                return false;
            }
            finally
            {
                // These values are cleared in finally, so the device is logged out locally whether
                // the server accepted the call, refused it or threw. DeviceToken is cleared as
                // well, although neither sign-in method sets it.
                UserPreference.AuthToken = string.Empty;
                UserPreference.UserName = string.Empty;
                UserPreference.DeviceToken = string.Empty;

                if ((DateTime.UtcNow - start).TotalMilliseconds > 5000)
                {
                    MetricsService.TrackEvent("Logout takes more than 5 secs");
                }
            }
        }
    }
}
