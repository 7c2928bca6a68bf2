using System;
using System.Composition;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Services
{
    /// <summary>
    /// Exported once as the shared IUserService, so every importer gets the same instance.
    /// </summary>
    [Export(typeof(IUserService))]
    [Shared]
    public class UserService : ServiceBase, IUserService
    {
        readonly IAuthenticationServiceEx _authService;
        readonly IAppSetupEx _appSetup;

        #region --- Life time events ---

        /// <summary>
        /// Used by the composition container; the base class keeps the same setup and
        /// authentication objects that this class also stores.
        /// </summary>
        [ImportingConstructor]
        public UserService(IAppSetupEx appSetup, IUserPreferenceEx pref, IAuthenticationServiceEx authService, IMetricsService metricsService)
            : base(appSetup, pref, authService, metricsService)
        {
            _appSetup = appSetup;
            _authService = authService;
        }

        #endregion

        #region --- Public methods ---

        /// <summary>
        /// Get user profile
        /// </summary>
        /// <returns>Task<IApiResponse<User>></returns>
        public async Task<IApiResponse<User>> GetProfile(bool isRetry = false)
        {
            // Taken before the request so the finally block can time the whole call, including
            // failures.
            var start = DateTime.UtcNow;
            try
            {
                // The profile call goes straight through Flurl with the current bearer token
                // instead of the shared ProcessServiceMethod path.
                var resp = await BaseApiUrl.AppendPathSegment("auth/getprofile", false).WithOAuthBearerToken(AuthToken.AccessToken).GetAsync();

                var responseResult = new ApiResponse<User>
                {
                    StatusCode = resp.StatusCode
                };

                // Failed responses return only the status code, with Data left at its default.
                if (!resp.IsSuccessStatusCode)
                {
                    // A first 401 is returned without a metrics event, so the caller can refresh
                    // the token and call again with isRetry set.
                    if (resp.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                    {
                        return responseResult;
                    }
                    else
                    {
                        MetricsService.TrackEvent($"GetProfile Failed {resp.StatusCode}");

                        return responseResult;
                    }

                }

                var content = await resp.Content.ReadAsStringAsync();

                // The body is wrapped in its own ApiResponse, and only its Data is copied; the
                // Success and Error fields from the body are not kept.
                var result = content.ToObject<ApiResponse<User>>();

                responseResult.Data = result.Data;

                return responseResult;
            }
            catch (Exception e)
            {
                // Any exception, including a network or parse failure, is reported as
                // RequestTimeout so callers see a single failure code.
                var responseResult = new ApiResponse<User>();
                responseResult.StatusCode = HttpStatusCode.RequestTimeout;
                MetricsService.TrackEvent("GetProfile Exception in " + e.Message);
                return responseResult;
            }
            finally
            {
                // Runs on success, failure and exception alike; a 6-second call logs once and a
                // 4-second call logs nothing.
                if ((DateTime.UtcNow - start).TotalMilliseconds > 5000)
                {
                    MetricsService.TrackEvent("GetProfile takes more than 5 secs");
                }

            }

        }
        
        /// <summary>
		/// Update user profile notification preference asynchronous
		/// </summary>
		/// <param name="bPushNotificationEnabled">flag to know if push notification is enabled or not</param>
		/// <param name="isRetry">flag to know if its retry</param>
		/// <returns>Task<IApiResponse<bool>></returns>
		public async Task<IApiResponse<bool>> UpdateProfileNotificationState(bool bPushNotificationEnabled, bool isRetry = false)
        {
            string url = _appSetup.GetUrl(25); /* update push notification state request */

            // The flag goes into the path as "True" or "False", so a base URL ending in /state
            // becomes /state/True.
            url = url + $"/{bPushNotificationEnabled}";

            // The PUT has no body; the only input is the path.
            IApiResponse<string> responseResult = await ProcessServiceMethod<string>(ProcessPutServiceMethod, url, null);

            return ConvertApiResponse(responseResult);
        }

        /// <summary>
		/// Update user profile notification preference asynchronous
		/// </summary>
		/// <param name="bEmailNotificationEnabled">flag to know if email notification is enabled or not</param>
		/// <param name="isRetry">flag to know if its retry</param>
		/// <returns>Task<IApiResponse<bool>></returns>
		public async Task<IApiResponse<bool>> UpdateEmailNotificationState(bool bEmailNotificationEnabled, bool isRetry = false)
        {
            string url = _appSetup.GetUrl(26); /* update email notification state request */

            url = url + $"/{bEmailNotificationEnabled}";

            IApiResponse<string> responseResult = await ProcessServiceMethod<string>(ProcessPutServiceMethod, url, null);

            return ConvertApiResponse(responseResult);
        }

        /// <summary>
		/// Update user profile notification preference asynchronous
		/// </summary>
		/// <param name="bSmsNotificationEnabled">flag to know if sms notification is enabled or not</param>
		/// <param name="isRetry">flag to know if its retry</param>
		/// <returns>Task<IApiResponse<bool>></returns>
		public async Task<IApiResponse<bool>> UpdateSmsNotificationState(bool bSmsNotificationEnabled, bool isRetry = false)
        {
            string url = _appSetup.GetUrl(27); /* update sms notification state request */

            url = url + $"/{bSmsNotificationEnabled}";

            IApiResponse<string> responseResult = await ProcessServiceMethod<string>(ProcessPutServiceMethod, url, null);

            return ConvertApiResponse(responseResult);
        }

        /// <summary>
		/// Update user profile
		/// </summary>
		/// <param name="profile">user profile</param>
		/// <param name="isRetry">flag to know if its retry</param>
		/// <returns>Task<IApiResponse<bool>></returns>
		public async Task<IApiResponse<bool>> UpdateProfile(Profile profile, bool isRetry = false)
        {
            string url = _appSetup.GetUrl(28); /* update profile request */

            // For ResidentId 42 and OutOfTown true, this gives "{base}/42/outoftown/True".
            url = url + $"/{profile.ResidentId}/outoftown/{profile.OutOfTown}";

            IApiResponse<string> responseResult = await ProcessServiceMethod<string>(ProcessPutServiceMethod, url, null);

            return ConvertApiResponse(responseResult);
        }

        /// <summary>
        /// Update user password
        /// </summary>
        /// <param name="currentPassword">current password</param>
        /// <param name="newPassword">new password</param>
        /// <param name="isRetry">flag to know if its retry</param>
        /// <returns>Task<IApiResponse<bool>></returns>
        public async Task<IApiResponse<bool>> UpdatePassword(string currentPassword, string newPassword, bool isRetry = false)
        {
            string url = _appSetup.GetUrl(17); /* update password request */

            // The retype field is filled from newPassword, so any check that the two entries match
            // must happen before this call.
            var data = new
            {
                currentPassword = currentPassword,
                newPassword = newPassword,
                retypeNewPassword = newPassword
            };

            IApiResponse<string> responseResult = await ProcessServiceMethod<string>(ProcessPostServiceMethod, url, data);
            
            return ConvertApiResponse(responseResult);
        }

        /// <summary>
        /// Reset user password
        /// </summary>
        /// <param name="email">the user email</param>
        /// <param name="password">the new password</param>
        /// <param name="verificationCode">verification code</param>
        /// <param name="organisationId">organisation id</param>
        /// <param name="userId">user ID</param>
        /// <returns>Task<bool></returns>
        public async Task<bool> ResetPassword(string email, string verificationCode, string password, Guid organisationId, Guid userId)
        {
            string url = _appSetup.GetUrl(18); /* reset password request url */

            var data = new
            {
                email = email,
                newPassword = password,
                verificationCode = verificationCode,
                organizationId = organisationId
            };

            IApiResponse<string> responseResult = await ProcessServiceMethod<string>(ProcessPostServiceMethod, url, data);
            
            // Only an exact 200 counts as success; other 2xx codes return false.
            return (responseResult.StatusCode == HttpStatusCode.OK);
        }

        /// <summary>
        /// Get code to reset password
        /// </summary>
        /// <param name="email">the user email</param>
        /// <returns>Task<bool></returns>
        public async Task<bool> SendVerificationCode(string email)
        {
            string url = _appSetup.GetUrl(19); /* send verification code request */

            var data = new
            {
                email = email
            };

            IApiResponse<string> responseResult = await ProcessServiceMethod<string>(ProcessPostServiceMethod, url, data);
            
            // Only an exact 200 counts as success; other 2xx codes return false.
            return (responseResult.StatusCode == HttpStatusCode.OK);
        }

        /// <summary>
        /// Get user account details for SELTETIA users
        /// </summary>
        /// <param name="email">User email</param>
        /// <param name="verificationCode">verification code for identification</param>
        /// <returns></returns>
        public async Task<IApiResponse<Account>> GetAccount(string email, string verificationCode)
        {
            try
            {
                // This call sends no bearer token, since the verification code identifies the
                // user.
                var resp = await BaseApiUrl.AppendPathSegment(_appSetup.GetUrl(20), false).PostJsonAsync(new { email = email, verificationCode = verificationCode });
                var responseResult = new ApiResponse<Account>
                {
                    StatusCode = resp.StatusCode
                };

                if (!resp.IsSuccessStatusCode)
                {
                    return responseResult;
                }

                var content = await resp.Content.ReadAsStringAsync();

                // The body is read as a bare Account, not wrapped in an ApiResponse as in
                // GetProfile.
                responseResult.Data = content.ToObject<Account>();

                return responseResult;
            }
            catch (Exception)
            {
                // Exceptions are reported as RequestTimeout with no Data, matching GetProfile.
                var responseResult = new ApiResponse<Account>();
                responseResult.StatusCode = HttpStatusCode.RequestTimeout;

                return (responseResult);
            }
        }

        #endregion
    }
}
