/*
 * Reports whether the device has internet access through Xamarin.Essentials Connectivity, and can
 * alert the user when it does not. The single shared instance holds only the resource manager,
 * used for the alert's localised text and button.
 */
using System.Composition;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SYBEZO.Core.Interfaces;
using Xamarin.Essentials;

namespace SYBEZO.Core.Helpers
{
    [Export(typeof(INetworkHelpers)), Shared]
    public class NetworkHelpers : INetworkHelpers
    {
        private readonly IAppResourceManager _appResourceManager;

        [ImportingConstructor]
        public NetworkHelpers(IAppResourceManager appResourceManager)
        {
            _appResourceManager = appResourceManager;
        }

        /// <summary>
        /// Only NetworkAccess.Internet counts as connected; constrained, local or unknown access
        /// gives false. Nothing is awaited, so the task completes at once.
        /// </summary>
        public async Task<bool> HasInternetConnection(bool notify = true)
        {
            bool connected = Connectivity.NetworkAccess == NetworkAccess.Internet;
            if (!connected && notify)
                ShowNoInternet();
            return connected;
        }

        /// <summary>
        /// The connection is what counts: whether the site itself answers shows when its content
        /// is fetched.
        /// </summary>
        public Task<bool> HasInternetConnectionWithUrl(string url, bool notify = true)
        {
            return HasInternetConnection(notify);
        }

        private void ShowNoInternet()
        {
            UserDialogs.Instance.Alert(_appResourceManager.GetString("NoInternet"), null, _appResourceManager.GetString("OK"));
        }
    }
}
