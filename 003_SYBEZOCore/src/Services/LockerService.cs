/*
 * Sends locker commands and reservation queries to the backend. RemoteOpen posts a package-bound
 * open request to an endpoint from app setup; on a first 401 it refreshes the token and retries
 * once. RemoteOpenReservationLocker posts a kiosk-bound request to a fixed path and does no
 * refresh. GetReservationLockers hands an empty body to the base class's GET helper. The two open
 * methods set Data true only for an exact 200, and they turn any exception into RequestTimeout
 * with Data false.
 */
using System;
using System.Collections.Generic;
using System.Composition;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Services
{
    [Export(typeof(ILockerService))]
    [Shared]
    public class LockerService : ServiceBase,  ILockerService
    {
        private readonly IAppSetupEx _appSetup;
        /// <summary>
        /// Used only by RemoteOpen, for its refresh-and-retry path.
        /// </summary>
        private readonly IAuthenticationServiceEx _authService;
        
        [ImportingConstructor]
        public LockerService(IAppSetupEx appSetup, IUserPreferenceEx pref, IAuthenticationServiceEx authService, IMetricsService metricsService) : base(appSetup, pref, authService, metricsService)
        {
            _authService = authService;
            _appSetup = appSetup;
        }
        
        public async Task<IApiResponse<bool>> RemoteOpen(string lockerNumber, Guid packageId, string ibeaconMajor, string ibeaconMinor, bool isRetry = false)
        {
            try
            {
                // The anonymous object's property names become the JSON field names the endpoint
                // receives, so renaming them changes the request.
                var response = await BaseApiUrl
                    .AppendPathSegment(_appSetup.GetUrl(35),false)
                    .WithOAuthBearerToken(AuthToken.AccessToken)
                    .PostJsonAsync(new 
                    {
                        LockerNumber = lockerNumber,
                        PackageId = packageId,
                        MajorNumb = ibeaconMajor,
                        MinorNumb = ibeaconMinor
                    });
                
                // Data requires exactly 200, so a 204 No Content is a success status yet yields
                // Data false.
                var result = new ApiResponse<bool>()
                {
                    StatusCode = response.StatusCode,
                    Data = response.StatusCode == HttpStatusCode.OK,
                };

                if (!response.IsSuccessStatusCode)
                {
                    // isRetry bounds this to one refresh and one repeat call with the same
                    // arguments.
                    if (response.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                    {
                        var ok = await _authService.RefreshToken(true);
                        if (ok)
                        {
                            return await RemoteOpen(lockerNumber, packageId, ibeaconMajor, ibeaconMinor,true);
                        }
                        else return result;
                    }
                    else return result;
                }

                return result;
                
            }
            catch (Exception)
            {
                return new ApiResponse<bool>()
                {
                    StatusCode = HttpStatusCode.RequestTimeout,
                    Data = false
                };
            }
        }

        public async Task<IApiResponse<IList<Reservation>>> GetReservationLockers(int page = 1, int pageSize = 25, bool isRetry = false)
        {
            // Delegates to the base-class helper with ProcessGetServiceMethod, and the empty
            // anonymous object is the request body it is given.
            string url = _appSetup.GetUrl(24);
            var requestBody = new
            {
            };

            return await ProcessServiceMethod<IList<Reservation>>(ProcessGetServiceMethod,url, requestBody);
        }

        /// <summary>
        /// Opens a reserved locker through the backend/kiosk remote-open endpoint.
        /// </summary>
        public async Task<IApiResponse<bool>> RemoteOpenReservationLocker(string kioskId,
            string lockerNumber,
            string ibeaconMajor,
            string ibeaconMinor, 
            bool isRetry = false)
        {
            try
            {
                // The path is the literal "locker/open" rather than a value from app setup.
                var response = await BaseApiUrl
                    .AppendPathSegment("locker/open",false)
                    .WithOAuthBearerToken(AuthToken.AccessToken)
                    .PostJsonAsync(new 
                    {
                        kioskId = kioskId,
                        beaconNumber = $"{ibeaconMajor}-{ibeaconMinor}",
                        lockerNumber = lockerNumber
                    });
                
                var result = new ApiResponse<bool>()
                {
                    StatusCode = response.StatusCode,
                    Data = response.StatusCode == HttpStatusCode.OK,
                };

                if (!response.IsSuccessStatusCode)
                {
                    // Both branches return the response as received, so a 401 here leads to no
                    // token refresh or retry.
                    if (response.StatusCode == HttpStatusCode.Unauthorized && !isRetry)
                    {
                        return result;
                    }
                    else return result;
                }
                return result;
            }
            catch (Exception)
            {
                return new ApiResponse<bool>()
                {
                    StatusCode = HttpStatusCode.RequestTimeout,
                    Data = false
                };
            }
        }
    }
}
