using System;
using System.Composition;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using Flurl.Http;
using Flurl.Http.Configuration;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Serialization;

namespace SYBEZO.Core.Services
{
    /// <summary>
    /// Exported through System.Composition as a shared instance. The [Import] properties are set
    /// after construction, so they are still null inside the constructor.
    /// </summary>
    [Export(typeof(IApiService)), Shared]
    public class ApiService : IApiService
    {
        #region Dependencies

        [Import]
        public IUserPreferenceEx UserPreference { get; set; }

        [Import]
        public IAuthenticationServiceEx AuthenticationService { get; set; }

        #endregion

        /// <summary>
        /// Converted afresh from the stored preference on every read, so it reflects whatever token
        /// the preference currently holds.
        /// </summary>
        public Models.OAuthToken AuthToken => UserPreference.AuthToken.ToOAuthToken();

        public ApiService()
        {
            
        }

        public void FlurlHttpConfig()
        {
            FlurlHttp.Configure(c =>
            {
                c.Timeout = TimeSpan.FromSeconds(30);
                // With every status allowed, non-2xx responses reach callers as ordinary responses
                // instead of throwing. OnError is then left for failures such as timeouts or
                // connection errors.
                c.AllowedHttpStatusRange = "*";

                c.JsonSerializer = new NewtonsoftJsonSerializer(new JsonSerializerSettings()
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver()
                });

                c.OnError = call =>
                {
                    // Marking the call handled stops Flurl from rethrowing; the caller gets
                    // call.Response instead.
                    call.ExceptionHandled = true;

                    // Logout failures stay handled but get no replacement response.
                    if (call.Request.ToString().Contains("auth/logout"))
                    {
                        return;
                    }

                    // 401 and 403 keep their status so callers can detect auth problems. Every
                    // other failure, including one with no status, is reported as 500.
                    if (call.HttpStatus == HttpStatusCode.Unauthorized || call.HttpStatus == HttpStatusCode.Forbidden)
                        call.Response = new HttpResponseMessage {StatusCode = (HttpStatusCode) call.HttpStatus};
                    else
                        call.Response = new HttpResponseMessage { StatusCode = HttpStatusCode.InternalServerError };
                };

                c.BeforeCall = call =>
                {
                    // When AuthenticationService has not been injected, the request goes out with
                    // its header unchanged.
                    if (AuthenticationService != null)
                    {
                        // only check when this request required a header
                        if (call.Request.Headers.Authorization != null)
                        {
                            if (call.Request.ToString().Contains("auth/logout"))
                            {
                                return;
                            }

                            // BeforeCall is a synchronous action, so the async check runs on the
                            // thread pool and is waited on.
                            var result = Task.Run(async () => { return await CheckAndRefreshOAuthToken(); }).Result;
                            if (result == false)
                            {
                                // failed to refresh, a serious problem
                                call.Response = new HttpResponseMessage { StatusCode = HttpStatusCode.Unauthorized };
                                return;
                            }

                            // Re-read after a possible refresh so the header carries the newest
                            // access token.
                            var authToken = UserPreference.AuthToken.ToOAuthToken();

                            // update the Authorization header for new token
                            call.Request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authToken.AccessToken);
                        }
                    }

                };
            });
        }

        /// <summary>
        /// Returns true without any network call unless the token expires within five minutes.
        /// Otherwise it returns the refresh result.
        /// </summary>
        protected virtual async Task<bool> CheckAndRefreshOAuthToken()
        {
            var result = true;
            // check if the current access token is expiring in 5 minute. Then try to refresh the token

            var span = AuthToken.Expires.ToUniversalTime().Subtract(DateTime.UtcNow);
           
            // Example: expiry at 12:04 UTC and now 12:00 gives 4 minutes, so a refresh runs. An
            // already expired token gives a negative span and also refreshes.
            if (span.TotalMinutes <= 5)
            {
                result = await AuthenticationService.RefreshToken();
            }
            
            // return the result after trying to refresh
            return result;
        }
    }
}
