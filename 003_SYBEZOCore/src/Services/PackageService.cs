/*
 * Wraps the package-related REST endpoints. Each method looks up its relative path from the app
 * setup, and most pass it with an anonymous parameter object to the base class's
 * ProcessServiceMethod. That call issues a bearer-authenticated GET with those values as
 * query-string parameters and deserializes the JSON reply into an IApiResponse.
 * GetPackageTransactions puts its id into the path instead of the query. GetPackage builds and
 * handles its own request but follows the same pattern: a first Unauthorized reply triggers one
 * token refresh and a single retry marked with isRetry, and any exception becomes a RequestTimeout
 * status with no data.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reactive.Subjects;
using System.Reactive.Linq;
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
    /// <summary>
    /// Registered with System.Composition as one shared IPackageService instance, so every importer
    /// gets the same object and fields.
    /// </summary>
    [Export(typeof(IPackageService))]
    [Shared]
    public class PackageService : ServiceBase, IPackageService
    {
        /// <summary>
        /// Kept here as well as in the base class, whose copy is private, so GetPackage can refresh
        /// the token on its own retry path.
        /// </summary>
        private IAuthenticationServiceEx _authService;
        private IAppSetupEx _appSetup;
        [ImportingConstructor]
        public PackageService(IAppSetupEx appSetup, IUserPreferenceEx pref, IAuthenticationServiceEx authService, IMetricsService metricsService)
            : base(appSetup, pref, authService, metricsService)
        {
            _authService = authService;
            _appSetup = appSetup;
        }

        public async Task<IApiResponse<ParcelDetailData>> GetPackageDetail(string transactionId, bool isRetry = false)
        {
            var url = _appSetup.GetUrl(AppSetup.ServiceMethods.GetPackageDetail);
            {
                // The property name becomes the query key, so an id of T1 produces
                // transactionId=T1 on the request URL.
                var parameters = new
                {
                    transactionId,
                };
                var i = await ProcessServiceMethod<ParcelDetailData>(ProcessGetServiceMethod, url, parameters);
                return i;
            }
        }
        public async Task<IApiResponse<IList<Package>>> GetPackages(int page = 1, int pageSize = 25, bool isRetry = false)
        {
            var url = _appSetup.GetUrl(AppSetup.ServiceMethods.GetPackages);
            {
                // The object has no properties, so no query values are sent and the request goes
                // to the bare GetPackages path.
                var parameters = new
                {
                };
                var i = await ProcessServiceMethod<IList<Package>>(ProcessGetServiceMethod, url, parameters);
                return i;
            }
        }
        public async Task<IApiResponse<IList<Package>>> GetArchivedPackages(string trackingNumber,
        string courier,
        DateTime? fromDateUtc,
        DateTime? toDateUtc,
        bool isCollected,
        bool isRecovered,
        bool isFlagged,
        string sortColumn,
        int sortDirection,
        int page = 1,
        int pageSize = 25,
        bool isRetry = false)
        {
            var url = _appSetup.GetUrl(AppSetup.ServiceMethods.GetArchivedPackages);
            {
                // Each property becomes a query key of the same name; for example, page 2 with the
                // default size adds page=2&pageSize=25.
                var parameters = new
                {
                    trackingNumber,
                    courier,
                    fromDateUtc,
                    toDateUtc,
                    isCollected,
                    isRecovered,
                    isFlagged,
                    sortColumn,
                    sortDirection,
                    page,
                    pageSize
                };
                var i = await ProcessServiceMethod<IList<Package>>(ProcessGetServiceMethod, url, parameters);
                return i;
            }
        }
        public async Task<IApiResponse<IList<PackageTransactionItem>>> GetPackageTransactions(string packageId, bool isRetry = false)
        {
            var url = _appSetup.GetUrl(AppSetup.ServiceMethods.GetPackageTransactions);
            {
                // The id becomes a trailing path segment, and parameters is left at its null
                // default in the call below, so nothing is passed for the query.
                url += "/" + packageId;
                var i = await ProcessServiceMethod<IList<PackageTransactionItem>>(ProcessGetServiceMethod, url);
                return i;
            }
        }
        public async Task<IApiResponse<Package>> GetPackage(string packageId, bool isRetry = false)
        {

            try
            {
                var url = _appSetup.GetUrl(AppSetup.ServiceMethods.GetPackage);
                // The relative path and id are joined with '/' before being appended to
                // BaseApiUrl, and ResponseContentRead makes GetAsync finish only once the whole
                // body is buffered.
                HttpResponseMessage resp = await BaseApiUrl.AppendPathSegment(url + "/" + packageId)
                    .WithOAuthBearerToken(AuthToken.AccessToken)
                    .GetAsync(completionOption: HttpCompletionOption.ResponseContentRead);

                // StatusCode is filled before any check, so even a failed reply carries the
                // server's status while Data stays unset.
                var data = new SYBEZO.Core.Models.ApiResponse<Package>()
                {
                    StatusCode = resp.StatusCode
                };
                if (!resp.IsSuccessStatusCode)
                {
                    // Only the first 401 attempts a refresh; the recursive call passes isRetry
                    // true, so a second 401 returns its status without refreshing again.
                    if (resp.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                    {
                        if (await _authService.RefreshToken(true))
                        {
                            return await GetPackage(packageId, true);
                        }
                        else
                        {
                            return data;
                        }
                    }
                    else
                    {
                        return data;
                    }
                }

                string response = await resp.Content.ReadAsStringAsync();

                // The body is parsed only after a success status; every failure path above returns
                // before this point.
                data.Data = response.ToObject<Package>();

                return data;
            }

            catch (Exception)
            {
                // Any exception, from the request, the refresh or the parsing, is reported the
                // same way as RequestTimeout, so callers cannot tell these causes apart by status.
                return new SYBEZO.Core.Models.ApiResponse<Package>()
                {
                    StatusCode = HttpStatusCode.RequestTimeout
                };
            }
        }
    }
}
