/*
 * Fetches text content over HTTP, returning an ApiResponse whose StatusCode mirrors the HTTP
 * status. GetContent calls the backend with the bearer token held by the base class; on a first
 * 401 it refreshes the token and retries once. GetUrlContent fetches any URL anonymously. Both
 * turn any thrown exception into a RequestTimeout response with no data, so callers check
 * StatusCode rather than catching.
 */
using System;
using System.Composition;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Services
{
    /// <summary>
    /// MEF export; [Shared] makes the container hand out one instance for every import of
    /// IContentService.
    /// </summary>
    [Export(typeof(IContentService))]
    [Shared]
    public class ContentService : ServiceBase, IContentService
    {
        /// <summary>
        /// Kept for the token refresh in GetContent; the base class also receives it.
        /// </summary>
        private readonly IAuthenticationServiceEx _authService;
        private readonly IAppSetupEx _appSetup;

        [ImportingConstructor]
        public ContentService(IAppSetupEx appSetup, IUserPreferenceEx pref, IAuthenticationServiceEx authService, IMetricsService metricsService) : base(appSetup, pref, authService, metricsService)
        {
            _appSetup = appSetup;
            _authService = authService;
        }
        
        public async Task<IApiResponse<string>> GetContent(ContentType type, bool isRetry = false)
        {
            try
            {
                // The endpoint segment comes from app setup, and the enum's integer value is
                // appended after it; with false, AppendPathSegment leaves the slash unencoded, so
                // the path keeps two segments.
                var endpoint = _appSetup.GetUrl(21);
                var response = await BaseApiUrl
                    .AppendPathSegment($"{endpoint}/{(int) type}",false)
                    .WithOAuthBearerToken(AuthToken.AccessToken)
                    .GetAsync();
                var result = new ApiResponse<string>()
                {
                    StatusCode = response.StatusCode
                };

                if (!response.IsSuccessStatusCode)
                {
                    // Only the first 401 triggers a refresh, and the recursive call passes isRetry
                    // true, so there is no loop. For example, a 401, a successful refresh, then
                    // another 401 means the caller sees 401.
                    if (response.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                    {
                        var ok = await _authService.RefreshToken(true);
                        if (ok)
                        {
                            return await GetContent(type, true);
                        }
                        else return result;
                    }
                    else return result;
                }

                var content = await response.Content.ReadAsStringAsync();
                // The body is itself a JSON string literal, so deserializing to string strips the
                // quotes and escapes.
                result.Data = JsonConvert.DeserializeObject<string>(content);
                return result;
            }
            catch (Exception)
            {
                return new ApiResponse<string>()
                {
                    StatusCode = HttpStatusCode.RequestTimeout
                };
            }
        }
        
        public async Task<IApiResponse<string>> GetUrlContent(string url)
        {
            try
            {
                // Uses the URL as given, with no bearer token, no retry and no JSON decoding, so
                // Data is the raw body.
                var response = await url.GetAsync();
                var result = new ApiResponse<string>()
                {
                    StatusCode = response.StatusCode
                };

                if (!response.IsSuccessStatusCode)
                {
                    return result;
                }

                var content = await response.Content.ReadAsStringAsync();
                result.Data = content;
                return result;
            }
            catch (Exception)
            {
                return new ApiResponse<string>()
                {
                    StatusCode = HttpStatusCode.RequestTimeout
                };
            }
        }
    }
}
