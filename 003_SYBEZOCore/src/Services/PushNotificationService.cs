/*
 * Registers and unregisters this device for push notifications by POSTing JSON to the configured
 * endpoints with the current bearer token. It reports the outcome through a callback rather than a
 * return value. Register sends the stored PushRegistrationId together with the platform and device
 * token. On a first 401 it refreshes the token and calls itself once with isRetry set. The
 * callback's bool is true only for a 200 OK status, so other 2xx codes report false. Every
 * exception, including one thrown by the callback, is swallowed, so the returned task completes
 * normally and the caller learns the outcome only if the callback ran.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Composition;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;
using System.Net;
using AppSetup = SYBEZO.Core.Helpers.AppSetup;

namespace SYBEZO.Core.Services
{
    [Export(typeof(IPushNotificationService))]
    [Shared]
    public class PushNotificationService : ServiceBase, IPushNotificationService
    {
        private IAuthenticationServiceEx _authService;
        private IAppSetupEx _appSetup;
        [Import]
        public IUserService UserService { get; set; }

        [ImportingConstructor]
        public PushNotificationService(IAppSetupEx appSetup, IUserPreferenceEx pref, IAuthenticationServiceEx authService, IMetricsService metricsService)
            : base(appSetup, pref, authService, metricsService)
        {
            _appSetup = appSetup;
            _authService = authService;
        }

        public async Task Register(string deviceToken, string platform, Action<bool, string> callback, bool isRetry = false)
        {

            try
            {


                // The endpoint is appended to BaseApiUrl here because this method builds its
                // request directly instead of going through ProcessServiceMethod.
                var url = BaseApiUrl.AppendPathSegment(_appSetup.GetUrl(AppSetup.ServiceMethods.RegisterDevice));
                {
                    // Serialized as the JSON body; the registration id comes from the stored user
                    // preferences, not from an argument.
                    var dictionary = new
                    {
                        pushRegistrationId = UserPreference.PushRegistrationId,
                        platform,
                        deviceToken
                    };
                    var resp = await url.WithOAuthBearerToken(AuthToken.AccessToken)
                      .PostJsonAsync(dictionary);

                    if (callback != null)
                    {
                        // Defaults to an empty string, so the callback gets a non-null message
                        // when the body is empty or cannot be read.
                        var data = string.Empty;
                        try
                        {
                            string response = await resp.Content.ReadAsStringAsync();
                            if (!string.IsNullOrEmpty(response))
                            {
                                // The body is expected to be a JSON string value such as "ok". A
                                // JSON object or array throws, and the empty catch leaves data as
                                // the empty string.
                                data = JsonConvert.DeserializeObject<string>(response);
                            }

                        }
                        catch (Exception)
                        {

                        }
                        if (!resp.IsSuccessStatusCode)
                        {
                            // After a first 401 and a successful refresh, this call does not
                            // invoke the callback itself; the recursive call invokes it from its
                            // own response.
                            if (resp.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                            {
                                if (await _authService.RefreshToken(true))
                                {
                                    await Register(deviceToken, platform, callback, true);
                                }
                                else
                                {
                                    // The refresh failed, so the caller receives false together
                                    // with whatever message the 401 body carried.
                                    callback.Invoke(resp.StatusCode == HttpStatusCode.OK, data);
                                }
                            }
                            else
                            {
                                callback.Invoke(resp.StatusCode == HttpStatusCode.OK, data);
                            }
                        }
                        else
                        {
                            callback.Invoke(resp.StatusCode == HttpStatusCode.OK, data);
                        }
                    }


                }
            }
            catch (Exception)
            {
            }
        }

        public async Task UnRegister(string deviceToken, string pushRegistrationId, Action<bool> callback, bool isRetry = false)
        {

            try
            {
                var url = BaseApiUrl.AppendPathSegment(_appSetup.GetUrl(AppSetup.ServiceMethods.UnRegisterDevice));
                {
                    // Unlike Register, the registration id is taken from the argument rather than
                    // from UserPreference.
                    var dictionary = new
                    {
                        pushRegistrationId,
                        deviceToken
                    };
                    var resp = await url.WithOAuthBearerToken(AuthToken.AccessToken)
                      .PostJsonAsync(dictionary);

                    if (callback != null)
                    {

                        // Every branch, including a first 401, passes the same value: whether the
                        // status was exactly 200 OK. This method does not refresh the token.
                        if (!resp.IsSuccessStatusCode)
                        {
                            if (resp.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                            {
                                callback.Invoke(resp.StatusCode == HttpStatusCode.OK);
                            }
                            else
                            {
                                callback.Invoke(resp.StatusCode == HttpStatusCode.OK);
                            }
                        }
                        else
                        {
                            callback.Invoke(resp.StatusCode == HttpStatusCode.OK);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
