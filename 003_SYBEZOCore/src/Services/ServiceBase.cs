/*
 * Base class for the API services. It holds the API base URL, user preferences and the metrics
 * sink, and it builds bearer-authenticated Flurl requests. A subclass passes one of the
 * Process*ServiceMethod delegates plus a relative path and parameter object to
 * ProcessServiceMethod. That method calls the delegate and maps the status into an ApiResponse. It
 * refreshes the token and retries once on a first 401, alerts the user on 500 or 503, and
 * deserializes JSON on success. It also records failures and slow calls through the metrics
 * service. The access token is re-read from preferences each time a request is built.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using Akavache;
using SYBEZO.Core.Helpers;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Xamarin.Essentials;
using Newtonsoft.Json;

namespace SYBEZO.Core.Services
{
    public class ServiceBase
    {
        /// <summary>
        /// Used by ProcessServiceMethod to refresh the token after a 401.
        /// </summary>
        private IAuthenticationServiceEx _authService;
        private static bool _flurlConfigured = false;
        /// <summary>
        /// The root URL that every Process*ServiceMethod appends its relative path to; both
        /// constructors set it from IAppSetupEx.ApiBaseUrl.
        /// </summary>
        public string BaseApiUrl { get; private set; } = "";
        public IUserPreferenceEx UserPreference { get; private set; }
        public IMetricsService MetricsService { get; private set; }
        public ApplicationKey AppKey { get; set; }
        /// <summary>
        /// Converted from the stored preference on each access, so each request's Authorization
        /// header uses the token stored at that moment.
        /// </summary>
        public OAuthToken AuthToken => UserPreference.AuthToken.ToOAuthToken();

        /// <summary>
        /// This overload takes no authentication service and copies the application key from setup.
        /// </summary>
        public ServiceBase(IAppSetupEx appSetup, IUserPreferenceEx pref, IMetricsService metricsService)
        {
            BaseApiUrl = appSetup.ApiBaseUrl;
            UserPreference = pref;
            MetricsService = metricsService;
            AppKey = appSetup.AppKey;
        }

        public ServiceBase(IAppSetupEx appSetup, IUserPreferenceEx pref, IAuthenticationServiceEx authService, IMetricsService metricsService)

        {
            _authService = authService;
            BaseApiUrl = appSetup.ApiBaseUrl;
            UserPreference = pref;
            MetricsService = metricsService;
        }

        protected bool HasInternetConnection()
        {
            // True only when Xamarin.Essentials reports full Internet access; constrained,
            // local-only or unknown access all count as no connection.
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
        protected async Task<IApiResponse<T>> ProcessServiceMethod<T>(Func<string, object, Task<HttpResponseMessage>> serviceMethod,
               string url,
               object parameters = null,
               bool isRetry = false)
        {
            var result = new ApiResponse<T>();
            // An empty url returns a default ApiResponse without making any request or tracking a
            // metric.
            if (string.IsNullOrEmpty(url))
            {
                return result;
            }
            // Read by the finally block, which tracks any call taking over 5000 ms, whether it
            // succeeded or failed.
            var start = DateTime.UtcNow;
            try
            {
                HttpResponseMessage resp = await serviceMethod(url, parameters);
                result.StatusCode = resp.StatusCode;
                if (resp.IsSuccessStatusCode)
                {
                    result.Success = true;
                }
                else
                {
                    // 500 and 503 also alert the user with a dialog in addition to tracking the
                    // event, and fail the call without reading the body.
                    if (resp.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        MetricsService.TrackEvent($"InternalServerError:: Service is not available. {DateTime.Now}");
                        await DialogHelper.Alert("Service is not available currently.  Please contact support.", "Error", "Close", 10);
                        return result;
                    }
                    else if (resp.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        MetricsService.TrackEvent($"ServiceUnavailable:: Service is not available currently:{ DateTime.Now}");
                        await DialogHelper.Alert("Service is not available temporarily. Please try again later.", "Error", "Close", 10);
                        return result;
                    }
                    else
                    {
                        result.Success = false;
                        if (resp.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                        {
                            // Only the first 401 is refreshed. The retry passes isRetry true, so a
                            // second 401 reaches the tracked Failed branch and returns.
                            if (await _authService.RefreshToken(true))
                            {
                                DebugHelper.WriteLine($"Retry to call {url}");
                                return await ProcessServiceMethod<T>(serviceMethod, url, parameters, true);
                            }
                            else
                            {
                                MetricsService.TrackEvent($"{url} Refresh Token Failed - {resp.StatusCode}");
                                return result;
                            }
                        }
                        else
                        {
                            MetricsService.TrackEvent($"{url} Failed - {resp.StatusCode}");
                            return result;
                        }
                    }
                }

                // return response data
                string data = await resp.Content.ReadAsStringAsync();
                // An empty or whitespace body leaves Data at default(T), for example null for a
                // list, while Success stays true from the status check.
                if (string.IsNullOrWhiteSpace(data))
                {
                    result.Data = default(T);
                }
                else
                {
                    try
                    {
                        result.Data = JsonConvert.DeserializeObject<T>(data);
                        result.Success = true;
                    }
                    catch (Exception)
                    {
                        // A body that does not parse as T turns a 2xx reply into Success false,
                        // while StatusCode still holds the 2xx code.
                        result.Data = default(T);
                        result.Success = false;
                    }
                }
                return result;
            }
            // catch timeout
            catch (Exception ex)
            {
                DebugHelper.WriteLine(ex.Message);
                // Any exception lands here, and it overwrites whatever StatusCode a received
                // response had already set.
                result.StatusCode = HttpStatusCode.RequestTimeout;
                result.Success = false;
                MetricsService.TrackEvent(url + " Exception in " + ex.Message);
                return result; // new empty data result
            }
            finally
            {
                // The outer call's duration includes any retry, so a slow retried call can be
                // tracked by both the inner and the outer invocation.
                if ((DateTime.UtcNow - start).TotalMilliseconds > 5000)
                {
                    MetricsService.TrackEvent(url + " takes more than 5 secs");
                }
            }
        }

        /// <summary>
        /// The anonymous object's properties become query-string keys, and the body is fully
        /// buffered before the task completes.
        /// </summary>
        protected async Task<HttpResponseMessage> ProcessGetServiceMethod(string url, object parameters)
        {
            return await BaseApiUrl.AppendPathSegment(url)
              .WithOAuthBearerToken(AuthToken.AccessToken)
              .SetQueryParams(parameters)
              .GetAsync(completionOption: HttpCompletionOption.ResponseContentRead);
        }
        /// <summary>
        /// Parameters are serialized into the JSON body instead of the query string.
        /// </summary>
        protected async Task<HttpResponseMessage> ProcessPostServiceMethod(string url, object parameters)
        {
            return await BaseApiUrl.AppendPathSegment(url)
                 .WithOAuthBearerToken(AuthToken.AccessToken).PostJsonAsync(parameters, completionOption: HttpCompletionOption.ResponseContentRead);
        }
        /// <summary>
        /// The PUT sends its parameters as query-string values and an empty JSON object as the
        /// body.
        /// </summary>
        protected async Task<HttpResponseMessage> ProcessPutServiceMethod(string url, object parameters)
        {
            return await BaseApiUrl.AppendPathSegment(url)
                 .WithOAuthBearerToken(AuthToken.AccessToken).SetQueryParams(parameters).PutJsonAsync(new { }, completionOption: HttpCompletionOption.ResponseContentRead);
        }
        /// <summary>
        /// Data is true only for exactly 200 OK, so a 204 reply gives Data false even when the
        /// copied Success is true.
        /// </summary>
        protected IApiResponse<bool> ConvertApiResponse(IApiResponse<string> response)
        {
            return new ApiResponse<bool>()
            {
                StatusCode = response.StatusCode,
                Data = response.StatusCode == System.Net.HttpStatusCode.OK,
                Success = response.Success
            };
        }
    }
}
