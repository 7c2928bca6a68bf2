using System;
using System.Composition;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SYBEZO.Core.Interfaces;
using Xamarin.Essentials;

namespace SYBEZO.Core.Helpers
{
    [Export(typeof(INetworkHelpers)), Shared]
    public class NetworkHelpers : INetworkHelpers
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly IAppResourceManager _appResourceManager;

        [ImportingConstructor]
        public NetworkHelpers(IAppResourceManager appResourceManager)
        {
            _appResourceManager = appResourceManager;
        }

        public async Task<bool> HasInternetConnection(bool notify = true)
        {
            bool connected = Connectivity.NetworkAccess == NetworkAccess.Internet;
            if (!connected && notify)
                ShowNoInternet();
            return connected;
        }

        /// <summary>
        /// Also asks url for its headers; any answer counts, also the network's own that the site
        /// can't be reached, while no answer within 5 seconds counts as no connection.
        /// </summary>
        public async Task<bool> HasInternetConnectionWithUrl(string url, bool notify = true)
        {
            if (!await HasInternetConnection(notify))
                return false;

            try
            {
                using (await Client.SendAsync(new HttpRequestMessage(HttpMethod.Head, url)))
                    return true;
            }
            catch (HttpRequestException)
            {
                return true;
            }
            catch (Exception)
            {
                if (notify)
                    ShowNoInternet();
                return false;
            }
        }

        private void ShowNoInternet()
        {
            UserDialogs.Instance.Alert(_appResourceManager.GetString("NoInternet"), null, _appResourceManager.GetString("OK"));
        }
    }
}
